using UnityEngine;
using UnityEngine.UI;

// The arena lobby: the main button (start a run, or battle on with a deck), the win counter and two loss icons.
public static class ArenaSceneBuilder
{
    public static void Build()
    {
        Common.GameManager();
        Common.MainCamera();
        GameObject canvas = Common.Canvas();
        Common.Text(canvas, "WinCounter", "0/5");
        Button main = Common.Button(canvas, "MainButton");
        Text label = Common.Text(main.gameObject, "MainButtonText");
        ArenaManager2 arena = new GameObject("ArenaManager").AddComponent<ArenaManager2>();
        arena.mainButtonObject = main.gameObject;
        arena.mainButtonTextObject = label.gameObject;
        arena.loss1 = Common.Image(canvas, "Loss1", "loss_icon");
        arena.loss2 = Common.Image(canvas, "Loss2", "loss_icon");
    }
}
