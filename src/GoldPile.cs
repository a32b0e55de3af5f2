/*
 * Takes the parent renderer's sorting layer and sorts one step above it, so the pile draws over
 * its parent; this needs a parent with a Renderer.
 */
using UnityEngine;

public class GoldPile : MonoBehaviour {
	// Use this for initialization
	void Start () {
		GetComponent<Renderer>().sortingLayerID = transform.parent.GetComponent<Renderer>().sortingLayerID;
		GetComponent<Renderer>().sortingOrder = transform.parent.GetComponent<Renderer>().sortingOrder + 1;
	}
}
