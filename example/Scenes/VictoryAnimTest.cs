/*
 * Builds the victory-animation test scene on one canvas: a 600 by 390 mask image raised by 195 and
 * a 200 by 200 player image. Both are handed by name to a VictoryAnimTest object through
 * Common.Set.
 */
using UnityEngine;

// Space replays the victory animation (a mask sliding off the player), A resets it.
public static class VictoryAnimTestBuilder
{
    public static void Build()
    {
        Common.GameManager();
        Common.MainCamera();
        GameObject canvas = Common.Canvas();
        GameObject mask = Common.Image(canvas, "Mask", "mask");
        mask.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 390);
        mask.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 195);
        GameObject player = Common.Image(canvas, "Player", "player");
        player.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 200);
        VictoryAnimTest v = new GameObject("VictoryAnim").AddComponent<VictoryAnimTest>();
        Common.Set(v, "mask", mask);
        Common.Set(v, "player", player);
    }
}
