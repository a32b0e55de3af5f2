using UnityEngine;

// test_poista: keys make cards and move them between the stacks at card_start, stack1, stack2.
public static class CardTestSceneBuilder
{
    public static void Build()
    {
        Common.GameManager();
        Common.MainCamera();
        new GameObject("card_start").transform.position = new Vector3(0, -4, 0);
        Transform s1 = new GameObject("stack1").transform;
        s1.position = new Vector3(-2, 1, 0);
        Transform s2 = new GameObject("stack2").transform;
        s2.position = new Vector3(2, 1, 0);
        new GameObject("test_poista").AddComponent<test_poista>().card = Prefabs.Card();
    }
}
