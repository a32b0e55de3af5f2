using UnityEngine;

// The level browser: the camera holds LevelTestingSceneScript and LevelDatabase (with the battle's
// enemy prefabs); the tile prefab has a background, a "collider" tagged Respawn and two texts; the
// two example tiles upleft and downright mark the span the tiles fill.
public static class LevelTestingSceneBuilder
{
    public static void Build()
    {
        Common.GameManager();
        Camera cam = Common.MainCamera(10f);
        cam.gameObject.AddComponent<LevelDatabase>().enemies = BattleSceneBuilder.Enemies();
        cam.gameObject.AddComponent<LevelTestingSceneScript>().nappi = Tile();
        Example("upleft", new Vector3(-5f, 9f, 0f));
        Example("downright", new Vector3(5f, -9f, 0f));
    }

    static void Example(string name, Vector3 pos)
    {
        GameObject g = new GameObject(name);
        g.transform.position = pos;
        g.AddComponent<SpriteRenderer>().sprite = Common.Sprite("tile");
    }

    static GameObject Tile()
    {
        return Prefabs.Made("leveltile", tile =>
        {
            tile.AddComponent<SpriteRenderer>().sprite = Common.Sprite("tile");
            Common.Child(tile, "collider", typeof(BoxCollider)).tag = "Respawn";
            Common.Child(tile, "leveltext", typeof(TextMesh));
            Common.Child(tile, "errortext", typeof(TextMesh)).transform.localPosition = new Vector3(0f, -0.3f, 0f);
        });
    }
}
