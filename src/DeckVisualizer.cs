using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Draws a list of card types as card objects under a parent, in rows, so each one can be tapped
/// (the card prefab carries the "card_new" collider that DeckManager raycasts for).
/// </summary>
public class DeckVisualizer : MonoBehaviour {

    public int cardsPerRow = 5;
    public Vector2 cardSpacing = new Vector2(1.2f, 1.7f);
    private bool noPosition;
    private const float GLIDE_TIME = 0.2f;

    /// <summary>
    /// true puts each card straight on its place; false lets it glide there from the parent.
    /// </summary>
    public void setNoPosition(bool value)
    {
        noPosition = value;
    }

    /// <summary>
    /// Sorts the list itself, so a card's index in the list is its index under the parent
    /// (CardPuller relies on it), then replaces the parent's old cards with one card per entry.
    /// </summary>
    public void showSortedDeck(List<int> list, GameObject cardPrefab, GameObject parent)
    {
        for (int i = parent.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(parent.transform.GetChild(i).gameObject);
        }
        list.Sort();
        for (int i = 0; i < list.Count; i++)
        {
            GameObject card = Instantiate(cardPrefab, parent.transform);
            card.GetComponent<CardInterface>().visualize(list[i], false);
            card.transform.localPosition = new Vector3((i % cardsPerRow) * cardSpacing.x, -(i / cardsPerRow) * cardSpacing.y, 0f);
            if (!noPosition)
            {
                Vector3 place = card.transform.position;
                card.transform.position = parent.transform.position;
                card.GetComponent<CardVisualizer>().start_moving(place, card.transform.localScale, 0f, CardVisualizer.FRONT_TO_FRONT_LINEAR, GLIDE_TIME, 0f);
            }
        }
    }
}
