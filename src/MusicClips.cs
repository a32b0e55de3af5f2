/// <summary>
/// Indices into PlaySound.bgmusic: 0 is the menu music; 1, 3 and 5 are the battle, victory and
/// defeat intros, each followed by its loop.
/// </summary>
public static class MusicClips
{
    public const int BG_TITLE_SCREEN = 0;
}
