using UnityEngine;
using UnityEngine.UI;

// The deck manager: the deck's grid above, the pool's below (DeckManager, DeckVisualizer), the
// drop areas CardPuller tests, the hold-for-info screen (DeckManagerCardPicker), count, confirm
// button and warning. Camera size 10 on the portrait screen: the world is 11.25 x 20 units.
public static class DeckManagerNewBuilder
{
    public static void Build()
    {
        Common.GameManager();
        Camera main = Common.MainCamera(10f);
        GameObject poolCamera = new GameObject("Pool Camera");
        poolCamera.transform.position = main.transform.position;
        Camera pc = poolCamera.AddComponent<Camera>();
        pc.orthographicSize = 10f;

        // 20 deck cards take three rows of nine; the pool starts below them.
        GameObject scripts = new GameObject("Scripts");
        scripts.AddComponent<DeckManager>().cardPrefab = Prefabs.Card();
        DeckVisualizer visualizer = scripts.AddComponent<DeckVisualizer>();
        visualizer.cardsPerRow = 9;
        visualizer.cardSpacing = new Vector2(1.2f, 1.5f);
        new GameObject("MasterDeckPos").transform.position = new Vector3(-4.8f, 8f, 0f);
        new GameObject("PoolPos").transform.position = new Vector3(-4.8f, 2.5f, 0f);
        TextMesh warning = new GameObject("warningtext").AddComponent<TextMesh>();
        warning.text = "THE DECK NEEDS 20 CARDS";
        warning.transform.position = new Vector3(0f, 3.75f, 0f);
        GameObject infoPosition = new GameObject("InfoScreenCardPosition");
        infoPosition.transform.position = new Vector3(0f, 4f, -5f);
        infoPosition.transform.localScale = new Vector3(3f, 3f, 1f);

        GameObject canvas = Common.Canvas();
        Canvas c = canvas.GetComponent<Canvas>();
        c.renderMode = RenderMode.ScreenSpaceCamera;
        c.worldCamera = main;
        Area(canvas, "DeckArea", 7.125f, 5.75f);
        Area(canvas, "PoolArea", -3.375f, 13.25f);
        Common.Text(canvas, "DeckCount", "0/20").transform.position = new Vector3(3.5f, 9.5f, 0f);
        Button confirm = Common.Button(canvas, "Button");
        confirm.transform.position = new Vector3(4f, -9.4f, 0f);
        Common.Text(confirm.gameObject, "Text", "Confirm");

        GameObject info = Common.Child(canvas, "InfoScreen", typeof(RectTransform), typeof(Image));
        Text infoText = Common.Text(info, "CardInfoText");
        infoText.transform.position = new Vector3(0f, -4f, 0f);
        info.SetActive(false);
        DeckManagerCardPicker picker = poolCamera.AddComponent<DeckManagerCardPicker>();
        picker.info_screen_background = info;
        picker.card_prefab = Prefabs.Card();
        picker.cardinfotext = infoText.gameObject;
    }

    // A full-width drop area centred at height y, h units high.
    static void Area(GameObject canvas, string name, float y, float h)
    {
        RectTransform r = Common.Child(canvas, name, typeof(RectTransform)).GetComponent<RectTransform>();
        r.sizeDelta = new Vector2(11.25f, h);
        r.position = new Vector3(0f, y, 0f);
    }
}
