/*
 * Caches the 3D game area and the counter's TextMesh at start. It also carries a routine that
 * destroys every enemy and boss on the level grid.
 */
using UnityEngine;

public class ShowFPS : MonoBehaviour
{

    public GameObject fpscounter;

    GetMouse3dCoordinates mouse3dcoordinates;

    int secret_counter;

    TextMesh textmesh;

    const bool SECRET_BUTTON = false;


    // Use this for initialization
    void Start()
    {
        mouse3dcoordinates = GameObject.Find("_3D_GAME_AREA").GetComponent<GetMouse3dCoordinates>();
        textmesh = fpscounter.GetComponent<TextMesh>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Walks every cell of the square level grid and asks each occupant marked as enemy or boss to
    /// destroy itself with argument 0.2. Empty cells and objects without GridObjectMovement are
    /// skipped.
    /// </summary>
    private void DEBUG_KILL_ENEMIES()
    {
        LevelGridManager grid_manager = GameObject.Find("LevelGrid").GetComponent<LevelGridManager>();
        for (int y = 0; y < grid_manager.get_level_size(); y++)
        {
            for (int x = 0; x < grid_manager.get_level_size(); x++)
            {
                GameObject tmpobj = grid_manager.get_grid_object(x, y);
                if (tmpobj != null)
                {
                    GridObjectMovement tmpmovement = tmpobj.GetComponent<GridObjectMovement>();
                    if (tmpmovement != null)
                    {
                        if (tmpmovement.this_is_enemy)
                        {
                            tmpmovement.destroy_this_enemy(0.2f);
                        }
                        if (tmpmovement.this_is_boss)
                        {
                            tmpmovement.destroy_this_enemy(0.2f);
                        }
                    }
                }
            }
        }
    }
}
