using UnityEngine;

/// <summary>
/// Writes text with sprite glyphs: child i shows the glyph of character i, and the children left
/// over are deactivated. glyphs[n] is the sprite of characters[n]; a character the font lacks (a
/// space) keeps its place with no sprite.
/// </summary>
public class BitmapFont : MonoBehaviour
{
    public string characters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789+-";
    public Sprite[] glyphs = new Sprite[0];

    public void print(string text)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject child = transform.GetChild(i).gameObject;
            if (i < text.Length)
            {
                child.SetActive(true);
                child.GetComponent<SpriteRenderer>().sprite = get_glyph(text[i]);
            }
            else
            {
                child.SetActive(false);
            }
        }
    }

    private Sprite get_glyph(char c)
    {
        // Fonts with capitals only show lower case letters as capitals.
        int index = characters.IndexOf(c);
        if (index < 0) { index = characters.IndexOf(char.ToUpperInvariant(c)); }
        if (index < 0 || index >= glyphs.Length) { return null; }
        return glyphs[index];
    }
}
