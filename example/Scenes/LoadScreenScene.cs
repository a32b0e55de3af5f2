using UnityEngine;

// Shown between scenes: LoadingScreen writes the progress into LoadText, LoadingTips the tip.
public static class LoadScreenSceneBuilder
{
    public static void Build()
    {
        Common.GameManager();
        Common.MainCamera();
        GameObject canvas = Common.Canvas();
        Common.Text(canvas, "LoadText", "0/100");
        Common.Text(canvas, "TipText").gameObject.AddComponent<LoadingTips>();
    }
}
