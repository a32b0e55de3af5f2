/// <summary>
/// Indices into PlaySound.clips.
/// </summary>
public static class GameSounds
{
    public const int BUTTON_PRESS = 3;
}
