using UnityEngine;
using Fungus;

/// <summary>
/// Runs the scene's story blocks; a block's last "call method" comes back to startScene.
/// </summary>
public class FungusControlScript : MonoBehaviour {

    public Flowchart flowchart;

    /// <summary>
    /// Levels without a story (e.g. BattleManager's "Tutorial21.2") have no block: nothing runs.
    /// </summary>
    public void ExecuteBlock(string blockName)
    {
        if (flowchart.HasBlock(blockName))
        {
            flowchart.ExecuteBlock(blockName);
        }
    }

    public void startScene()
    {
        GameObject.Find("GameManager").GetComponent<LoadingScreen>().setLevelToLoad("BattleScene", 1);
    }
}
