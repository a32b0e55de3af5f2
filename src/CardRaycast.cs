using UnityEngine;

/// <summary>
/// Tap handler that switches a card between deck and pool when its own collider is clicked.
/// </summary>
public class CardRaycast : MonoBehaviour
{
	Collider coll;
	private DeckManager deckManager;
	// Use this for initialization
	void Start()
	{
		coll = GetComponent<Collider>();
	}
	// Update is called once per frame
	void Update()
	{
		// The lookup runs every frame. It throws if "Scripts" is missing.
		deckManager = GameObject.Find("Scripts").GetComponent<DeckManager>();
		if (Input.GetMouseButtonDown(0)) {
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			// Each card acts only when its own collider is the nearest hit, so one click acts only
			// on the front card under the cursor.
			if (Physics.Raycast(ray, out hit, 100.0f) && hit.collider == coll) {
				if (hit.collider.gameObject != null) {
					deckManager.switchDeck(hit.collider.gameObject);
				}
			}
		}

	}
}
