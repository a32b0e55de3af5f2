/*
 * Caches the card camera, the 3D game area and seven slot indicators, hiding the indicators at
 * start. It also offers a ray test for cards and a method that raises a card to the top layer.
 */
using UnityEngine;

public class MouseRaycaster : MonoBehaviour {

    Camera card_camera;
    bool dragging;
    GameObject card_to_drag;
    GetMouse3dCoordinates mouse3dcoordinates;
    private GameObject[] viuhka_slot_indicators;

	// Use this for initialization
	void Start () {
        card_camera = GameObject.Find("Card Camera").GetComponent<Camera>();
        dragging = false;
        card_to_drag = null;

        mouse3dcoordinates = GameObject.Find("_3D_GAME_AREA").GetComponent<GetMouse3dCoordinates>();

        viuhka_slot_indicators = new GameObject[7];
        for (int i=0;i<7;i++)
        {
            viuhka_slot_indicators[i] = GameObject.Find("viuhka_slotindicator_" + i);
            viuhka_slot_indicators[i].SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update () {
        choose_card_from_viuhka();
    }

    private void choose_card_from_viuhka()
    {
        if (Input.GetMouseButtonDown(0))
        {
        }
    }

    /// <summary>
    /// Returns the card under the mouse when the first collider within 100 units is tagged
    /// card_new; otherwise returns null.
    /// </summary>
    private GameObject raycast_cards()
    {
        Ray ray = card_camera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 100f))
        {
            if (hit.collider.tag == "card_new")
            {
                return hit.collider.gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// Layer 0 is the top. Every card from 0 to the chosen card's layer, the chosen one included,
    /// moves down one layer, then the chosen card takes 0. Example: layers 0, 1, 2 with the third
    /// chosen become 1, 2, 0.
    /// </summary>
    public void set_card_on_top(GameObject card)
    {
        CardInterface ci = card.GetComponent<CardInterface>();
        int prev_layer = ci.get_layer();
        int first_layer = 0;

        GameObject[] cards = GameObject.FindGameObjectsWithTag("card_new");
        foreach (GameObject go in cards)
        {
            CardInterface tmpci = go.GetComponent<CardInterface>();
            int tmp_layer = tmpci.get_layer();
            if ((tmp_layer>=first_layer)&&(tmp_layer<=prev_layer))
            {
                tmpci.set_layer(tmp_layer+1);
            }
        }
        ci.set_layer(0);
    }
}
