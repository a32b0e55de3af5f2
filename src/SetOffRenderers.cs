/*
 * Switches off the MeshRenderer of each listed scene object at start, leaving the objects active;
 * names with no matching object are skipped.
 */
using UnityEngine;

public class SetOffRenderers : MonoBehaviour {

    string[] namelist;
	// Use this for initialization
	void Start () {
        namelist = new string[]{"_3D_GAME_AREA", "3d_cardfan_0", "3d_cardfan_1", "3d_cardfan_2", "3d_cardfan_3", "3d_cardfan_4", "3d_cardfan_5", "3d_cardfan_6",
            "3d_cardfan_7", "3d_startdeck", "3d_discardpile", "cardfan_ui_rectangle", "LevelGridVisible", "animation_parent",
            "3d_achieved_slot0", "3d_achieved_slot1","3d_achieved_slot","3d_achieved_deck" };
        for (int i=0;i<namelist.Length;i++)
        {
            GameObject go = GameObject.Find(namelist[i]);
            if (go!=null)
            {
                MeshRenderer mr = go.GetComponent<MeshRenderer>();
                mr.enabled = false;
            }
        }
    }
}
