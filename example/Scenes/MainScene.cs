/*
 * Builds the main menu scene in one pass. A 1080 by 1920 canvas holds three full-size panels
 * (menu, stage map and info holder), the back and test buttons and the connection panel. A
 * separate Fungus object holds a flowchart of story blocks. The stage maps and the three info
 * panels are made through Prefabs.Made with a builder callback. Everything the scripts need goes
 * to one MainSceneManager on "_Scripts" at the end, once every object it refers to exists.
 */
using System.Collections.Generic;
using Fungus;
using UnityEngine;
using UnityEngine.UI;

// The main menu: menu panel (gold, deck manager and shop with their locks, settings, the map
// buttons), the stage-map panel the stage prefabs go into, the info-panel holder, the back button,
// the connection panel, the story flowchart and the saved-values test button.
public static class MainSceneBuilder
{
    public static void Build()
    {
        Common.GameManager();
        Common.MainCamera();

        GameObject canvas = Common.Canvas();
        RectTransform crt = canvas.GetComponent<RectTransform>();
        // The canvas centre is placed at half its size, so its area runs from the origin to (1080,
        // 1920); the scaler's reference resolution matches it.
        crt.sizeDelta = new Vector2(1080, 1920);
        crt.position = new Vector3(540, 960, 0);
        canvas.AddComponent<CanvasScaler>().referenceResolution = new Vector2(1080, 1920);

        // Panel 0: the menu.
        GameObject menu = Panel(canvas, "MainPanel");
        Common.Text(menu, "Gold", "0").gameObject.transform.localPosition = new Vector3(-300, 850, 0);
        Button settings = Common.Button(menu, "Settings");
        settings.transform.localPosition = new Vector3(400, 850, 0);
        Button deck = Common.Button(menu, "DeckManager");
        deck.transform.localPosition = new Vector3(-250, -700, 0);
        Common.Text(deck.gameObject, "DeckManagerText", "DECK");
        Common.Image(deck.gameObject, "DeckLock");
        Button shop = Common.Button(menu, "Shop");
        shop.transform.localPosition = new Vector3(250, -700, 0);
        Common.Text(shop.gameObject, "ShopText", "SHOP");
        Common.Image(shop.gameObject, "ShopLock");
        GameObject mark = Common.Image(shop.gameObject, "BonusMark");
        mark.transform.localPosition = new Vector3(80, 80, 0);
        string[] maps = { "Tutorial", "Stage1", "Stage2", "UnderworldButton" };
        for (int i = 0; i < maps.Length; i++)
        {
            Button b = Common.Button(menu, maps[i]);
            // Map buttons stack 250 apart downward from y = 400: Tutorial at 400, Stage1 at 150,
            // Stage2 at -100 and UnderworldButton at -350. Each gets a child image named after it
            // plus "Image".
            b.transform.localPosition = new Vector3(0, 400 - 250 * i, 0);
            Common.Image(b.gameObject, maps[i] + "Image");
        }

        // Panel 1: the stage map, off to the right until a map is chosen; panel 2 holds the info panels.
        GameObject map = Panel(canvas, "MapPanel");
        GameObject info = Panel(canvas, "InfoPanelHolder");
        // A zero scale hides the info holder while leaving it active.
        info.transform.localScale = Vector3.zero;

        Common.Button(canvas, "BackButton").transform.localPosition = new Vector3(-450, 850, 0);
        Common.Button(canvas, "_TEST_BUTTON").transform.localPosition = new Vector3(450, -900, 0);

        GameObject offline = Common.Image(canvas, "ConnectionPanel");
        Common.Text(offline, "ConnectionText", "NO INTERNET CONNECTION");
        Common.Button(offline, "RetryConnection");
        new GameObject("ConnectionChecker").AddComponent<ConnectivityChecker>();

        new GameObject("_SHOW_VALUES").AddComponent<_SHOW_VALUES>().valuepanel = Prefabs.Made("ValuePanel", ValuePanel);

        // Story blocks: each carries the game on to the battle.
        GameObject fungus = new GameObject("Fungus");
        fungus.AddComponent<FungusControlScript>().flowchart = Common.Child(fungus, "Flowchart", typeof(Flowchart)).GetComponent<Flowchart>();
        List<string> blocks = new List<string>();
        // Block names come out as Tutorial1 to Tutorial10, then Chptr1Level1, Chptr1Level5,
        // Chptr1Level10, Chptr1Level15 and Chptr1Level20, then the same five for Chptr2: twenty
        // blocks in all.
        for (int i = 1; i <= 10; i++) blocks.Add("Tutorial" + i);
        for (int s = 1; s <= 2; s++)
            foreach (int l in new[] { 1, 5, 10, 15, 20 }) blocks.Add("Chptr" + s + "Level" + l);
        // Every block gets the same CallMethod on the Fungus object with "startScene".
        foreach (string b in blocks) fungus.GetComponent<FungusControlScript>().flowchart.AddBlock(b).CallMethod(fungus, "startScene");
        Common.SayDialog();

        MainSceneManager m = new GameObject("_Scripts").AddComponent<MainSceneManager>();
        m.canvas = canvas;
        m.settings = settings.gameObject;
        m.but1 = deck.gameObject;
        m.but2 = shop.gameObject;
        // goldObject and exclamationImage are set through Common.Set by name, not by direct
        // assignment like the fields above.
        Common.Set(m, "goldObject", menu.transform.Find("Gold").gameObject);
        Common.Set(m, "exclamationImage", mark);
        // The list order gives the panel indexes: 0 is the menu, 1 the stage map and 2 the info
        // holder.
        m.panels = new List<GameObject> { menu, map, info };
        // "Stage 49" has zero points, so its builder stops after the root image; the other maps
        // get 10, 20 and 20 map points.
        m.stages = new List<GameObject> { Stage("Stage 49", 0), Stage("Stage 0", 10), Stage("Stage 1", 20), Stage("Stage 2", 20) };
        // Info panel order is settings, profile, notice; all three start from InfoPanel.
        m.infoPanels = new List<GameObject> { Prefabs.Made("SettingsPanel", SettingsPanel), Prefabs.Made("ProfilePanel", InfoPanel), Prefabs.Made("NoticePanel", NoticePanel) };
    }

    static void ValuePanel(GameObject p)
    {
        p.AddComponent<RectTransform>();
        p.AddComponent<UnityEngine.UI.Image>();
        Common.Text(p, "Values");
    }

    static GameObject Panel(GameObject canvas, string name)
    {
        GameObject p = Common.Child(canvas, name, typeof(RectTransform));
        p.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 1920);
        return p;
    }

    // A map: its root named and tagged "Stage N" (LevelUnlocker reads the number from the copy's
    // name, MapPointNumber from its tag), dragged as a whole; its children are the map points in
    // order, each with the locked, next and beaten images (beaten shows until LevelUnlocker says
    // otherwise). The walking marker rides on the first point.
    static GameObject Stage(string name, int points)
    {
        return Prefabs.Made(name, root => Stage(root, points));
    }

    static void Stage(GameObject root, int points)
    {
        string name = root.name;
        root.tag = name;
        RectTransform rt = root.AddComponent<RectTransform>();
        rt.sizeDelta = new Vector2(1080, 2400);
        // The sprite name drops the space and adds "Map", so "Stage 1" uses "Stage1Map".
        root.AddComponent<UnityEngine.UI.Image>().sprite = Common.Sprite(name.Replace(" ", "") + "Map");
        // With zero points the map is only a picture: it gets no StageManager, no dragging and no
        // map points.
        if (points == 0) return;
        root.AddComponent<StageManager>();
        root.AddComponent<ImageDragger>().draggable = root;
        // The stage number is the single character after "Stage ", read as a digit: "Stage 2"
        // gives '2' - '0' = 2.
        int stage = name[6] - '0';
        for (int i = 1; i <= points; i++)
        {
            Button b = Common.Button(root, "Level" + i);
            b.gameObject.tag = "MapPoint";
            // Points alternate sides, odd ones at x = -200 and even ones at 200. They spread
            // evenly in y from -1100 for the first to 1100 for the last. With 10 points the step
            // is 2200 / 9, so Level2 sits at about -855.6.
            b.transform.localPosition = new Vector3(i % 2 == 0 ? 200 : -200, -1100 + 2200f * (i - 1) / (points - 1), 0);
            MapPointNumber p = b.gameObject.AddComponent<MapPointNumber>();
            p.NUMBER = i;
            p.STAGENUMBER = stage;
            Common.Image(b.gameObject, "Locked").GetComponent<UnityEngine.UI.Image>().enabled = false;
            Common.Image(b.gameObject, "Next").GetComponent<UnityEngine.UI.Image>().enabled = false;
            Common.Image(b.gameObject, "Beaten");
        }
        Common.Image(root.transform.GetChild(0).gameObject, "Character").AddComponent<MapCharacterMover>();
    }

    static void InfoPanel(GameObject p)
    {
        // Every info panel fills the screen, with a screen-sized PanelBG button made before the
        // close button.
        p.AddComponent<RectTransform>().sizeDelta = new Vector2(1080, 1920);
        p.AddComponent<PanelScript>();
        Common.Button(p, "PanelBG").GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 1920);
        Common.Button(p, "PanelCloseButton").transform.localPosition = new Vector3(350, 500, 0);
    }

    static void SettingsPanel(GameObject p)
    {
        // The settings panel is an info panel plus Options and two toggles: BGToggle at y = 100
        // and FXToggle at y = -100.
        InfoPanel(p);
        p.AddComponent<Options>();
        Common.Text(p, "SettingsTitle", "SETTINGS");
        Common.Child(p, "BGToggle", typeof(RectTransform), typeof(Toggle)).transform.localPosition = new Vector3(0, 100, 0);
        Common.Child(p, "FXToggle", typeof(RectTransform), typeof(Toggle)).transform.localPosition = new Vector3(0, -100, 0);
    }

    static void NoticePanel(GameObject p)
    {
        InfoPanel(p);
        // The NoticeText created here is the object NoticeScript receives as noticeText.
        Common.Set(p.AddComponent<NoticeScript>(), "noticeText", Common.Text(p, "NoticeText", "NOTICE"));
    }
}
