using UnityEngine;

// Space replays the victory animation (a mask sliding off the player), A resets it.
public static class VictoryAnimTestBuilder
{
    public static void Build()
    {
        Common.GameManager();
        Common.MainCamera();
        GameObject canvas = Common.Canvas();
        GameObject mask = Common.Child(canvas, "Mask", typeof(RectTransform), typeof(UnityEngine.UI.Image));
        mask.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 390);
        mask.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 195);
        GameObject player = Common.Child(canvas, "Player", typeof(RectTransform), typeof(UnityEngine.UI.Image));
        player.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 200);
        mask.GetComponent<UnityEngine.UI.Image>().sprite = Common.Sprite("mask");
        player.GetComponent<UnityEngine.UI.Image>().sprite = Common.Sprite("player");
        VictoryAnimTest v = new GameObject("VictoryAnim").AddComponent<VictoryAnimTest>();
        Common.Set(v, "mask", mask);
        Common.Set(v, "player", player);
    }
}
