using UnityEngine;
using UnityEngine.UI;

// The reward chest: the chest (RewardManager and its button) flies to ChestPoint, opens to three card
// slots (CardMover each); choosing one adds it to the pool.
public static class RewardSceneBuilder
{
    public static void Build()
    {
        Common.GameManager();
        Common.MainCamera();
        GameObject canvas = Common.Canvas();
        Common.Text(canvas, "InfoMessage", "");
        Common.Child(canvas, "ChestPoint", typeof(RectTransform)).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -300);
        Common.Image(canvas, "Star");
        Common.Image(canvas, "Smoke").AddComponent<Animator>();
        Button chest = Common.Button(canvas, "Chest");
        chest.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -1400);
        Common.Image(chest.gameObject, "ChestImage");
        Common.Image(chest.gameObject, "ChestOpen");
        Common.Image(chest.gameObject, "ChestOpenLid");
        for (int i = 1; i <= 3; i++)
        {
            Button slot = Common.Button(canvas, "Slot" + i);
            slot.GetComponent<RectTransform>().anchoredPosition = new Vector2(-300 + 300 * (i - 1), -300);
            slot.gameObject.AddComponent<CardMover>();
        }
        chest.gameObject.AddComponent<RewardManager>().cardPrefab = Prefabs.Card();
    }
}
