/*
 * Pairs each scene name with its builder through EngineHost.RegisterScene. Start.Boot calls this
 * before loading its first scene, and the names given to the scene command must match these.
 */
using UnityEngine;

// The scenes the start builds, one line each.
public static class Registry
{
    public static void RegisterAll()
    {
        // SplashScreen is Boot's default first scene.
        EngineHost.RegisterScene("SplashScreen", SplashScreenBuilder.Build);
        EngineHost.RegisterScene("LoadScreenScene", LoadScreenSceneBuilder.Build);
        EngineHost.RegisterScene("ClassSelectionScene", ClassSelectionSceneBuilder.Build);
        EngineHost.RegisterScene("VictoryAnimTest", VictoryAnimTestBuilder.Build);
        EngineHost.RegisterScene("CardTestScene", CardTestSceneBuilder.Build);
        EngineHost.RegisterScene("BattleScene", BattleSceneBuilder.Build);
        EngineHost.RegisterScene("MainScene", MainSceneBuilder.Build);
        EngineHost.RegisterScene("ArenaScene", ArenaSceneBuilder.Build);
        EngineHost.RegisterScene("RewardScene", RewardSceneBuilder.Build);
        EngineHost.RegisterScene("LevelTestingScene", LevelTestingSceneBuilder.Build);
        EngineHost.RegisterScene("DeckManagerNew", DeckManagerNewBuilder.Build);
        EngineHost.RegisterScene("ShopScene", ShopSceneBuilder.Build);
    }
}
