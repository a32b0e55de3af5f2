/*
 * Animates a tutorial page that unrolls downward from its top edge, then slides away sideways. The
 * timer runs on CustomTime rather than Unity time. While the page is shown, clicks on three
 * buttons swap its texture. launch_scroll and hide_scroll start the two animations, and the parent
 * object is moved to x 10 whenever neither runs.
 */
using UnityEngine;

public class TutorialPageScroller : MonoBehaviour {
    
    private const float START_DELAY = 0.26f;
    private const float SCROLLING_TIME = 0.4f;
    private const float HIDE_START_DELAY = 0.2f;
    private const float HIDE_TIME = 0.2f;


    /// <summary>
    /// The renderer's material instance, whose texture and texture scale the animations change.
    /// </summary>
    private Material tutorialpage;

    private Vector3 original_scale;
    private Vector3 original_position;

    private float timer;

    private int animation_running;        // 0=none, 1=show, 2=hide
    private Camera card_camera;

    public Texture[] pages;

    BattleManager battle;

	// Use this for initialization
	void Start () {
        card_camera = GameObject.Find("Card Camera").GetComponent<Camera>();
        battle = GameObject.Find("BattleManager").GetComponent<BattleManager>();

        {
            // The parent sits at x 0 during setup; Update moves it to x 10 as soon as no animation
            // is running.
            Vector3 tmpscrollpart = this.transform.parent.localPosition;
            tmpscrollpart.x = 0;
            this.transform.parent.localPosition = tmpscrollpart;
        }


        tutorialpage = this.gameObject.GetComponent<Renderer>().material;
        original_scale = transform.localScale;
        original_position = transform.localPosition;

        timer = 0f;
        animation_running = 0;

        {
            // The page starts with zero height. It is shifted up by half its height so that it
            // collapses onto its top edge.
            float scale_factor = 0;
            this.transform.localPosition = new Vector3(original_position.x,
                original_position.y + original_scale.y * 0.5f * (1 - scale_factor),
                original_position.z);
            this.transform.localScale = new Vector3(original_scale.x,
                scale_factor * original_scale.y,
                original_scale.z);
        }

    }
	
	// Update is called once per frame
	void Update () {
	    // The parent is held at x 0 only while an animation runs.
	    if (animation_running>0)
        {
            update_animation();

            {
                Vector3 tmpscrollpart = this.transform.parent.localPosition;
                tmpscrollpart.x = 0;
                this.transform.parent.localPosition = tmpscrollpart;
            }
        } else
        {
            {
                Vector3 tmpscrollpart = this.transform.parent.localPosition;
                tmpscrollpart.x = 10;
                this.transform.parent.localPosition = tmpscrollpart;
            }
        }

        // Page buttons respond only while the show animation is active.
        if (animation_running==1)
        {
            update_page_change();
        }
	}

    /// <summary>
    /// Restarts the show animation from zero; calling it during a hide cancels the hide.
    /// </summary>
    public void launch_scroll()
    {
        animation_running = 1;
        timer = 0f;
    }

    public void hide_scroll()
    {
        timer = 0f;
        animation_running = 2;
    }

    private void update_animation()
    {
        if (animation_running == 1)
        {
            // Growth starts after a 0.26 second delay and lasts 0.4 seconds, so a timer of 0.46
            // gives 0.5.
            float scale_factor = (timer - START_DELAY) / SCROLLING_TIME;
            if (scale_factor < 0) { scale_factor = 0; }
            if (scale_factor > 1) { scale_factor = 1; }

            // Texture scale grows with the page height, so the texture is revealed rather than
            // stretched.
            tutorialpage.mainTextureScale = new Vector2(1f, scale_factor);
            tutorialpage.mainTextureOffset = new Vector2(0f, 0f);

            this.transform.localPosition = new Vector3(original_position.x,
                original_position.y + original_scale.y * 0.5f * (1 - scale_factor),
                original_position.z);
            this.transform.localScale = new Vector3(original_scale.x,
                scale_factor * original_scale.y,
                original_scale.z);
        }
        else if (animation_running == 2)
        {
            // Not clamped above, so the page keeps sliding left by its own width per unit.
            float scale_factor = (timer - HIDE_START_DELAY) / HIDE_TIME;
            if (scale_factor < 0) { scale_factor = 0; }
            this.transform.localPosition = new Vector3(original_position.x - original_scale.x*scale_factor,
                original_position.y,
                original_position.z);

            // Past 1.5, which is a timer above 0.5 seconds, the page is collapsed back to its
            // start state and the animation ends.
            if (scale_factor>1.5f)
            {
                scale_factor = 0f;
                this.transform.localPosition = new Vector3(original_position.x,
                    original_position.y + original_scale.y * 0.5f * (1 - scale_factor),
                    original_position.z);
                this.transform.localScale = new Vector3(original_scale.x,
                    scale_factor * original_scale.y,
                    original_scale.z);
                animation_running = 0;
            }
        }

        // The timer advances after use, so the first animated frame is computed at 0.
        timer += CustomTime.deltaTime;
    }

    private void update_page_change()
    {
        int page = 0;

        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = card_camera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 100f))
            {
                // A click on a named button selects page 1, 2 or 3; clicks elsewhere leave page at
                // 0 and change nothing.
                if (hit.collider.name == "tutorialnappi1")
                {
                    page = 1;
                }
                if (hit.collider.name == "tutorialnappi2")
                {
                    page = 2;
                }
                if (hit.collider.name == "tutorialnappi3")
                {
                    page = 3;
                }
            }
        }

        if (page > 0)
        {
            {
                // Buttons are one-based while the array is zero-based, so button 3 needs at least
                // three textures in pages.
                tutorialpage.mainTexture = pages[page - 1];
            }
        }
    }
}
