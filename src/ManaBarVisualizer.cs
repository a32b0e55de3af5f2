/*
 * Animates a row of mana icons toward whole-number mana and mana-used targets that other code
 * sets. Start finds paired child images named "iconN" and "iconusedN", counting up from 0 until a
 * pair is missing, and caches their Image components and starting scales. Each frame, Update moves
 * two fractional display values toward the targets. If either value moved, it redraws the icons
 * and the two number texts. Full icons are opaque, the partly filled icon fades in with the
 * fraction and swells along a sine curve, and used overlays fill downward from the top of the
 * current mana.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManaBarVisualizer : MonoBehaviour
{

    /// <summary>
    /// icons and iconsused are index-aligned: entry i holds the Image of child "icon{i}" and of
    /// child "iconused{i}" respectively.
    /// </summary>
    private Image[] icons;
    private Image[] iconsused;
    /// <summary>
    /// Scales captured in Start, so the sine swell on the partial icon can be undone once it
    /// becomes full or empty.
    /// </summary>
    private Vector3[] iconsize;
    private Vector3[] iconusedsize;

    /// <summary>
    /// Count of consecutive icon pairs found from index 0; it sizes all four arrays and bounds
    /// every index check in the drawing code.
    /// </summary>
    private int MAX_ICONS; // Order: 20, 25, 29

    /// <summary>
    /// Displayed amounts; they trail mana and mana_used and carry a fraction while sliding.
    /// </summary>
    private float icons_value;
    private float iconsused_value;

    private int mana;
    private int mana_used;

    /// <summary>
    /// Per frame the step is 6 times deltaTime, e.g. 0.12 icons at 0.02 s, so going from 0 to 3
    /// mana takes half a second.
    /// </summary>
    private const float BAR_SPEED = 6f; // Max elements per second

    private GameObject lowerManaText;
    private GameObject upperManaText;

    // Start is called before the first frame update
    void Start()
    {

        // Found by scene-wide name; set_mana_texts dereferences both, so these objects must exist
        // when the values change.
        lowerManaText = GameObject.Find("LowerManaNumber");
        upperManaText = GameObject.Find("UpperManaNumber");

        RectTransform parent_rect = gameObject.GetComponent<RectTransform>();

        int child_index = 0;

        bool run = true;

        MAX_ICONS = 0;

        while (run)
        {

            // Transform.Find searches this object's children by name, not the whole scene.
            Transform child = parent_rect.Find("icon" + child_index.ToString());
            Transform child2 = parent_rect.Find("iconused" + child_index.ToString());

            // Counting stops at the first index where either child is missing, so a gap such as a
            // missing icon5 hides every later pair.
            if (child != null && child2 != null)
            {
                child_index++;
                MAX_ICONS++;
            }
            else
            {
                run = false;
            }

            if (MAX_ICONS > 30) { run = false; } // No need to run more than 30, we want 20, 25, 29

        }

        icons = new Image[MAX_ICONS];
        iconsused = new Image[MAX_ICONS];
        iconsize = new Vector3[MAX_ICONS];
        iconusedsize = new Vector3[MAX_ICONS];

        for (child_index = 0; child_index < MAX_ICONS; child_index++)
        {
            // Both children are known to exist here, because the counting loop only counted
            // indices where both were found.
            Transform child = parent_rect.Find("icon" + child_index.ToString());
            Transform child2 = parent_rect.Find("iconused" + child_index.ToString());
            icons[child_index] = child.GetComponent<Image>();
            iconsused[child_index] = child2.GetComponent<Image>();
            iconsize[child_index] = child.localScale;
            iconusedsize[child_index] = child2.localScale;
        }


        icons_value = 0;
        iconsused_value = 0;

        mana = 0;
        mana_used = 0;

        // Draws the empty bar once; the texts stay untouched until the first change is animated.
        set_bar_visuals();

    }

    // Update is called once per frame
    void Update()
    {
        bool update = false;

        // Used to slide the values nicely
        float delta = BAR_SPEED * CustomTime.deltaTime;

        // In each of the four checks, overshoot is clamped to the target so the value lands
        // exactly on it and stops flagging updates.
        if (icons_value < mana)
        {
            icons_value = icons_value + delta;
            if (icons_value > mana) { icons_value = mana; }
            update = true;
        }

        if (icons_value > mana)
        {
            icons_value = icons_value - delta;
            if (icons_value < mana) { icons_value = mana; }
            update = true;
        }

        if (iconsused_value < mana_used)
        {
            iconsused_value = iconsused_value + delta;
            if (iconsused_value > mana_used) { iconsused_value = mana_used; }
            update = true;
        }

        if (iconsused_value > mana_used)
        {
            iconsused_value = iconsused_value - delta;
            if (iconsused_value < mana_used) { iconsused_value = mana_used; }
            update = true;
        }

        // Redrawing only on movement means a settled bar costs nothing per frame.
        if (update)
        {
            set_bar_visuals();
            set_mana_texts();
        }

    }

    /// <summary>
    /// Negative input becomes 0, and lowering mana also pulls mana_used down so used never exceeds
    /// available.
    /// </summary>
    public void set_mana(int value)
    {

        if (value < 0) { value = 0; }
        mana = value;
        if (mana_used > mana) { mana_used = mana; }
        
    }

    public int get_mana()
    {
        return mana;
    }

    /// <summary>
    /// Clamped to the range 0 to mana, so mana should be set first when both change.
    /// </summary>
    public void set_mana_used(int value)
    {

        if (value < 0) { value = 0; }
        if (value > mana) { value = mana; }
        mana_used = value;

    }

    public int get_mana_used()
    {
        return mana_used;
    }

    private void set_mana_texts()
    {

        // lowerMana
        int tmp1 = mana - mana_used;
        // Uses the target integers, not the animated values, so the numbers jump while the icons
        // slide.
        lowerManaText.GetComponent<Text>().text = tmp1.ToString();

        // upperMana
        int tmp2 = mana - MAX_ICONS;
        // Mana beyond the icon count shows as a bonus, e.g. 25 icons and 27 mana gives "+2";
        // otherwise the text is blank.
        if (tmp2 > 0) { upperManaText.GetComponent<Text>().text = "+" + tmp2.ToString(); }
        else { upperManaText.GetComponent<Text>().text = string.Empty; }

    }

    // Private methods

    private void set_bar_visuals()
    {

        // SET THE MANA ICONS

        int ints = (int)icons_value;
        // Example: icons_value 3.4 gives ints 3 and reminder 0.4, so icons 0 to 2 are full, icon 3
        // has alpha 0.4 and scale about 1.95 times its original, and icons 4 and up are
        // transparent.
        float reminder = icons_value - ints;

        // TESTING
        float r = 2f;
        float g = 0.8f;
        float b = 0.8f;
        float alpha = 0.6f;
        float alpha_used = 0.6f;

        // Set mana icons
        int i;
        for (i = 0; i < ints; i++)
        {
            if (i >=0 && i < MAX_ICONS)
            {
                icons[i].color = new Color(g, b, alpha, 1f);
                // Keep the size same size
                icons[i].transform.localScale = iconsize[i];
            }
        }

        // Now i = number of full icons
        // Make the "next" icon show the remaining value alpha
        int i2 = i;
        // Once icons_value reaches MAX_ICONS there is no partial icon to draw.
        if (i2 >= 0 && i2 < MAX_ICONS)
        {
            icons[i2].color = new Color(g, b, alpha, reminder);
        // Make the icon slightly bigger as the remnant value finds itself 
            icons[i2].transform.localScale = iconsize[i] * (1f + Mathf.Sin(reminder * (3.14159f)));
        }


        // Set hollow
        for (i = ints + 1; i < MAX_ICONS; i++)
        {
            if (i >= 0 && i < MAX_ICONS)
            {
                icons[i].color = new Color(g, b, alpha, 0f);
                // Keep the size same size
                icons[i].transform.localScale = iconsize[i];
            }
        }

        // Example: mana 5 and iconsused_value 2.5 give intmana 2, so overlays 4 and 3 show at
        // alpha 0.6, overlay 2 at 0.3 and double scale, and overlays 0, 1 and 5 and up are hidden.
        int intmana = (int)iconsused_value;
        reminder = iconsused_value - intmana;

        // Reset all to 0
        for (i = mana; i < MAX_ICONS; i++)
        {
            if (i >= 0 && i < MAX_ICONS)
            {
                iconsused[i].color = new Color(1f, 1f, 1f, 0f);
                // Keep the size same size
                iconsused[i].transform.localScale = iconusedsize[i];
            }
        }

        for (i = mana - 1; i > mana - 1 - intmana; i--)
        {
            if (i >= 0 && i < MAX_ICONS)
            {
                iconsused[i].color = new Color(1f, 1f, 1f, alpha_used);
                // Keep the size same size
                iconsused[i].transform.localScale = iconusedsize[i];
            }
        }


        // Partial overlay sits just below the full ones, at the lowest slot of the used run.
        int i2_2 = mana - intmana - 1;
        // Set mana icons
        if (i2_2 >= 0 && i2_2 < MAX_ICONS)
        {
            iconsused[i2_2].color = new Color(1f, 1f, 1f, reminder * alpha_used);
            // Keep the size same size
            iconsused[i2_2].transform.localScale = iconusedsize[i2_2] * (1f + Mathf.Sin(reminder * (3.14159f)));
        }


        // Set hollow
        for (i = 0; i <= mana - intmana - 2; i++)
        {
            if (i >= 0 && i < MAX_ICONS)
            {
                iconsused[i].color = new Color(1f, 1f, 1f, 0f);
                // Keep the size same size
                iconsused[i].transform.localScale = iconusedsize[i];
            }
        }



    }

}
