using UnityEngine;

/// <summary>
/// Full-screen dimming sprite: set_opacity starts a fade of its alpha toward the given value. Real
/// time is used, so it still fades while CustomTime is stopped on the win and lose panels.
/// </summary>
public class FadeInRectangle : MonoBehaviour
{
    private const float FADE_SPEED = 2f; // alpha per second

    private SpriteRenderer sprite_renderer;
    private float target_opacity;

    void Awake()
    {
        sprite_renderer = GetComponent<SpriteRenderer>();
        target_opacity = sprite_renderer.color.a;
    }

    void Update()
    {
        Color c = sprite_renderer.color;
        if (c.a != target_opacity)
        {
            float step = FADE_SPEED * Time.deltaTime;
            if (Mathf.Abs(target_opacity - c.a) <= step) { c.a = target_opacity; }
            else if (c.a < target_opacity) { c.a += step; }
            else { c.a -= step; }
            sprite_renderer.color = c;
        }
    }

    public void set_opacity(float opacity)
    {
        target_opacity = opacity;
    }
}
