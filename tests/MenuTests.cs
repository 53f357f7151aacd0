/*
 * Drives the menu through Play's command strings (type, click, drag, slide, tap, wait, show) and
 * checks the labels shown, the saved PlayerPrefs and the Constants values that result. Each test
 * begins from Play.NewInstall, which deletes the saved settings and resets the static state. Many
 * tests then call Play.Restart to prove that what was saved is read back on a fresh start. Text,
 * Note and Carousel look up scene objects through Host.Find by a name or a parent/child path. Each
 * test ends with Play.NoExceptions, so an exception logged by the engine loop fails the test even
 * when every assertion passed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Reads a UI Text's string by name or slash path, for example "Winter/pnlLocked/lblPrice" for
    /// the price label inside Winter's lock panel.
    /// </summary>
    static string Text(string path) => Host.Find(path).GetComponent<Text>().text;
    /// <summary>
    /// The general notification label is where refusals, purchase results and thanks appear, so
    /// most message checks go through Note.
    /// </summary>
    static string Note() => Text("lblGNotificationText1");
    /// <summary>
    /// Gives the snapping carousel under that container, whose currentSelectedIndex and holder
    /// position the carousel tests read.
    /// </summary>
    static ScrollRectSnap Carousel(string name) => Host.Find(name).GetComponent<ScrollRectSnap>();

    /// <summary>A new install with coins already saved, then the maps panel opened under a name.</summary>
    static void ToMaps(int coins)
    {
        Play.NewInstall();
        // The coins are written between the new install and the restart, so the restarted program
        // reads them as if an earlier run had saved them.
        PlayerPrefs.SetInt("coins", coins);
        Play.Restart();
        // A name is typed first because the single-player button refuses an empty name, as M1
        // shows.
        Play.Do("type InputField Ann", "click btnSinglePlayer", "wait 0.1");
    }

    [Fact]
    public void M1_AnEmptyNameIsRefusedAndATypedNameIsKeptForTheNextStart()
    {
        Play.NewInstall();
        // The name field is still empty here, so this click is expected to be refused.
        Play.Do("click btnSinglePlayer", "wait 0.1");
        Assert.Equal("Please enter your name", Note());
        Assert.Equal(Color.red, Host.Find("lblGNotificationText1").GetComponent<Text>().color);
        // The first line of "show" names the current panel, so staying on pnlMain proves the
        // refusal.
        Assert.Contains("panel pnlMain", Play.Do("show")[0]);

        Play.Do("type InputField Ann", "click btnSinglePlayer", "wait 0.1");
        Assert.Contains("panel pnlMaps", Play.Do("show")[0]);
        Assert.Equal("Ann", PlayerPrefs.GetString("playerName"));

        // The restart checks that the saved name is put back into both the input field and
        // Constants.PLAYER_NAME.
        Play.Restart();
        Assert.Equal("Ann", Host.Find("InputField").GetComponent<InputField>().text);
        Assert.Equal("Ann", Constants.PLAYER_NAME);

        // Back on the main panel by way of the maps' settings, a new name is checked and kept too.
        Play.Do("click btnSinglePlayer", "wait 0.1", "click pnlMaps/btnSettings", "wait 0.1", "click pnlSettings/btnBack",
            "click pnlMaps/btnBack", "type InputField Bob", "click btnSinglePlayer", "wait 0.1", "click btnPlay", "wait 5");
        Assert.Equal("Bob", PlayerPrefs.GetString("playerName"));
        // Inside a game, the HUD settings button's text carries the player's name, so "Bob" here
        // shows that the second name reached the game.
        Assert.Contains("pnlHud/btnSettings/Text: Bob", string.Join("\n", Play.Do("show")));
        Play.NoExceptions();
    }

    [Fact]
    public void M2_PanelsOpenAndGoBackAndAPanelsPreviousWinsOverTheLastOne()
    {
        Play.NewInstall();
        // The pnlMain/ prefix picks the main panel's settings button, because the maps panel has
        // one of the same name.
        Play.Do("type InputField Ann", "click pnlMain/btnSettings", "wait 0.1");
        Assert.Contains("panel pnlSettings", Play.Do("show")[0]);
        Play.Do("click pnlSettings/btnBack", "click btnSinglePlayer", "click pnlMaps/btnSettings", "wait 0.1");
        Assert.Contains("panel pnlSettings", Play.Do("show")[0]);
        Play.Do("click pnlSettings/btnBack", "wait 0.1");
        // Back from settings opened on the maps panel returns to pnlMaps, not to pnlMain, so each
        // panel remembers which panel opened it.
        Assert.Contains("panel pnlMaps", Play.Do("show")[0]);
        // The last panel is now pnlMaps itself; its own previous (pnlMain) leads back.
        Play.Do("click pnlMaps/btnBack", "wait 0.1");
        Assert.Contains("panel pnlMain", Play.Do("show")[0]);
        Play.NoExceptions();
    }

    [Fact]
    public void M3_GraphicQualityCyclesIsSavedAndSwitchesEffectsInAGame()
    {
        Play.NewInstall();
        Play.Do("type InputField Ann", "click btnSettings", "wait 0.1");
        // Medium is the quality on a new install.
        Assert.Equal("Medium", Text("btnGraphicQuality/Text"));
        Play.Do("click btnGraphicQuality");
        Assert.Equal("Low", Text("btnGraphicQuality/Text"));
        // The level is saved as the int value of the GraphicQuality enum.
        Assert.Equal((int)GraphicQuality.low, PlayerPrefs.GetInt("graphicQuality"));

        // High is written straight to the prefs, so the game scene starts at high quality.
        PlayerPrefs.SetInt("graphicQuality", (int)GraphicQuality.high);
        Play.Do("click pnlSettings/btnBack", "click btnSinglePlayer", "wait 0.1", "click btnPlay", "wait 1.5");
        PostProcessingBehaviour post = Camera.main.GetComponent<PostProcessingBehaviour>();
        GameObject fx = GameObject.Find("FX");
        // The asserts give one state per level: high has post-processing and the FX object on,
        // medium has only FX on, and low has both off.
        Assert.True(post.enabled && fx.activeSelf);
        Play.Do("click pnlHud/btnSettings", "wait 0.1", "click btnGraphicQuality");
        Assert.Equal("Low", Text("btnGraphicQuality/Text"));
        Assert.False(post.enabled || fx.activeSelf);
        Play.Do("click btnGraphicQuality");
        Assert.Equal("Medium", Text("btnGraphicQuality/Text"));
        Assert.True(!post.enabled && fx.activeSelf);
        Assert.Equal((int)GraphicQuality.medium, PlayerPrefs.GetInt("graphicQuality"));
        Play.NoExceptions();
    }

    [Fact]
    public void M3_SlowFramesWarnOnTwoTurnsThenDropTheQualityAStep()
    {
        Play.NewInstall();
        // Both colours are given to the AI, so the game plays its turns with no taps.
        Play.Do("type InputField Ann", "click btnSinglePlayer", "wait 0.1", "click btnPlay", "wait 1.5",
            "tap Red/PlayerChoice", "click btnAI", "tap Green/PlayerChoice", "click btnAI");
        GameObject fx = GameObject.Find("FX");
        EngineLoop.FrameSeconds = 0.05f;   // 20 frames a second
        // The finally puts back 0.02 seconds a frame (50 frames a second), so a failed assert does
        // not leave later tests running slowly.
        try
        {
            Play.Do("click pnlPlayShow/btnPlay", "wait 5");
            // The first notice only asks. FX is still on, so nothing has been lowered yet.
            Assert.Equal("Please lower your Graphic Quality", Text("General/Label"));
            Assert.True(fx.activeSelf);
            Play.Do("wait 6");
            // After about six more slow seconds the game lowers the quality by itself.
            Assert.Equal("I have degraded your Graphic Quality", Text("General/Label"));
        }
        finally { EngineLoop.FrameSeconds = 0.02f; }
        Assert.False(fx.activeSelf);
        // The automatic drop goes one step, from the default medium to low, and it is saved.
        Assert.Equal((int)GraphicQuality.low, PlayerPrefs.GetInt("graphicQuality"));
        Play.NoExceptions();
    }

    [Fact]
    public void M4_VolumeSlidersChangeTheAudioAndAreSaved()
    {
        Play.NewInstall();
        // The music listener is created before the sliders move, so the test can check that it
        // does not follow the slider.
        var radio = new GameObject("Radio", typeof(AudioSource)).AddComponent<SoundEffectListenToAudioManager>();
        radio.type = SoundEffectListenToAudioManager.Type.music;
        Play.Do("type InputField Ann", "click btnSettings", "wait 0.1", "slide sldSoundFX 0.2", "slide sldMusic 0.3");
        // The slider values land in AudioManager's SoundFX and Music properties.
        Assert.Equal(0.2f, AudioManager.instance.SoundFX);
        Assert.Equal(0.3f, AudioManager.instance.Music);
        // The main camera's AudioSource follows the effects volume.
        Assert.Equal(0.2f, Camera.main.GetComponent<AudioSource>().volume);
        Assert.Equal(0.5f, radio.GetComponent<AudioSource>().volume); // music keeps the music volume it started with

        Play.Restart();
        // The "show" output lists each slider with its value, which proves the restart reloaded
        // both volumes.
        string shown = string.Join("\n", Play.Do("click btnSettings", "wait 0.1", "show"));
        Assert.Contains("sldSoundFX [slider]: 0.2", shown);
        Assert.Contains("sldMusic [slider]: 0.3", shown);
        Play.NoExceptions();
    }

    [Fact]
    public void M5_CarouselsSnapToTheDraggedItemAndLockedItemsShowTheirPrice()
    {
        // With zero coins every priced item stays locked, so the lock panels and prices stay
        // visible.
        ToMaps(0);
        Play.Do("drag ScrollContainerMaps -600", "wait 1");
        // The asserts below put index 2 at holder x -640, which means 320 per item. A drag of -600
        // snaps to the nearest item: 600/320 ≈ 1.9 rounds to 2.
        Assert.Equal(2, Carousel("ScrollContainerMaps").currentSelectedIndex);
        Assert.Equal("2000", Text("Winter/pnlLocked/lblPrice"));
        // A short drag snaps back to the nearest item.
        Play.Do("drag ScrollContainerMaps 100", "wait 1");
        Assert.Equal(2, Carousel("ScrollContainerMaps").currentSelectedIndex);
        // A drag of +100 leaves the holder near -540. That is still closest to -640, so the holder
        // snaps back to index 2 (tolerance of one unit).
        Assert.Equal(-640f, Carousel("ScrollContainerMaps").holder.anchoredPosition.x, 1);
        // The item it stood on is hidden before the next snap: it snaps to the last one left.
        Play.Do("drag ScrollContainerMaps -320", "wait 1");
        // The -320 drag moved the carousel to index 3. That item, child 3 of the holder, is hidden
        // before the next snap.
        Host.Find("ScrollContainerMaps").transform.GetChild(0).GetChild(3).gameObject.SetActive(false);
        Play.Do("drag ScrollContainerMaps 10", "wait 1");
        Assert.Equal(2, Carousel("ScrollContainerMaps").currentSelectedIndex);

        Play.Do("click btnSwitchDecks", "wait 0.1", "drag ScrollContainerDecks -320", "wait 1");
        // Switching to decks hides the inner maps list.
        Assert.Null(Host.Find("pnlMaps/pnlMaps"));
        // One item's width (-320) from the start moves the deck carousel to index 1.
        Assert.Equal(1, Carousel("ScrollContainerDecks").currentSelectedIndex);
        Assert.Equal("1000", Text("Deck1/pnlLocked/lblPrice"));
        Play.Do("click btnSwitchMaps", "wait 0.1");
        // Switching back brings the maps container back and removes the decks one, so only one
        // carousel is found at a time.
        Assert.NotNull(Host.Find("ScrollContainerMaps"));
        Assert.Null(Host.Find("ScrollContainerDecks"));
        Play.NoExceptions();
    }

    [Fact]
    public void M6_BuyingWithCoinsUnlocksSavesAndIsAppliedAtTheNextStart()
    {
        ToMaps(3000);
        // -640 selects Winter at index 2. Its price of 2000 is taken from 3000, which leaves the
        // 1000 shown.
        Play.Do("drag ScrollContainerMaps -640", "wait 1", "click Winter/pnlLocked/bntLocked", "wait 0.1");
        Assert.Equal("1000", Text("pnlMaps/imgCoins/txtCoins"));
        Assert.Null(Host.Find("Winter/pnlLocked"));
        // Deck1 costs 1000, so buying it spends the last 1000 coins.
        Play.Do("click btnSwitchDecks", "wait 0.1", "drag ScrollContainerDecks -320", "wait 1", "click Deck1/pnlLocked/bntLocked", "wait 0.1");
        Assert.Equal(0, Constants.COINS);
        Assert.Null(Host.Find("Deck1/pnlLocked"));
        // Too few coins: the next deck stays locked and nothing is taken.
        Play.Do("drag ScrollContainerDecks -320", "wait 1", "click Deck3/pnlLocked/bntLocked", "wait 0.1");
        Assert.Equal("1000", Text("Deck3/pnlLocked/lblPrice"));
        // Both the saved coin count and the price label are unchanged after the refused buy.
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));

        Play.Restart();
        // The unlock flags are reloaded by index: maps[2] is Winter and decks[1] is Deck1, while
        // decks[3] stays locked.
        Assert.True(Helpers.CharactersData.allMaps[2].Unlocked);
        Assert.True(Helpers.CharactersData.allDecks[1].Unlocked);
        Assert.False(Helpers.CharactersData.allDecks[3].Unlocked);
        Play.Do("click btnSinglePlayer", "wait 0.1");
        Assert.Null(Host.Find("Winter/pnlLocked"));
        Assert.Equal("0", Text("pnlMaps/imgCoins/txtCoins"));
        Play.NoExceptions();
    }

    [Fact]
    public void M7_ALockedMapIsRefusedOtherwiseTheSplashLeadsToTheMapsGameScene()
    {
        ToMaps(0);
        // Winter is still locked with zero coins, so Play must be refused.
        Play.Do("drag ScrollContainerMaps -640", "wait 1", "click btnPlay", "wait 1.5");
        Assert.Equal("You need to unlock this map", Note());
        // Level 0 is the menu scene, so no game scene was loaded.
        Assert.Equal(0, Application.loadedLevel);

        // +320 returns to index 1, an unlocked map. The splash then shows a tip and a progress
        // slider before the scene loads.
        Play.Do("drag ScrollContainerMaps 320", "wait 1", "click btnPlay", "wait 0.5");
        Assert.NotEqual("", Text("Splash/Tip"));
        Assert.NotNull(Host.Find("Splash/Slider"));
        Play.Do("wait 1");
        // Map index 1 loads scene 2.
        Assert.Equal(2, Application.loadedLevel);
        Play.NoExceptions();

        // ChooseMap counts maps from 1 as the carousel does.
        ToMaps(0);
        ((LudoStandard)GameController.instance.game).ChooseMap(1);
        GameController.instance.CreateSinglePlayerGame();
        Play.Do("wait 1.5");
        Assert.Equal(2, Application.loadedLevel);

        // The splash can load on its own thread: the scene loads once and its game starts.
        ToMaps(0);
        Splash._splashInstance.separateThread = true;
        int loads = 0;
        // Every scene load is counted, so a second load from the splash's thread would show up as
        // 2.
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += (s, m) => loads++;
        Play.Do("click btnPlay", "wait 3");
        // The default map loads level 1, and it does so exactly once.
        Assert.Equal((1, 1), (Application.loadedLevel, loads));
        // The HUD panel being current shows that the game started after the threaded load.
        Assert.Contains("panel pnlHud", Play.Do("show")[0]);
        Play.NoExceptions();
    }

    [Fact]
    public void M8_AnUnpaidPurchaseUnlocksNothingAPaidOneUnlocksNowAndAtTheNextStart()
    {
        ToMaps(0);
        // The unlock and restore clicks are made with nothing marked bought, so the store reports
        // no payment.
        string said = string.Join("\n", Play.Do("click btnUnlockGame", "click btnRestore", "wait 0.1"));
        Assert.Contains("no payment was made", said);
        Assert.True(Constants.GAME_LOCKED);
        Assert.False(PlayerPrefs.HasKey("unlockedGame"));
        Assert.NotNull(Host.Find("btnUnlockGame"));

        // Paid, after a game and back: the views of earlier scenes must not take the purchase.
        Play.Do("click btnPlay", "wait 1.5", "click pnlHud/btnSettings", "click btnBackToMain", "wait 1.5", "click btnSinglePlayer");
        // The store stub now reports unlock_game as bought, so the next unlock click succeeds.
        Prime31.IAP.MarkBoughtForTest("unlock_game");
        Play.Do("click btnUnlockGame", "wait 0.1");
        Assert.Equal("Purchase of unlock_game was successfull", Note());
        Assert.True(Helpers.CharactersData.allMaps.All(m => m.Unlocked));
        Assert.Null(Host.Find("btnUnlockGame"));
        // The unlock is saved as "unlockedGame" = 1 in the prefs.
        Assert.Equal(1, PlayerPrefs.GetInt("unlockedGame"));
        Play.NoExceptions();

        // Both flags are forced back to true, so the restart must clear them from the saved
        // purchase alone.
        Constants.GAME_LOCKED = Constants.HAS_ADS = true;
        Play.Restart();
        Assert.True(Helpers.CharactersData.allMaps.All(m => m.Unlocked));
        Assert.True(Helpers.CharactersData.allDecks.All(d => d.Unlocked));
        Assert.False(Constants.GAME_LOCKED || Constants.HAS_ADS);
        // A short wait lets the menu remove the purchase and ad buttons and the lock panels, which
        // the loop below checks.
        Play.Do("wait 0.1");
        foreach (string gone in new[] { "btnUnlockGame", "btnRestore", "btnExtraCoins", "btnRemoveBanner", "Haunted/pnlLocked" })
            Assert.Null(Host.Find(gone));
        Play.NoExceptions();
    }

    [Fact]
    public void M9_ARewardedVideoThanksAndARemovedBannerStaysAwayInTheGame()
    {
        ToMaps(0);
        // After a game and back to the menu, one watch gives one prize.
        Play.Do("click btnPlay", "wait 1.5", "click pnlHud/btnSettings", "click btnBackToMain", "wait 1.5", "click btnSinglePlayer", "wait 0.1");
        // Exactly one output line contains "you just got", so one watch pays one prize.
        Assert.Single(Play.Do("click btnExtraCoins"), l => l.Contains("you just got"));
        Assert.Equal("Thank You for watching!", Note());
        Assert.True(Constants.EXTRA_COINS);
        Assert.Null(Host.Find("btnExtraCoins"));

        // An interstitial shows once: the next one is loaded for the next show.
        Play.Do("click btnRemoveBanner");
        // The output count is taken first, so only the lines printed by this show are searched.
        int from = Host.Output.Count;
        Object.FindObjectOfType<GoogleAds>().ShowInterstitialAd();
        // The missing "not ready" log shows that an interstitial was loaded after the first show.
        Assert.DoesNotContain("Log: Unity_Interstitial is not ready yet", Host.Output.Skip(from));
        string game = string.Join("\n", Play.Do("click btnPlay", "wait 1.5"));
        Assert.Equal(1, Application.loadedLevel);
        // After the banner was removed, entering a game makes no banner request.
        Assert.DoesNotContain("Unity_RequestBanner", game);
        Play.NoExceptions();
    }
}
