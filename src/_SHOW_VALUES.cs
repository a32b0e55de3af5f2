/*
 * Adds a debug panel of saved player values on a button press. Update checks every 2 seconds for
 * an object named "_TEST_BUTTON" and hooks show_values to it once found. show_values picks the
 * active canvas with the highest sorting order that is not under a "Fungus" object, adds a
 * valuepanel instance to it, and fills the panel's first child Text. The text holds PlayerInfo and
 * CloudVariables data from the GameManager.
 */
using System;
using UnityEngine;
using Boomlagoon.JSON;


public class _SHOW_VALUES : MonoBehaviour {
	
	private GameObject button;
	public GameObject valuepanel;
	
	private float timer;
	
	private bool valuepanel_instantiated;
	
	// Update is called once per frame
	void Update ()
	{
		// Time is summed across frames, so the search runs about every 2 seconds and not every
		// frame.
		timer = timer + Time.deltaTime;
		
		if (timer > 2f)
		{
			timer = 0;
			
			// The listener is added only when button is first found. After that the search stops,
			// so clicks do not register show_values twice.
			if (button == null)
			{
				button = GameObject.Find("_TEST_BUTTON");
				
				if (button != null)
				{
					button.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(show_values);
				}
			}
		}
		
		
		
	}
	
	
	private void show_values()
	{
		Debug.Log("PAINETTIIIN TESTINAPPIA!!!!");
		
		//haetaan mitalöydetään canvas, jonka alle on hyvä laittaa koko roska.
		Canvas[] canvaslist = UnityEngine.Object.FindObjectsOfType<Canvas>();
		
		int valittu_cnt = -1;
		int prev_order = -999999;
		
		for (int i = 0; i < canvaslist.Length; i++)
		{
			Debug.Log("canvaslist["+i+"] = "+canvaslist[i].gameObject.name + "   order=" + canvaslist[i].sortingOrder + "  active=" + canvaslist[i].isActiveAndEnabled);
			
			// The strict > keeps the first canvas found when sorting orders tie. A canvas with
			// order -999999 or lower is never picked.
			if (canvaslist[i].sortingOrder > prev_order && canvaslist[i].isActiveAndEnabled == true)
			{
				bool action = true;
				
				//lasketaan vielä, että hypätään Fungus-parent yli
				Transform parent = canvaslist[i].transform.parent;
				if (parent != null)
				{
					if (parent.name == "Fungus")
					{
						action = false;
					}
				
					// The grandparent is checked too, so canvases one or two levels under "Fungus"
					// are skipped.
					Transform grandparent = parent.transform.parent;
					if (grandparent != null)
					{
						if (grandparent.name == "Fungus")
						{
							action = false;
						}
					}
				}
				
				if (action == true)
				{
					valittu_cnt = i;
					prev_order = canvaslist[i].sortingOrder;
				}
			}
		}
		
		Debug.Log("---->VALITTIIN=" + valittu_cnt);
		
		
		//lisätään canvaksen lapseksi paneeli ja sen sisällä puseron alle text-elementti
		if (valittu_cnt > -1)
		{
			GameObject instance = Instantiate(valuepanel);
			RectTransform rt = instance.GetComponent<RectTransform>();
			instance.transform.SetParent(canvaslist[valittu_cnt].transform);
			
			
			// The panel takes the canvas's layer so the same cameras render it.
			instance.layer = canvaslist[valittu_cnt].gameObject.layer;
			
			
			//varmuudenvuoksi boilerplate
			rt.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			rt.localScale = new Vector3(1.0f, 1.0f, 1.0f);

			//initial size to zero
			rt.offsetMin = new Vector2(0.0f, 0.0f);
			// Zero offsets put the panel's edges exactly on its anchors.
			rt.offsetMax = new Vector2(0.0f, 0.0f);
			
			valuepanel_instantiated = true;
			
			//text muuttuja
			
			Transform placeholder = instance.transform.GetChild(0);
			UnityEngine.UI.Text apu = placeholder.GetComponent<UnityEngine.UI.Text>();
			
			
			//täytetään sisältö:
			
			string s = string.Empty;
			
			GameObject gm = GameObject.Find("GameManager");
			if (gm == null)
			{
				s = s + "ERROR! no game manager.\n";
			}
			else
			{
				// The PlayerInfo and CloudVariables checks are separate, so a missing PlayerInfo
				// still lets the CloudVariables section print.
				PlayerInfo pl = gm.GetComponent<PlayerInfo>();
				if (pl == null)
				{
					s = s + "ERROR! no playerinfo.\n";
				}
				else
				{
					s = s + "PlayerInfo:\n";

					s = s + "cur.lev=";
					s = s + pl.getCurrentLevel().ToString();
					s = s + " cur.stg=";
					s = s + pl.getCurrentStage().ToString();
					s = s + " wins=";
					s = s + pl.getTotalWins().ToString();
					s = s + " loses=";
					s = s + pl.getTotalLoses().ToString();
					s = s + "\n";

					s = s + "DECK(" + pl.getDeckCount() + ")=";
					for (int i = 0; i < pl.deckList.Count; i++)
					{
						s = s + pl.deckList[i] + " ";
					}
					s = s + "\n";

					s = s + "POOL(" + pl.getPoolCount() + ")=";
					for (int i = 0; i < pl.poolList.Count; i++)
					{
						s = s + pl.poolList[i] + " ";
					}
					s = s + "\n";
				}

				// The component is only checked for presence. The values are read through static
				// CloudVariables getters.
				CloudVariables cv = gm.GetComponent<CloudVariables>();
				if (cv == null)
				{
					s = s + "ERROR! no CloudVariables.\n";
				}
				else
				{
					s = s + "\nCloudVariables:\n";

					s = s + "uw seed=" + CloudVariables.get_value(CloudVariables.UNDERWORLD_SEED) + " ";
					s = s + "uw wins=" + CloudVariables.get_value(CloudVariables.UNDERWORLD_WINS) + " ";
					s = s + "wu losses=" + CloudVariables.get_value(CloudVariables.UNDERWORLD_LOSSES) + "\n";
					s = s + "poolcard=" + CloudVariables.get_value(CloudVariables.CARDS_IN_POOL) + " ";
					s = s + "gold=" + CloudVariables.get_value(CloudVariables.GOLD) + " ";
					s = s + "unopened=" + CloudVariables.get_value(CloudVariables.UNOPENED_CARDPACKS) + "\n";
					s = s + "purchases=" + CloudVariables.get_value(CloudVariables.CONCECUTIVE_CARDPACK_PURCHASES) + " ";
					s = s + "loginbonus=" + CloudVariables.get_value(CloudVariables.DAYNUMBER_OF_LAST_LOGIN_BONUS) + "\n";
					s = s + "bonus usable=" + CloudVariables.get_value(CloudVariables.LOGIN_BONUS_USABLE) + "\n";
					

					
					
					//levelien tähdet
					s = s + "\nEPISODE 0 STARS: \n";
					// Star counts are read for levels 1 to 20 of episodes 0 and 1.
					for (int i=1; i <= 20; i++)
					{
						s = s + CloudVariables.get_level_stars(0, i) + " ";
					}

					s = s + "\nEPISODE 1 STARS: \n";
					for (int i=1; i <= 20; i++)
					{
						s = s + CloudVariables.get_level_stars(1, i) + " ";
					}
					
					s = s + "\nDECK 0:\n";
					// Deck 0 is read by slot, from 0 to 19.
					for (int i=0; i < 20; i++)
					{
						s = s + CloudVariables.get_deck(0, i) + " ";
					}

					
					//poolipakkalistan korttinumerot
					s = s + "\nPOOL (len=" + CloudVariables.get_value(CloudVariables.CARDS_IN_POOL) + "):\n";
					// The pool is read up to the stored count, so its length sets how many entries
					// are listed.
					for (int i=0; i < CloudVariables.get_value(CloudVariables.CARDS_IN_POOL); i++)
					{
						s = s + CloudVariables.get_pool(i) + " ";
					}
				}
			}	
			
			
			apu.text = s;
			
			//layer indeksin näkee avaamalla proejktin vasemman reunan tagit => layers.
		}
	}
}
