/*
 * Stretches the object's x scale so its sprite fills the screen's aspect ratio, recomputing only
 * when the screen size changes.
 */
using UnityEngine;

public class FitRectangleToScreen : MonoBehaviour {

    int screen_w = 0;
    int screen_h = 0;
	// Use this for initialization
	void Start () {
        fit_to_screen();
	}
	
	// Update is called once per frame
	void Update () {
        if ((screen_w != Screen.width) || (screen_h != Screen.height))
        {
            fit_to_screen();
        }
	}


    private void fit_to_screen()
    {
        screen_w = Screen.width;
        screen_h = Screen.height;
        Vector2 tmpvector = new Vector2(1f,1f);
        SpriteRenderer sprite_renderer = this.gameObject.GetComponent<SpriteRenderer>();
        if (sprite_renderer!=null)
        {
            tmpvector = sprite_renderer.sprite.rect.size;
        }
        {
            Vector3 scale = this.transform.localScale;
            // Example: a 1920x1080 screen, a square sprite and y scale 2 give x scale of about
            // 3.56. Without a SpriteRenderer the sprite ratio is taken as 1.
            scale.x = scale.y * ((float)screen_w / (float)screen_h) * (tmpvector.y/tmpvector.x);
            this.transform.localScale = scale;
        }
    }
}
