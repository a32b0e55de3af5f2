using UnityEngine;

public class LoadSpriteFromResources : MonoBehaviour 
{

	// the sprite of the BattleScene background canvas object that has been tagged as "BStageImage". The game object will get
	// changed when GenerateMap.cs decides which background to generate. Source code is obvious in that regard
	private SpriteRenderer image;
	// Use this for initialization

	void Start () 
	{
		image = this.gameObject.GetComponent<SpriteRenderer> ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Number keys 1 and 2 swap the background by hand. The paths are Resources folder paths
		// without file extension.
		if (Input.GetKeyDown (KeyCode.Alpha1)) {
			load ("BattleBackgrounds/battleScene_interior");
		}

		if (Input.GetKeyDown (KeyCode.Alpha2)) {
			load ("BattleBackgrounds/battleScene_villag");
		}
	}

	public void load(string image_name) 
	{
		// Resources.Load returns null when the path does not exist, which leaves the renderer with
		// no sprite.
		image.sprite = Resources.Load<Sprite>(image_name);
	}
}
