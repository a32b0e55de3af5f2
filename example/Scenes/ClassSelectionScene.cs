// The arena's target scene: nothing but the GameManager.
public static class ClassSelectionSceneBuilder
{
    public static void Build()
    {
        Common.GameManager();
    }
}
