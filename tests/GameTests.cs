using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Game scene jobs G1-G6: choosing players, human and AI turns, captures, the end of a game, the HUD.</summary>
public class GameTests
{
    static GameController Gc => GameController.instance;
    static Player Current => Gc.allPlayers[Gc.currentPlayerID];
    static Soldier Red(int i) => Gc.allPlayers[0].soldiers[i];
    static Soldier Green(int i) => Gc.allPlayers[1].soldiers[i];
    static string Tap(Soldier s) => "tap " + Host.PathOf(s.gameObject);
    static GameObject Hud(string path) => UnityEngine.Object.FindObjectOfType<LudoStandardView>().transform.Find("pnlHud/" + path).gameObject;
    static AudioSource[] Audio => AudioManager.instance.GetComponents<AudioSource>(); // music, effects

    /// <summary>Map 1 from the menu; the die set to roll firstRoll (0: the physical die); a choice per colour, Play when fewer than four.</summary>
    static void StartGame(int firstRoll, params string[] choices)
    {
        Play.NewInstall();
        Play.Do("type InputField Ann", "click btnSinglePlayer", "wait 0.1", "click btnPlay", "wait 3");
        if (firstRoll > 0) Die(firstRoll);
        for (int c = 0; c < choices.Length; c++) Play.Do("tap " + Host.Colors[c] + "/PlayerChoice", "click btn" + choices[c]);
        if (choices.Length < 4) Play.Do("click pnlPlayShow/btnPlay");
    }

    static void Die(int value)
    {
        Gc.dice.diceReturnState = Dice.DiceReturnState.valuePredefined;
        Gc.dice.predinedNumber = value;
    }

    /// <summary>Taps the die for the next roll and lets it settle.</summary>
    static void Roll(int value)
    {
        Die(value);
        Play.Do("tap Dice", "wait 0.1");
    }

    /// <summary>Runs frames until done holds (at most max seconds).</summary>
    static void Until(Func<bool> done, float max = 30)
    {
        for (float t = 0; t < max && !done(); t += 0.1f) Play.Do("wait 0.1");
        Assert.True(done());
    }

    static bool RedToRoll() => Gc.currentPlayerID == 0 && Current.myState == MyState.clickToSpinDice;

    /// <summary>Red moves soldier s by value to the field named target, tapping the soldier and then its spot.</summary>
    static void Move(Soldier s, int value, string target)
    {
        Roll(value);
        Play.Do(Tap(s), "tap " + target);
        Until(() => s.unitField.name == target && s.posOnField != PosOnField.inHome && (RedToRoll() || Gc.currentPlayerID != 0));
    }

    [Fact]
    public void ChoosingColoursShowsPlayAndFourPlayersStartAtOnce()
    {
        Play.NewInstall();
        Play.Do("type InputField Ann", "click btnSinglePlayer", "wait 0.1", "click btnPlay", "wait 3", "tap Red/PlayerChoice", "wait 0.1");
        Assert.True(Hud("pnlChoice").activeSelf);
        Play.Do("drag pnlChoiceChild/pnlDecks/ScrollContainerDecks -320", "wait 1", "click btnHuman");
        Assert.Equal(2, Gc.allPlayers[0].DeckId); // the second available deck
        Assert.False(Hud("pnlPlayShow").activeSelf);

        Play.Do("tap Green/PlayerChoice", "click btnAI");
        Assert.True(Hud("pnlPlayShow").activeSelf);
        Play.Do("tap Yellow/PlayerChoice", "click btnAI");
        Assert.True(Hud("pnlPlayShow").activeSelf);
        Assert.False(Gc.game.IsGameRunning);

        Play.Do("tap Blue/PlayerChoice", "click btnAI", "wait 0.1");
        Assert.True(Gc.game.IsGameRunning);
        Assert.False(Hud("pnlPlayShow").activeSelf);
        Assert.All(Gc.troopSlots, t => Assert.False(t.choice.gameObject.activeSelf));
        Assert.Equal(new[] { Turn.red, Turn.green, Turn.yellow, Turn.blue }, Gc.allPlayers.Select(p => p.turnColor));
        Assert.Equal(new[] { false, true, true, true }, Gc.allPlayers.Select(p => p.IsAI));
        Assert.Equal(new[] { "BRB_Mounted_mage", "BRB_spearman_A", "BRB_spearman_B", "BRB_wizard" },
            Gc.allPlayers[0].soldiers.Select(s => s.name.Replace("(Clone)", "")));
        Assert.All(Gc.allPlayers.SelectMany(p => p.soldiers), s => Assert.Equal(PosOnField.inHome, s.posOnField));
        Assert.Equal(MyState.clickToSpinDice, Current.myState);
        Play.NoExceptions();
    }

    [Fact]
    public void HumanTurnRollsPicksASoldierAndWalksItToTheTappedSpot()
    {
        StartGame(2, "Human", "AI");
        // A second tap on the spinning die is ignored: one try of three used.
        Play.Do("tap Dice", "tap Dice", "wait 0.1");
        Assert.Equal(1, Current.FirstTimeCounter);
        Assert.Equal(MyState.clickToSpinDice, Current.myState);
        Play.Do("tap Dice", "wait 0.1", "tap Dice", "wait 0.1");
        Assert.Equal(1, Gc.currentPlayerID); // three misses: the AI's turn
        Until(RedToRoll);

        Roll(6);
        Image face = Hud("btnSettings/DiceNumber").GetComponent<Image>();
        Assert.True(face.enabled);
        Assert.Equal("6", face.sprite.name);
        Assert.Equal("Choose Character", Hud("imgHint/Hint").GetComponent<Text>().text);
        Play.Do(Tap(Green(0))); // another colour's soldier is ignored
        Assert.Equal(MyState.chooseCharacter, Current.myState);
        Play.Do(Tap(Red(0))); // all at home: it enters at once
        Assert.Equal(MyState.inCharacterMove, Current.myState);
        Until(RedToRoll); // entering gives another roll
        Assert.Equal("Field0", Red(0).unitField.name);
        Assert.False(Audio[1].isPlaying); // the walk sound stopped on arrival

        Play.Do("wait 0.2"); // the second move starts within 2 s of the first
        Roll(4);
        Play.Do(Tap(Red(0)));
        Assert.Equal(MyState.chooseDestination, Current.myState);
        Assert.Equal("Choose Destination", Hud("imgHint/Hint").GetComponent<Text>().text);
        Assert.Equal(new[] { "Field1", "Field2", "Field3", "Field4" }, UnityEngine.Object.FindObjectsOfType<Spot>().Where(s => s.gameObject.layer == 0)
            .Select(s => UnityEngine.Object.FindObjectsOfType<Field>().First(f => f.transform.position == s.transform.position).name).OrderBy(n => n));
        Play.Do("tap Field4");
        Until(() => Gc.currentPlayerID == 1); // a four ends the turn
        Assert.Equal("Field4", Red(0).unitField.name);
        Assert.Same(Red(0), Gc.GetField(4).Owner);
        Play.Do("wait 3"); // no stuck check of the first move sends it off its field afterwards
        Assert.True(Vector3.Distance(Red(0).transform.position, Red(0).unitField.transform.position) < 0.1f);

        // With a soldier out, a six brings another out by tapping it and then its spot.
        Until(RedToRoll);
        Roll(6);
        Play.Do(Tap(Red(1)));
        Assert.Equal(MyState.chooseDestination, Current.myState);
        Play.Do("tap Field0");
        Until(RedToRoll);
        Assert.Equal("Field0", Red(1).unitField.name);
        Assert.Equal(PosOnField.inField, Red(1).posOnField);
        Play.NoExceptions();
    }

    [Fact]
    public void LandingOnAnOpponentSendsItHomeAndItEntersAgain()
    {
        StartGame(6, "Human", "AI");
        Roll(6);
        Play.Do(Tap(Red(0)));
        Until(RedToRoll);
        Move(Red(0), 6, "Field6");
        Move(Red(0), 5, "Field11");
        Die(6); // green enters on its start field, then rolls a one onto red
        Until(() => Green(0).unitField.name == "Field10" || Green(1).unitField.name == "Field10");
        Die(1);
        Until(RedToRoll);
        Soldier green = Gc.allPlayers[1].soldiers.Single(s => s.posOnField == PosOnField.inField);
        Assert.Equal("Field11", green.unitField.name);
        Assert.Same(green, Gc.GetField(11).Owner);
        Assert.Equal(PosOnField.inHome, Red(0).posOnField);
        Assert.Equal("RedHome0", Red(0).unitField.name);
        Assert.Equal(Red(0).unitField.transform.position, Red(0).transform.position);

        Roll(6);
        Play.Do(Tap(Red(0)));
        Until(RedToRoll);
        Assert.Equal("Field0", Red(0).unitField.name);
        Assert.Equal(PosOnField.inField, Red(0).posOnField);

        // An enemy already within reach is attacked at once: the attacker stands while it strikes.
        Red(0).transform.position = green.transform.position + new Vector3(0.5f, 0, 0);
        Vector3 striking = Red(0).transform.position;
        Red(0).SetAllFieldsInPath(new System.Collections.Generic.List<Field> { green.unitField });
        Red(0).MoveUnit(green.unitField);
        Play.Do("wait 1");
        Assert.Equal(striking, Red(0).transform.position);
        Assert.Equal("sword hit", Audio[1].clip.name);
        Play.NoExceptions();
    }


    /// <summary>Stands soldier s on the named field, as if it had walked there.</summary>
    static void Place(Soldier s, string field)
    {
        Field f = UnityEngine.Object.FindObjectsOfType<Field>().Single(x => x.name == field);
        s.unitField.Owner = null;
        s.unitField = f;
        f.Owner = s;
        s.posOnField = f.fieldPlace;
        s.transform.position = f.transform.position;
        s.transform.rotation = f.transform.rotation;
    }

    [Fact]
    public void FourAiPlayersPlayByThemselvesToTheLoseScreenAndItsCoinsAreSaved()
    {
        StartGame(0, "AI", "AI", "AI", "AI");
        Until(() => Hud("pnlLooseScreen").activeSelf, 2000);
        Player winner = Gc.allPlayers.Single(p => p.soldiers.All(s => s.unitField.fieldPlace == PosOnField.inDestination));
        Assert.Same(winner, Current);
        Assert.False(Hud("pnlVinningScreen").activeSelf);
        Assert.Equal(50, Constants.COINS);
        Assert.Equal(50, PlayerPrefs.GetInt("coins"));
        Assert.Equal("50", Hud("imgCoins/txtCoins").GetComponent<Text>().text);
        Assert.Equal("Battle_Lost__6s", Audio[0].clip.name);
        Play.NoExceptions();
    }

    [Fact]
    public void AHumanBringingItsLastSoldierHomeWinsWithExtraCoins()
    {
        StartGame(0, "Human", "AI");
        Constants.EXTRA_COINS = true;
        for (int k = 0; k < 3; k++) Place(Red(k), "RedDest" + (k + 1));
        Place(Red(3), "Field38");
        Current.EnteredGame = true;
        Roll(2);
        Play.Do(Tap(Red(3)), "tap RedDest0");
        Until(() => Hud("pnlVinningScreen").activeSelf);
        Assert.Equal("RedDest0", Red(3).unitField.name);
        Assert.False(Hud("pnlLooseScreen").activeSelf);
        Assert.Equal(300, Constants.COINS);
        Assert.Equal(300, PlayerPrefs.GetInt("coins"));
        Assert.Equal("Final_Glorious_Triumph__10s", Audio[0].clip.name);

        Play.Do("click pnlVinningScreen/btnBackToMain", "wait 5");
        Assert.Equal(0, Constants.LOADED_LEVEL);
        Assert.Contains("panel pnlMain", Play.Do("show")[0]);
        Play.NoExceptions();
    }

    [Fact]
    public void HudShowsTheTurnTheGeneralAndHintsAndItsSettingsLeadBackToTheMenu()
    {
        StartGame(0, "Human", "AI");
        Assert.Equal(new Color(1, 0, 0, 0.6f), Hud("TurnColor/TurnColor").GetComponent<Image>().color);
        Transform general = Hud("General").transform;
        Assert.Equal("Barbarians! Crush them all", general.Find("Label").GetComponent<Text>().text);
        Assert.Equal("general_barbarian", general.GetComponent<RawImage>().texture.name);
        Assert.Equal("Click To Spin Dice", Hud("imgHint/Hint").GetComponent<Text>().text);
        Play.Do("wait 1");
        Assert.Equal(new Vector3(-750, 250, 0), general.localPosition); // slid in
        Play.Do("wait 4");
        Assert.Equal(new Vector3(-1200, 250, 0), general.localPosition); // and out again

        Die(3);
        Play.Do("tap Dice");
        Assert.Equal("Dice Spining", Hud("imgHint/Hint").GetComponent<Text>().text);
        Play.Do("wait 0.1");
        Assert.Equal("Click To Spin Dice", Hud("imgHint/Hint").GetComponent<Text>().text); // a miss: roll again

        Play.Do("click pnlHud/btnSettings");
        Assert.Contains("panel pnlSettings", Play.Do("show")[0]);
        Play.NoExceptions();
    }

    [Fact]
    public void AnAiThatMissedThreeTimesHasThreeTriesAgainAfterAnotherPlayersMove()
    {
        StartGame(2, "AI", "AI");
        Until(() => Gc.currentPlayerID == 1); // red missed three times
        Die(6); // green enters and then moves: its turn ends with a move, not with misses
        Until(() => Green(0).posOnField == PosOnField.inField || Green(1).posOnField == PosOnField.inField);
        Die(2);
        Until(() => Gc.currentPlayerID == 0);
        var counts = new System.Collections.Generic.List<int>();
        for (int t = 0; t < 200 && Gc.currentPlayerID == 0; t++)
        {
            counts.Add(Gc.allPlayers[0].FirstTimeCounter);
            Play.Do("wait 0.1");
        }
        Assert.Equal(new[] { 0, 1, 2 }, counts.Distinct());
        Play.NoExceptions();
    }
}
