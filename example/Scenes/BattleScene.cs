using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The battle: board, hero, hand, mana and health bars, go/skip/options, victory and lose panels,
// tutorial page and blockers. Blank placeholder art; only what the battle scripts look up.
public static class BattleSceneBuilder
{
    static GameObject Obj(string name, Vector3 pos, params System.Type[] types)
    {
        GameObject go = new GameObject(name);
        foreach (System.Type t in types) go.AddComponent(t);
        go.transform.position = pos;
        return go;
    }

    static GameObject Child(GameObject parent, string name, Vector3 local, params System.Type[] types)
    {
        GameObject go = Common.Child(parent, name, types);
        go.transform.localPosition = local;
        return go;
    }

    static SpriteRenderer Image(GameObject parent, string name, int order = 0)
    {
        SpriteRenderer sr = Common.Child(parent, name, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        sr.sortingOrder = order;
        return sr;
    }

    // A marker the card and board scripts find by name; its MeshRenderer is what SetOffRenderers hides.
    static GameObject Marker(string name, Vector3 pos, float scale, float rotz = 0f)
    {
        GameObject go = Obj(name, pos, typeof(MeshRenderer));
        go.transform.localScale = new Vector3(scale, scale, 1f);
        go.transform.rotation = Quaternion.Euler(0f, 0f, rotz);
        return go;
    }

    public static void Build()
    {
        Common.GameManager();

        GameObject mainCamera = Common.MainCamera(8f).gameObject;
        GameObject cardCamera = Obj("Card Camera", new Vector3(0f, 0f, -10f), typeof(Camera));
        cardCamera.GetComponent<Camera>().orthographicSize = 8f;

        // a portrait screen: the board above, the hero below it, the slots and the hand at the bottom
        GameObject levelGrid = Obj("LevelGrid", new Vector3(0f, 2.5f, 0f), typeof(LevelDatabase), typeof(LevelGridManager));
        levelGrid.GetComponent<LevelDatabase>().enemies = Enemies();
        levelGrid.transform.localScale = new Vector3(7.5f, 7.5f, 1f);
        Child(levelGrid, "LevelGridVisible", Vector3.zero, typeof(MeshRenderer));
        Obj("CustomTime", Vector3.zero, typeof(CustomTime));
        Obj("animation_parent", new Vector3(0f, 0f, -2f), typeof(MeshRenderer));
        Obj("playerstatetext_temp", new Vector3(-4f, 7.6f, 0f), typeof(TextMesh));
        Obj("battlestatetext_temp", new Vector3(-4f, 7.2f, 0f), typeof(TextMesh));
        GameObject fps = Obj("fpscounter", new Vector3(3f, 7.6f, 0f), typeof(TextMesh));
        Marker("_3D_GAME_AREA", Vector3.zero, 16f).AddComponent<GetMouse3dCoordinates>();
        Obj("ShowFPS", Vector3.zero, typeof(ShowFPS)).GetComponent<ShowFPS>().fpscounter = fps;

        // the hero, on the start row below the board
        GameObject player = Obj("Player", new Vector3(0f, -2f, 0f), typeof(PlayerScript));
        Image(player, "shadow", 1).sprite = Common.Sprite("shadow");
        Image(player, "player_image", 2);
        PlayerScript ps = player.GetComponent<PlayerScript>();
        ps.entry1_animation = Common.Sprites("hero_entry1_", 2);
        ps.entry2_animation = Common.Sprites("hero_entry2_", 2);
        ps.idle_animation = Common.Sprites("hero_idle_", 2);
        ps.attack_animation = Common.Sprites("hero_attack_", 2);
        ps.return_from_attack_animation = Common.Sprites("hero_return_", 2);
        ps.die_animation = Common.Sprites("hero_die_", 2);
        ps.victory_animation = Common.Sprites("hero_victory_", 2);
        ps.damage_popup = Prefabs.Made("damage_popup", DamagePopup);
        ps.blood1 = Effect("blood", 0.5f);
        ps.eye_and_sword_animation = Prefabs.Made("eye_and_sword", EyeAndSword);
        ps.grid_attack_animation = Effect("grid_attack", 0.4f);

        // cards: deck, discard pile, hand fan, won cards
        Obj("Cards", Vector3.zero, typeof(CardInstantiater), typeof(CardDatabase)).GetComponent<CardInstantiater>().card_prefab = Prefabs.Card();
        Marker("3d_startdeck", new Vector3(-3.8f, -2f, -1f), 1.2f);
        Marker("3d_discardpile", new Vector3(3.8f, -2f, -1f), 1.2f);
        for (int i = 0; i < 8; i++)
        {
            float x = -3.85f + 1.1f * i;
            Marker("3d_cardfan_" + i, new Vector3(x, -7f - 0.04f * x * x, -1f), 1.2f, -3f * x);
        }
        Marker("cardfan_ui_rectangle", new Vector3(0f, -7f, 0f), 1f);
        // the four slots above the hand, each with its two rotation icons below it
        for (int i = 1; i <= 4; i++)
        {
            Vector3 at = new Vector3(-3.3f + 2.2f * (i - 1), -4.3f, -1f);
            Marker("3d_slot" + i, at, 1.8f);
            for (int d = 0; d < 2; d++)
            {
                GameObject icon = Obj("3d_slot" + i + "_rotate" + d, at + new Vector3(d == 0 ? -0.5f : 0.5f, -1.2f, -1f), typeof(BoxCollider), typeof(SpriteRenderer));
                icon.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
                icon.GetComponent<SpriteRenderer>().sprite = Common.Sprite(d == 0 ? "rotate_left" : "rotate_right");
            }
        }
        Marker("3d_achieved_slot0", new Vector3(-2.5f, 0f, -5f), 1.6f, 15f);
        Marker("3d_achieved_slot1", new Vector3(2.5f, 0f, -5f), 1.6f, -15f);
        Marker("3d_achieved_slot", new Vector3(0f, -0.8f, -5f), 1.6f);
        Marker("3d_achieved_deck", new Vector3(0f, -10f, -5f), 1.6f);
        Obj("SetOffRenderers", Vector3.zero, typeof(SetOffRenderers));

        // UI
        GameObject canvas = Common.Canvas();
        canvas.AddComponent<CanvasScaler>();
        GameObject fade = Obj("FadeInRectangle", new Vector3(0f, 0f, -3f), typeof(SpriteRenderer), typeof(FitRectangleToScreen), typeof(FadeInRectangle));
        fade.transform.localScale = new Vector3(16f, 16f, 1f);
        fade.GetComponent<SpriteRenderer>().sprite = Common.Sprite("fade_rectangle");
        fade.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0f);
        fade.GetComponent<SpriteRenderer>().sortingOrder = 100;

        GameObject mana = Child(canvas, "ManaBarBackground", Vector3.zero, typeof(RectTransform), typeof(Image), typeof(ManaBarVisualizer));
        for (int i = 0; i < 20; i++)
        {
            Common.Child(mana, "icon" + i, typeof(RectTransform), typeof(Image));
            Common.Child(mana, "iconused" + i, typeof(RectTransform), typeof(Image));
        }
        Common.Text(canvas, "LowerManaNumber", "0");
        Common.Text(canvas, "UpperManaNumber", "");
        foreach (string bar in new[] { "HealthPivot", "HealthBlockPivot", "IncomingDamagePivot" })
        {
            Common.Child(canvas, bar, typeof(RectTransform), typeof(Image), typeof(HealthBar));
        }
        Common.Text(canvas, "HealthText", "100");

        GameObject slots = Common.Child(canvas, "SlotHandler", typeof(RectTransform), typeof(SlotHandler));
        for (int i = 1; i <= 4; i++) Common.Child(slots, "Image" + i, typeof(RectTransform), typeof(Image));

        Button go = Common.Button(canvas, "GoButton");
        Button skip = Common.Button(canvas, "SkipButton");
        Common.Button(canvas, "OptionsButton");
        GoAndSkipButton buttons = mainCamera.AddComponent<GoAndSkipButton>();
        buttons.canvas = canvas;
        buttons.skipTurnPanel = Prefabs.Made("SkipTurnPanel", SkipTurnPanel);
        buttons.optionsPanel = Prefabs.Made("OptionsPanel", OptionsPanel);
        mainCamera.AddComponent<CameraMovementInBattle>();
        cardCamera.AddComponent<CardfanPicker>();
        Common.Button(canvas, "TutorialButton");

        GameObject victory = Common.Child(canvas, "VictoryPanel", typeof(RectTransform), typeof(Image));
        Common.Text(victory, "VictoryPanelText", "VICTORY");
        Common.Text(victory, "VictoryPanelGainedText", "NEW CARDS");
        Button victoryButton = Common.Button(victory, "VictoryPanelButton");
        Child(victory, "VictoryPanelButtonPosition0", new Vector3(0f, -8f, 0f), typeof(RectTransform));
        Child(victory, "VictoryPanelButtonPosition1", new Vector3(0f, -3f, 0f), typeof(RectTransform));
        GameObject goldBag = Common.Child(victory, "GoldBag", typeof(SpriteRenderer));
        goldBag.GetComponent<SpriteRenderer>().sprite = Common.Sprite("gold_bag");
        GameObject goldPile = Common.Child(goldBag, "GoldPile", typeof(SpriteRenderer), typeof(GoldPile));
        goldPile.GetComponent<SpriteRenderer>().sprite = Common.Sprite("gold_pile");
        Text goldText = Common.Text(goldPile, "GoldText", "");
        victory.SetActive(false);

        GameObject lose = Common.Child(canvas, "LosePanel", typeof(RectTransform), typeof(Image));
        Common.Text(lose, "LosePanelText", "DEFEAT");
        Button loseButton = Common.Button(lose, "LosePanelButton");
        lose.SetActive(false);

        // the tutorial: the animated overlay, the page that unrolls, the page buttons
        Common.Child(canvas, "Tutorial", typeof(RectTransform), typeof(Animator), typeof(Tutorial));
        GameObject scroll = Obj("tutorialscroll", new Vector3(10f, 1.5f, -4f));
        GameObject page = Child(scroll, "tutorialpage", Vector3.zero, typeof(MeshRenderer), typeof(TutorialPageScroller));
        page.transform.localScale = new Vector3(8f, 10f, 1f);
        Texture[] pages = new Texture[3];
        for (int i = 0; i < 3; i++) pages[i] = new Texture2D(4, 4) { name = "tutorial_page" + (i + 1) };
        page.GetComponent<TutorialPageScroller>().pages = pages;
        page.GetComponent<MeshRenderer>().material.mainTexture = pages[0];
        for (int i = 1; i <= 3; i++)
        {
            Child(scroll, "tutorialnappi" + i, new Vector3(-2f + 2f * (i - 1), -4f, -0.5f), typeof(BoxCollider));
        }

        // blockers over the hand for the first tutorial level
        GameObject blocker = Obj("TutorialBlocker", Vector3.zero, typeof(RayCastTutorialBlocker));
        GameObject blockerPrefab = Prefabs.Made("Blockerboi", b =>
        {
            b.AddComponent<BoxCollider>();
            b.AddComponent<SpriteRenderer>().sprite = Common.Sprite("blocker");
            b.transform.localScale = new Vector3(1.2f, 1.6f, 3f);
        });
        Common.Set(blocker.GetComponent<RayCastTutorialBlocker>(), "Blockerboi", blockerPrefab);
        Common.Set(blocker.GetComponent<RayCastTutorialBlocker>(), "skipButton", skip.gameObject);
        Common.Set(blocker.GetComponent<RayCastTutorialBlocker>(), "goButton", go.gameObject);

        // the story blocks: the first tutorial battle puts the blockers over the hand, all but the
        // first card, and lets the Go button work
        GameObject fungus = Obj("Flowchart", Vector3.zero, typeof(Fungus.Flowchart), typeof(FungusControlScript));
        Fungus.Flowchart flowchart = fungus.GetComponent<Fungus.Flowchart>();
        fungus.GetComponent<FungusControlScript>().flowchart = flowchart;
        flowchart.AddBlock("Tutorial1.2").CallMethod(blocker, "instantiateBois").CallMethod(blocker, "activateGoButton");
        Common.SayDialog();

        // the manager
        GameObject manager = Obj("BattleManager", Vector3.zero, typeof(BattleManager));
        BattleManager bm = manager.GetComponent<BattleManager>();
        bm.indicatorList = new List<GameObject>();
        bm.attackIndicatorPrefab = Indicator("attackIndicator", true);
        bm.blockIndicatorPrefab = Indicator("blockIndicator", false);
        bm.playerPositionIndicatorPrefab = Indicator("playerPositionIndicator", false);
        bm.movementIndicatorPrefab = Prefabs.Made("movementIndicator", MovementIndicator);
        bm.attackAnimationPrefab = Effect("attack", 0.4f);
        bm.splatterAnimationPrefab = Effect("splatter", 0.4f);
        bm.LEVEL_FOR_TESTING = 21;
        bm.VictoryPanel = victory;
        bm.LosePanel = lose;
        Common.Set(bm, "goldPile", goldPile);
        Common.Set(bm, "goldText", goldText);
        victoryButton.onClick.AddListener(bm.EndLevel);
        loseButton.onClick.AddListener(bm.EndLevel);
    }

    // panels GoAndSkipButton makes under the canvas when opened
    static void SkipTurnPanel(GameObject p)
    {
        p.AddComponent<RectTransform>();
        Common.Button(p, "PanelBG");
        Common.Text(p, "SkipTurnText", "Skip this turn? You draw an extra card next turn.");
        Common.Button(p, "YesButton");
        Common.Button(p, "NoButton");
        p.AddComponent<SkipTurnPanel>();
    }

    static void OptionsPanel(GameObject p)
    {
        p.AddComponent<RectTransform>();
        Common.Button(p, "PanelBG");
        Common.Button(p, "PanelCloseButton");
        Common.Button(p, "ExitButton");
        Common.Button(p, "RetryButton");
        Common.Button(p, "YesButton");
        Common.Button(p, "NoButton");
        Common.Text(p, "ConfirmationText", "");
        foreach (string t in new[] { "FXToggle", "BGToggle" })
            Common.Child(p, t, typeof(RectTransform), typeof(Image), typeof(Toggle)); // on, as a toggle starts
        p.AddComponent<OptionsBattle>();
    }

    // effects that play their frames and go (SmallSpriteAnimation on a root with an "image" child)
    static GameObject Effect(string name, float seconds)
    {
        return Prefabs.Made(name, p =>
        {
            Image(p, "image", 10);
            SmallSpriteAnimation a = p.AddComponent<SmallSpriteAnimation>();
            a.sprites = Common.Sprites(name + "_", 3);
            a.ANIMATION_LENGTH = seconds;
        });
    }

    static GameObject Indicator(string name, bool attack)
    {
        return Prefabs.Made(name, p =>
        {
            p.AddComponent<SpriteRenderer>().sprite = Common.Sprite(name);
            IndicatorAlpha a = p.AddComponent<IndicatorAlpha>();
            a.attack = attack;
            a.movement = !attack;
        });
    }

    static void MovementIndicator(GameObject p)
    {
        Image(p, "image", 3);
        GridMovementIndicator g = p.AddComponent<GridMovementIndicator>();
        g.start = Common.Sprites("step_start_", 2);
        g.straight = Common.Sprites("step_straight_", 2);
        g.curve_left = Common.Sprites("step_left_", 2);
        g.curve_right = Common.Sprites("step_right_", 2);
        g.end = Common.Sprites("step_end_", 2);
    }

    static void DamagePopup(GameObject p)
    {
        p.AddComponent<SpriteRenderer>().sortingOrder = 20;
        foreach (string n in new[] { "single_digit_0", "single_digit_shoutmark", "double_digit_0", "double_digit_1", "double_digit_shoutmark" })
        {
            Image(p, n, 20);
        }
        p.AddComponent<DamagePopup>().numbers = Common.Sprites("number_", 10);
    }

    static void EyeAndSword(GameObject p)
    {
        Image(p, "eye_image", 30);
        Image(p, "sword_image", 31);
        EyeAndSwordAnimation a = p.AddComponent<EyeAndSwordAnimation>();
        a.eyes = Common.Sprites("eye_", 4);
        a.swords = Common.Sprites("sword_", 4);
    }

    // Enemy prefabs in LevelDatabase.ENEMIES order (also used by the level browser).
    public static GameObject[] Enemies()
    {
        string[] names = System.Enum.GetNames(typeof(LevelDatabase.ENEMIES));
        GameObject[] enemies = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            string kind = names[i];
            enemies[i] = Prefabs.Made(kind.ToLowerInvariant(), p => Enemy(p, kind));
        }
        return enemies;
    }

    static void Enemy(GameObject p, string kind)
    {
        // health, attack style, power, counter, rows, shield, width, kind of script
        int health = 1, style = 1, power = 5, counter = 2, rows = 1, size = 1;
        bool shield = false, boss = false, hostage = false;
        System.Type script = typeof(GridObject);
        switch (kind)
        {
            case "ARCHER": style = 2; power = 5; counter = 3; rows = 5; script = typeof(EnemyArcher); break;
            case "SAMURAI": health = 2; power = 10; break;
            case "BOMBMAN": style = 0; power = 20; counter = 0; rows = 0; script = typeof(EnemyBombman); break;
            case "SHIELD": health = 2; shield = true; break;
            case "SPEARMAN": power = 8; rows = 2; break;
            case "EVILSANTA": health = 5; style = 2; power = 10; counter = 3; rows = 5; size = 2; boss = true; script = typeof(EnemyShootingBoss); break;
            case "FOXBOSS": health = 6; power = 15; rows = 2; size = 2; boss = true; script = typeof(EnemyAttackingBoss); break;
            case "HOSTAGE": style = 0; counter = 0; rows = 0; hostage = true; script = typeof(Hostage); break;
            case "OBSTACLE": style = 0; counter = 0; rows = 0; size = 2; break;
        }
        string n = p.name;
        Image(p, "shadow", 0).sprite = Common.Sprite("shadow");
        Image(p, "image", 2);
        if (!hostage) Image(p, "counter", 3);
        if (style == 2)
        {
            Image(p, "projectile_start", 1);
            Image(p, "projectile", 4);
        }
        if (hostage)
        {
            foreach (string c in new[] { "success_indicator", "success_bubble", "help_bubble", "help_bubble_text" }) Image(p, c, 4);
        }
        GridObjectMovement m = p.AddComponent<GridObjectMovement>();
        m.WIDTH = size;
        m.HEIGHT = size;
        m.DYING_STYLE = boss ? 0 : 1;
        m.this_is_enemy = !boss && !hostage;
        m.this_is_boss = boss;
        m.this_is_hostage = hostage;
        if (boss) m.effect_smoke = Effect("smoke", 0.5f);
        GridObject g = (GridObject)p.AddComponent(script);
        g.HEALTH = health;
        g.ATTACK_STYLE = style;
        g.ATTACK_POWER = power;
        g.ATTACK_COUNTER = counter;
        g.SHIELD = shield;
        g.NUMBER_OF_ATTACK_ROWS = rows;
        g.idle_animation = Common.Sprites(n + "_idle_", 2);
        g.IDLE_ANIMATION_TIME = 1f;
        g.attack_animation = Common.Sprites(n + "_attack_", 2);
        g.ATTACK_ANIMATION_TIME = 0.5f;
        g.dying_animation = Common.Sprites(n + "_dying_", 2);
        g.DYING_ANIMATION_TIME = 0.8f;
        g.counter_numbers = Common.Sprites("counter_", 10);
        g.hurt_animation = Effect("hurt", 0.3f);
        if (counter > 0) g.turn_change_effect = Prefabs.Made("turn_change", TurnChangeEffect);
        if (size > 1) p.AddComponent<MustAttackAllSquares>();
        if (boss)
        {
            Common.Set(g, "boss_appear_animation", Prefabs.Made("boss_appear", appear =>
            {
                Image(appear, "image0", 40);
                Image(appear, "image1", 41);
                appear.AddComponent<BossAppearAnimation>();
            }));
        }
        if (script == typeof(EnemyShootingBoss))
        {
            ((EnemyShootingBoss)g).bullet_launch_particles = Effect("bullet_launch", 0.3f);
            ((EnemyShootingBoss)g).bullet_explosion_particles = Effect("bullet_explosion", 0.3f);
        }
        if (script == typeof(EnemyBombman)) ((EnemyBombman)g).bomb_explosion = Effect("bomb_explosion", 0.5f);
    }

    static void TurnChangeEffect(GameObject p)
    {
        Image(p, "image", 6);
        Image(p, "number", 7);
        EnemyTurnChangeEffect e = p.AddComponent<EnemyTurnChangeEffect>();
        e.frames = Common.Sprites("turn_change_", 4);
        e.numbers = Common.Sprites("counter_", 10);
    }
}
