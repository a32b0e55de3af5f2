using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Issue 6: the deck scene's visualizer and the shop's swipe and real-money purchase.
public class MenuPartsTests
{
    [Fact]
    public void DeckVisualizer_ShowsEachCardOnceSortedAndTappableAndClearsOldOnes()
    {
        EngineHost.Reset();
        GameObject parent = new GameObject("MasterDeckPos");
        DeckVisualizer visualizer = new GameObject("Scripts").AddComponent<DeckVisualizer>();
        visualizer.setNoPosition(true);
        visualizer.showSortedDeck(new List<int> { 9, 9, 9 }, Prefabs.Card(), parent);
        EngineHost.Frame();
        GameObject old = parent.transform.GetChild(0).gameObject;

        List<int> deck = new List<int> { 7, 2, 5, 2 };
        visualizer.showSortedDeck(deck, Prefabs.Card(), parent);
        EngineHost.Frame();

        Assert.True(old == null);
        Assert.Equal(new[] { 2, 2, 5, 7 }, deck);
        Assert.Equal(4, parent.transform.childCount);
        for (int i = 0; i < 4; i++)
        {
            GameObject card = parent.transform.GetChild(i).gameObject;
            Assert.Equal(deck[i], card.GetComponent<CardInterface>().get_card_type());
            RaycastHit hit;
            Vector3 p = card.transform.position;
            Assert.True(Physics.Raycast(new Ray(new Vector3(p.x, p.y, -10f), Vector3.forward), out hit, 100f));
            Assert.Same(card, hit.collider.gameObject);
        }
    }

    [Fact]
    public void Swipe_SetsTheFlagOfItsDirectionForOneFrame()
    {
        EngineHost.Reset();
        new GameObject("Swipe").AddComponent<Swipe>();
        EngineHost.SetMouse(new Vector3(600f, 300f, 0f));
        EngineHost.SetMouseButton(0, true);
        EngineHost.Frame();
        EngineHost.SetMouse(new Vector3(200f, 340f, 0f));
        EngineHost.Frame();
        Assert.False(Swipe.swipeLeft);

        EngineHost.SetMouseButton(0, false);
        EngineHost.Frame();
        Assert.True(Swipe.swipeLeft);
        Assert.False(Swipe.swipeRight);

        EngineHost.Frame();
        Assert.False(Swipe.swipeLeft);
    }
}
