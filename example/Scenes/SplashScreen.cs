using UnityEngine;

// First scene: sign-in and save loading (StartGame, GooglePlayServicesManager), the tap-anywhere
// button that stays off until both are done, and the version number.
public static class SplashScreenBuilder
{
    public static void Build()
    {
        Common.GameManager();
        Common.MainCamera();
        new GameObject("_Scripts").AddComponent<StartGame>();
        GameObject canvas = Common.Canvas();
        Common.Button(canvas, "ClickAnywhere", false);
        Common.Button(canvas, "FB");
        Common.Button(canvas, "Twitter");
        Common.Text(canvas, "InfoTextMain", "SIGNING IN");
        Common.Text(canvas, "InfoTextSub", "- PLEASE WAIT -");
        Common.Text(canvas, "VersionNumber").gameObject.AddComponent<VersionNumber>();
    }
}
