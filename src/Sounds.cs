/// <summary>
/// Indices into PlaySound's lists: MenuMusicNEW into bgmusic, the others into clips.
/// </summary>
public static class Sounds
{
    public const int MenuMusicNEW = 0;
    public const int CardPackSound = 2;
    public const int DecentClickSound = 3;
}
