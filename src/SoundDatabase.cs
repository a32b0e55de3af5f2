/// <summary>
/// Names for PlaySound's effect clip indices.
/// </summary>
public class SoundDatabase
{
    public static class SOUND_LABELS
    {
        public const int SFX_SKELETONSHOOT = 8;
    }
}
