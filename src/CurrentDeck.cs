using UnityEngine;

public class CurrentDeck : MonoBehaviour
{
    /// <summary>
    /// Twenty entries cycling through values 0 to 7. get_card has no bounds check.
    /// </summary>
    int[] deck = new int[20] { 0, 1, 2, 3, 4, 5, 6, 7, 0, 1, 2, 3, 4, 5, 6, 7, 0, 1, 2, 3};

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public int get_card(int index)
    {
        return deck[index];
    }
}
