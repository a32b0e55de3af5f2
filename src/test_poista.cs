/*
 * Tests card movement between named stacks on non-Android platforms. Start clears all stacks and
 * creates three, and each key press in Update then creates cards or moves them. A card joins a
 * stack through three steps in order: move toward a scene target, set_stack with the stack name,
 * and set_card_on_top_of_stack.
 */
using UnityEngine;

public class test_poista : MonoBehaviour {

	public GameObject card;
	
	private int pakka;
	
	/// <summary>
	/// x is the spawn position on both axes. Only LeftArrow moves it.
	/// </summary>
	private float x = -1.0f;
	
	/// <summary>
	/// kuva is the card image to show next. It cycles from 1 to the database count.
	/// </summary>
	private int kuva = 1;

	// Use this for initialization
	void Start ()
	{
		// Stacks are cleared before new ones are created, so the three names start empty.
		CardManager.delete_stacks();
		
		CardManager.create_stack("pakka1");
		CardManager.create_stack("pakka2");
		CardManager.create_stack("pakka3");
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			
		
			if (Input.GetKeyDown(KeyCode.Space))
			{
				GameObject g = Instantiate(card, new Vector3(x, x, 0.0f), Quaternion.identity);
				CardInterface ci = g.GetComponent<CardInterface>();
				ci.move("card_start", 1, 0, 0);
				ci.visualize(kuva, true);
				
				
				Debug.Log("TEHTIIN KORTTI " + kuva + "  / " + CardDatabase.getDatabaseCount());
				
				
				kuva = kuva + 1;
				if (kuva > CardDatabase.getDatabaseCount())
				{
					// The count wraps back to 1. With 3 cards, kuva goes 1, 2, 3, 1.
					kuva = 1;
				}
				
				
				ci.move("stack1", 5, 0.5f, 0.0f);
				ci.set_stack("pakka1");
				CardManager.set_card_on_top_of_stack(ci);
			}
			

			if (Input.GetKeyDown(KeyCode.LeftArrow))
			{
				GameObject g = Instantiate(card, new Vector3(x, x, 0.0f), Quaternion.identity);
				x = x + 0.05f;
				// Each press moves x by 0.05 and wraps past 1.0 back to -1.0. That gives about 41
				// spawn spots.
				if (x > 1.0f)
				{
					x = -1.0f;
				}
				CardInterface ci = g.GetComponent<CardInterface>();
				ci.move("card_start", 0, 0, 0);
				
				ci.visualize(kuva, true);
				kuva = kuva + 1;
				if (kuva > CardDatabase.getDatabaseCount())
				{
					kuva = 1;
				}
				
				
				// The held keys are checked one by one. If several are held, each applies in turn
				// and the last one sets the card's stack. If none is held, the card joins no
				// stack.
				if (Input.GetKey(KeyCode.A))
				{
					ci.move("stack1", 1, 2.0f, 0.0f);
					ci.set_stack("pakka1");
					CardManager.set_card_on_top_of_stack(ci);
				}
				if (Input.GetKey(KeyCode.B))
				{
					ci.move("stack2", 0, 2.0f, 0.0f);
					ci.set_stack("pakka2");
					CardManager.set_card_on_top_of_stack(ci);
				}
				if (Input.GetKey(KeyCode.D))
				{
					ci.move("stack2", 4, 2.0f, 0.0f);
					ci.set_stack("pakka2");
					CardManager.set_card_on_top_of_stack(ci);
				}
				if (Input.GetKey(KeyCode.E))
				{
					ci.move("stack2", 3, 2.0f, 1.0f);
					ci.set_stack("pakka2");
					CardManager.set_card_on_top_of_stack(ci);
				}
			}

			
			
			if (Input.GetKeyDown(KeyCode.F))
			{
				// F moves a card from pakka1 to pakka2. If pakka1 gives back null, nothing
				// happens.
				CardInterface ci = CardManager.get_card_in_stack("pakka1");
				if (ci != null)
				{
					ci.move("stack2", 4, 0.4f, 0.0f);
					ci.set_stack("pakka2");
					CardManager.set_card_on_top_of_stack(ci);
				}
			}
			
			if (Input.GetKeyDown(KeyCode.G))
			{
				CardInterface ci = CardManager.get_card_in_stack("pakka2");
				if (ci != null)
				{
					ci.move("stack1", 3, 0.4f, 0.0f);
					ci.set_stack("pakka1");
					CardManager.set_card_on_top_of_stack(ci);
					// Unlike F, G also sets the card to follow stack1, scrambles it again and
					// redraws it with its own type.
					ci.gameObject.GetComponent<CardVisualizer>().set_follow_target(GameObject.Find("stack1").transform);
					ci.randomize_scrable_and_mirror_state();
					ci.visualize(ci.get_card_type(), true);
				}
			}
			

			//muut stackit
			if (Input.GetKeyDown(KeyCode.UpArrow))
			{
				// Repeated presses call create_stack with the same name.
				CardManager.create_stack("uparrow");
			}
			if (Input.GetKeyDown(KeyCode.DownArrow))
			{
				CardManager.create_stack("downarrow");
			}
			

			//create all cards from the available cards
			if (Input.GetKeyDown(KeyCode.K))
			{
				CardManager.TESTSHOWCARDS();
			}
			
			//show all stacks and a cards on the stack
			if (Input.GetKeyDown(KeyCode.P))
			{
				CardManager.TESTSHOWSTACKS();
			}
		
		}//PC debug ends
	}//update ends
}
