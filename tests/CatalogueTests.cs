/*
 * Runs Characters.InitData twice under the standard gameplay mode and checks that the catalogue
 * holds fixed counts rather than duplicates, that deck lookup by id returns a deck's character ids
 * or null for an unknown id, and that unlocking everything makes all maps and decks available.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CatalogueTests
{
    [Fact]
    public void InitDataBuildsTheCatalogueAndItsLookupsWork()
    {
        Constants.GAMEPLAY = Gameplay.LudoStandard;
        Characters data = ScriptableObject.CreateInstance<Characters>();
        data.InitData();
        data.InitData();

        Assert.Equal(59, data.allCharacters.Count);
        Assert.Equal(11, data.allDecks.Count);
        Assert.Equal(4, data.allMaps.Count);
        Assert.Equal(new[] { 8, 9, 10, 11 }, data.GetDeckById(2).characters);
        Assert.Null(data.GetDeckById(99));
        Assert.Equal(new[] { 0, 2 }, data.GetAvailableDecks().Select(d => d.id));

        data.UnlockAllMapsAndDecks();
        Assert.All(data.allMaps, m => Assert.True(m.Unlocked));
        Assert.Equal(11, data.GetAvailableDecks().Count);
    }
}
