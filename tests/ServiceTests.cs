/*
 * Calls services directly and uses Play.Do "wait" to advance time, then checks their effects. The
 * services are AudioManager, BGTween and BGTweenQueue, the Helpers utilities, Shop, the
 * post-processing MaterialFactory, ExampleWheelController, objects kept across scenes and soldier
 * repathing. Most tests start from Play.NewInstall; the MaterialFactory test builds its factory
 * alone. Log checks note Host.Output.Count before a call and search only the lines printed after
 * it. Tween builds each BGTween the way scene data would: inactive, fields set, then switched on.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Flags = System.Reflection.BindingFlags;
using static BGTween;

public class ServiceTests
{
    /// <summary>
    /// As the tests use them, index 0 is the music source and index 1 is the effects source.
    /// </summary>
    static AudioSource[] Sources() => AudioManager.instance.GetComponents<AudioSource>();

    [Fact]
    public void AudioManagerPlaysMusicPerMapEffectsAndCinematicAndKeepsVolumes()
    {
        Play.NewInstall();
        // On a new install the menu plays the harp track in a loop.
        Assert.True(Sources()[0].clip.name == "Bards_Solo__1_Min_Harp" && Sources()[0].isPlaying && Sources()[0].loop);
        // The saved music volume starts at 0.5.
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("BackgroundMusic"));

        Play.Do("type InputField Ann", "click btnSinglePlayer", "wait 0.1", "click btnPlay", "wait 5");
        AudioManager audio = AudioManager.instance;
        AudioSource music = Sources()[0], fx = Sources()[1];
        // The game scene's music is the audioPath of map 0, the map selected by default.
        string map1 = Helpers.CharactersData.allMaps[0].audioPath;
        Assert.Equal(map1, music.clip.name);

        // Effects play on the second source, so the effects clip name shows what last played.
        audio.PlayEffect("sword hit");
        Assert.True(fx.clip.name == "sword hit" && fx.isPlaying);
        audio.StopEffect("sword hit");
        Assert.False(fx.isPlaying);
        // PlayClick reuses the effects source with the "Click" clip.
        audio.PlayClick();
        Assert.Equal("Click", fx.clip.name);

        // The cinematic replaces the music and does not loop. Stopping it brings back the map's
        // looping track.
        audio.StartCinematik();
        Assert.True(music.clip.name == "HELLO IT Cinematic 2" && !music.loop);
        audio.StopCinematik();
        Assert.True(music.clip.name == map1 && music.isPlaying && music.loop);
        audio.StopBackgroundMusic();
        Assert.False(music.isPlaying);

        (audio.Music, audio.SoundFX) = (0.2f, 0.3f);
        // Volumes set through the properties are saved: after a restart, Music reads 0.2 and the
        // effects source plays at 0.3.
        Play.Restart();
        Assert.Equal(0.2f, AudioManager.instance.Music);
        Assert.Equal(0.3f, Sources()[1].volume);
        Play.NoExceptions();
    }

    [Fact]
    public void TelephoneEffectBlocksOthersForItsLengthAndUnknownFolderIsReported()
    {
        Play.NewInstall();
        AudioManager audio = AudioManager.instance;
        AudioSource fx = Sources()[1];
        // a name with no clip blocks nothing
        audio.PlayTelephoneEffect("NoSuchClip");
        audio.PlayEffect("Footsteps", true);
        Assert.Equal("Footsteps", fx.clip.name);
        // Once the telephone effect starts, a looping Footsteps request does not replace its clip.
        audio.PlayTelephoneEffect("Click");
        audio.PlayEffect("Footsteps", true);
        Assert.Equal("Click", fx.clip.name);
        // At 0.9 seconds the block still holds.
        Play.Do("wait 0.9");
        audio.PlayEffect("Footsteps", true);
        Assert.Equal("Click", fx.clip.name);
        // At 1.1 seconds it is lifted, so the block ends between 0.9 and 1.1 seconds.
        Play.Do("wait 0.2");
        audio.PlayEffect("Footsteps", true);
        // The second argument true makes the effect loop.
        Assert.True(fx.clip.name == "Footsteps" && fx.loop);

        // while an effect plays a folder effect is skipped; once stopped, an unknown folder is reported
        int from = Host.Output.Count;
        // Footsteps is still playing, so this folder request is skipped without an error.
        audio.PlayEffectFromFolder("NoSuchFolder");
        audio.StopEffect();
        // With the effects stopped, both the effect folder and the background folder report the
        // missing folder, which gives the count of 2.
        audio.PlayEffectFromFolder("NoSuchFolder");
        audio.PlayBackgroundFromFolder("NoSuchFolder");
        Assert.Equal(2, Host.Output.Skip(from).Count(l => l.Contains("Error folder doesn't exist!!!")));
        // Neither folder call changed the effects clip.
        Assert.Equal("Footsteps", fx.clip.name);
        Play.NoExceptions();
    }

    // built as scene data: inactive, fields set, then switched on
    static BGTween Tween(Tweens kind, System.Action<BGTween> set, params System.Type[] with)
    {
        // A RectTransform is needed for the AnchoredPosition tween kind.
        var go = new GameObject("Tween" + kind, typeof(RectTransform));
        // Unity delays Awake and OnEnable of components added to an inactive object until it is
        // switched on, so the fields below are set before they run.
        go.SetActive(false);
        // Extra components such as Image or Text are added before BGTween, so they exist when it
        // wakes.
        foreach (System.Type t in with) go.AddComponent(t);
        BGTween tw = go.AddComponent<BGTween>();
        tw.tweens = kind;
        // Every tween lasts 0.5 seconds unless set changes it.
        tw.timeDuration = 0.5f;
        set(tw);
        go.SetActive(true);
        return tw;
    }

    [Fact]
    public void EveryTweenKindReachesItsEndValueAndRaisesFinish()
    {
        Play.NewInstall();
        Sprite a = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero), b = Object.Instantiate(a);
        var v = new Vector3(3, 4, 5);
        // The asserts below read the tweens by index, so the order of this list matters.
        var tweens = new List<BGTween>
        {
            Tween(Tweens.Classic, t => t.vector3ValueEnd = v),
            Tween(Tweens.Classic, t => { t.transformEdit = TransformEdit.Rotation; t.vector3ValueEnd = new Vector3(0, 90, 0); }),
            Tween(Tweens.Classic, t => { t.transformEdit = TransformEdit.Scale; t.vector3ValueStart = Vector3.one; t.vector3ValueEnd = v; }),
            Tween(Tweens.Classic, t => { t.transformEdit = TransformEdit.AnchoredPosition; t.vector3ValueEnd = new Vector3(100, 50, 0); }),
            Tween(Tweens.Classic, t => { t.type = Type.Color; t.colorValueEnd = Color.red; }, typeof(Image)),
            Tween(Tweens.PingPong, t => { t.type = Type.Vector2; t.vector2ValueEnd = new Vector2(2, 1); t.numberOfPingPongs = 2; }),
            Tween(Tweens.SlideInAndOut, t => { t.vector3ValueEnd = v; t.tick1Duration = t.tick2Duration = t.tick3Duration = 0.1f; }),
            Tween(Tweens.SpriteSwap, t => { t.mySprite = a; t.swapSprite = b; }, typeof(Image)),
            Tween(Tweens.Character, t => { t.textToLerp = "Ludo"; t.timeDuration = 0.05f; }, typeof(Text)),
            Tween(Tweens.Count, t => { t.countFrom = 3; t.countTo = 0; t.timeDuration = 0.05f; }, typeof(Text)),
            Tween(Tweens.Classic, t => { t.vector3ValueEnd = v; t.turnOffOnFinished = true; }),
        };
        int finished = 0;
        // The handler is added before Play, so no finish is missed.
        foreach (BGTween t in tweens) { t.onTweenFinished += () => finished++; t.Play(); }
        Play.Do("wait 0.3");
        // Midway, at 0.3 seconds, the sprite swap shows the second sprite.
        Assert.Equal(b, tweens[7].GetComponent<Image>().sprite);
        Play.Do("wait 0.3");
        // By 0.6 seconds every tween has ended (none runs longer than 0.5 seconds), and each
        // raised finish once: 11 in all.
        Assert.Equal(11, finished);
        // turnOffOnFinished switches off the last tween's object.
        Assert.True(tweens.All(t => !t.isRunning) && !tweens[10].gameObject.activeSelf);
        // The Vector2 ping-pong ends at (2, 1, 0), and the slide tween ends at the local position
        // v.
        Assert.Equal((v, v, v, new Vector3(2, 1, 0)), (tweens[0].transform.position, tweens[2].transform.localScale, tweens[6].transform.localPosition, tweens[5].transform.position));
        Assert.Equal(90f, tweens[1].transform.eulerAngles.y, 3);
        Assert.Equal(new Vector2(100, 50), ((RectTransform)tweens[3].transform).anchoredPosition);
        // The sprite swap ends back on the first sprite.
        Assert.Equal((Color.red, a), (tweens[4].GetComponent<Image>().color, tweens[7].GetComponent<Image>().sprite));
        // The Count tween from 3 to 0 leaves "0" as its text.
        Assert.Equal(("Ludo", "0"), (tweens[8].GetComponent<Text>().text, tweens[9].GetComponent<Text>().text));
        Play.NoExceptions();
    }

    [Fact]
    public void PingPongGoesThereAndBackLoopRunsUntilStoppedAndQueuePlaysItemsInTurn()
    {
        Play.NewInstall();
        BGTween pong = Tween(Tweens.PingPong, t => { t.vector3ValueEnd = new Vector3(2, 0, 0); t.numberOfPingPongs = 2; });
        BGTween loop = Tween(Tweens.Classic, t => { t.vector3ValueEnd = new Vector3(0, 0, 4); t.loop = true; });
        int loopFinished = 0;
        loop.onTweenFinished += () => loopFinished++;
        pong.Play(); loop.Play();
        Play.Do("wait 0.13");
        // The asserts place the first peak at x=2 near 0.13 seconds and the return near 0 at 0.25
        // seconds.
        Assert.InRange(pong.transform.position.x, 1.7f, 2f);
        Play.Do("wait 0.12");
        Assert.InRange(pong.transform.position.x, 0f, 0.3f);
        Play.Do("wait 0.6");
        // At 0.85 seconds the looping tween is mid-way again and has not raised finish.
        Assert.True(loop.transform.position.z > 1f && loop.transform.position.z < 3f && loopFinished == 0);
        // Stop freezes the position in place and raises finish once.
        loop.Stop();
        Vector3 stopped = loop.transform.position;
        Play.Do("wait 0.2");
        Assert.True(stopped == loop.transform.position && loopFinished == 1);

        // a queue: each item after the delay, in turn, with its own start and finish events
        BGTween first = Tween(Tweens.Classic, t => t.vector3ValueEnd = Vector3.one);
        BGTween second = Tween(Tweens.Classic, t => t.vector3ValueEnd = Vector3.one);
        BGTweenQueue queue = new GameObject("Queue").AddComponent<BGTweenQueue>(); // plays on its Start, next frame
        (queue.loopQueue, queue.delay, queue.tweens) = (false, 0.2f, new[] { first, second });
        int started = 0, done = 0;
        queue.onQueueNextItemStarted += () => started++;
        queue.onQueueFinished += () => done++;
        Play.Do("wait 0.8");
        // At 0.8 seconds the first item is done. Both start events are counted, but the second
        // item is still at the origin.
        Assert.Equal((Vector3.one, Vector3.zero, 2, 0), (first.transform.position, second.transform.position, started, done));
        Play.Do("wait 0.7");
        // By 1.5 seconds the second item is done and the queue has finished once.
        Assert.Equal((Vector3.one, 2, 1), (second.transform.position, started, done));
        // looping, each item still reports its start, and the queue never finishes
        queue.loopQueue = true;
        queue.PlayQueue();
        Play.Do("wait 1");
        // One looping second adds two more start events, while the finished count stays at 1.
        Assert.Equal((4, 1), (started, done));
        Play.NoExceptions();
    }

    [Fact]
    public void HelpersRoundTripPoolParseFormatAndFindMethods()
    {
        Play.NewInstall();
        List<Map> maps = Helpers.CharactersData.allMaps, back = null;
        // The list is written to the prefs and read back after a restart, which checks that the
        // saved data lasts.
        Helpers.SerializeBinaryDataToPrefs<List<Map>>(maps, "savedMaps");
        Play.Restart();
        Helpers.DeserializeBinaryDataFromPrefs(ref back, "savedMaps");
        Assert.Equal(maps.Select(m => m.Name), back.Select(m => m.Name));
        Map copy = Helpers.DeserializeBinaryDataFromString<Map>(Helpers.SerializeBinaryDataToString<Map>(maps[2]));
        Assert.Equal((maps[2].audioPath, maps[2].Price), (copy.audioPath, copy.Price));
        // The clone is a separate instance with an equal name.
        Map clone = Helpers.CloneObject(maps[1]);
        Assert.True(clone != maps[1] && clone.Name == maps[1].Name);

        var prefab = new GameObject("Pooled");
        var parent = new GameObject("Pool").transform;
        List<GameObject> pool = null;
        // Pool creates two inactive children under the parent.
        Helpers.Pool(prefab, parent, ref pool, 2);
        Assert.True(parent.childCount == 2 && !pool[0].activeSelf);
        GameObject one = Helpers.GetFromPool(prefab, parent, ref pool), three = null;
        for (int i = 0; i < 2; i++) three = Helpers.GetFromPool(prefab, parent, ref pool);
        // Three gets from a pool of two add a third object, which is active and parented.
        Assert.True(pool.Distinct().Count() == 3 && three.activeSelf && three.transform.parent == parent);
        Helpers.ClearPool(pool);
        // After ClearPool, the first object taken earlier is handed out again.
        Assert.Same(one, Helpers.GetFromPool(prefab, parent, ref pool));

        // The string is read as month/day/year with a 12-hour clock: 1:05:09 PM becomes 13:05:09.
        Assert.Equal(new System.DateTime(2024, 3, 7, 13, 5, 9), Helpers.GetTimeFromString("3/7/2024 1:05:09 PM"));
        // Alpha comes first in the hex: 80 is 128, 33 is 51, 66 is 102 and 99 is 153, which gives
        // RGBA(51, 102, 153, 128).
        Assert.Equal("RGBA(51, 102, 153, 128)", Helpers.GetColorFromHex("80336699").ToString());
        // 125 seconds is 2 minutes and 5 seconds.
        Assert.Equal("2:05", Helpers.NiceTimeFormatFromSecounds(125f));
        // Five draws lie in [0, 1) and are not all equal.
        float[] draws = Enumerable.Range(0, 5).Select(_ => Helpers.RandomNumber(0f, 1f)).ToArray();
        Assert.True(draws.All(d => d >= 0f && d < 1f) && draws.Distinct().Count() > 1);
        var found = AudioManager.instance.gameObject.GetMethods(typeof(void), new[] { typeof(string) }, Flags.Instance | Flags.Public | Flags.DeclaredOnly);
        Assert.True(found.Count == 5 && found.Any(m => m.Name == "PlayTelephoneEffect") && found.All(m => m.Name != "PlayEffect"));

        PlayerPrefs.SetString("lastPlayedDateTime", System.DateTime.Now.AddDays(-1).ToString());
        // With yesterday saved as the last play, the first check gives 100 and a second check on
        // the same day gives 0.
        Assert.Equal(100, Helpers.CheckDateTime());
        Assert.Equal(0, Helpers.CheckDateTime());
        Play.NoExceptions();
    }

    [Fact]
    public void HelpersEdgeCasesWrongHexAndNoSavedData()
    {
        Play.NewInstall();
        int from = Host.Output.Count;
        // "#336699" has the wrong length, so the result is black and the length error is logged.
        Assert.Equal((Color32)Color.black, Helpers.GetColorFromHex("#336699"));
        Assert.Contains(Host.Output.Skip(from), l => l.Contains("Invalid hex color length"));

        Map kept = new Map();
        // With no saved key, the ref variable keeps its object.
        Helpers.DeserializeBinaryDataFromPrefs(ref kept, "neverSaved");
        Assert.NotNull(kept);
        Play.NoExceptions();
    }

    [Fact]
    public void ShopListsItsSkusAndRestoresWhatWasBought()
    {
        Play.NewInstall();
        Shop shop = Object.FindObjectOfType<Shop>();
        var bought = new List<string>();
        shop.onItemBought += bought.Add;
        // The shop lists one SKU, and it is non-consumable.
        Assert.Equal(new[] { "unlock_game" }, shop.GetAllSKUs());
        Assert.True(shop.IsItemNonConsumableForName("unlock_game"));
        Assert.False(shop.IsInAppItemConsumable("unlock_game"));

        // a new install restores what the store says was bought
        Prime31.IAP.MarkBoughtForTest("unlock_game");
        // Restoring raises onItemBought for each bought item and unlocks the game and its maps.
        shop.RestoreTransactions();
        Assert.Equal(new[] { "unlock_game" }, bought);
        Assert.True(!Constants.GAME_LOCKED && Helpers.CharactersData.allMaps.All(m => m.Unlocked));
        Play.NoExceptions();
    }

    [Fact]
    public void MaterialFactoryCachesOneMaterialPerShaderRefusesUnknownAndDisposes()
    {
        var factory = new UnityEngine.PostProcessing.MaterialFactory();
        Material blur = factory.Get("Hidden/Post FX/Blur");
        // The second request for a shader returns the cached material.
        Assert.Same(blur, factory.Get("Hidden/Post FX/Blur"));
        // The material is named "PostFX - " followed by the last part of the shader path.
        Assert.Equal(("PostFX - Blur", "Hidden/Post FX/Blur"), (blur.name, blur.shader.name));
        // An unknown shader throws an ArgumentException whose message names that shader.
        Assert.Contains("No/Such/Shader", Assert.Throws<System.ArgumentException>(() => factory.Get("No/Such/Shader")).Message);
        factory.Dispose();
        // Dispose destroys the cached material, and a destroyed Unity object compares equal to
        // null.
        Assert.True(blur == null);
        // After Dispose, Get builds a new material.
        Assert.True(factory.Get("Hidden/Post FX/Blur") != null);
    }

    [Fact]
    public void ArrowKeysSpinTheWheelAndItsMotionGoesToTheMaterial()
    {
        Play.NewInstall();
        var wheel = new GameObject("Wheel", typeof(Rigidbody));
        var controller = wheel.AddComponent<ExampleWheelController>();
        controller.acceleration = 100f;
        Renderer renderer = controller.motionVectorRenderer = new GameObject("Motion").AddComponent<MeshRenderer>();
        Quaternion start = wheel.transform.rotation;

        Play.Do("key UpArrow 0.1");
        // Holding up for 0.1 seconds with acceleration 100 gives a motion amount of about 0.1 and
        // turns the wheel.
        Assert.Equal(0.1f, renderer.material.GetFloat("_MotionAmount"), 2);
        Assert.NotEqual(start, wheel.transform.rotation);
        Play.Do("key UpArrow 0.5");
        // The asserts show the motion amount held at 0.25 and, after the down arrow, at -0.25.
        Assert.Equal(0.25f, renderer.material.GetFloat("_MotionAmount"));
        Play.Do("key DownArrow 2");
        Assert.Equal(-0.25f, renderer.material.GetFloat("_MotionAmount"));
        Play.NoExceptions();
    }

    [Fact]
    public void KeptObjectsSurviveSceneLoadsPrivacyPolicyOpensAndRepathMovesTheSelectedSoldier()
    {
        Play.NewInstall();
        var keeper = new GameObject("Keeper", typeof(DDOL));
        GameObject inApp = Object.FindObjectOfType<InAPP>().gameObject;
        Play.Do("type InputField Ann", "click btnSinglePlayer", "wait 0.1", "click btnPlay", "wait 5",
            "tap Red/PlayerChoice", "click btnHuman", "tap Green/PlayerChoice", "click btnAI", "click pnlPlayShow/btnPlay", "wait 0.1");
        // After level 1 loads, both the DDOL object and the InAPP object still exist.
        Assert.True(Application.loadedLevel == 1 && keeper != null && inApp != null);
        // The Shop lives on the InAPP object.
        Assert.Same(inApp, Object.FindObjectOfType<Shop>().gameObject);

        int from = Host.Output.Count;
        GameController.instance.PrivacyPolicy();
        // PrivacyPolicy logs the URL it opens.
        Assert.Contains("Log: OpenURL http://unity3d.com/", Host.Output.Skip(from));

        // the soldier entering the board is held up; a repath sends it on along its path
        Dice dice = GameController.instance.dice;
        (dice.diceReturnState, dice.predinedNumber) = (Dice.DiceReturnState.valuePredefined, 6);
        Play.Do("tap Dice", "wait 0.1", "tap Red/BRB_archer", "wait 0.1");
        Soldier soldier = GameController.instance.selectedSoldier;
        // Stopping the agent holds the soldier short of its field, which the two asserts below
        // confirm.
        soldier.GetComponent<UnityEngine.AI.NavMeshAgent>().Stop();
        Vector3 held = soldier.transform.position;
        Play.Do("wait 0.5");
        Assert.Equal(held, soldier.transform.position);
        Assert.True(Vector3.Distance(held, soldier.unitField.transform.position) > 0.5f);
        GameController.instance.RepathSelected();
        Play.Do("wait 0.2");
        Assert.NotEqual(held, soldier.transform.position);
        Play.Do("wait 1.5");
        // After the repath the soldier reaches Field0 and stands inField.
        Assert.True(soldier.unitField.name == "Field0" && soldier.posOnField == PosOnField.inField);
        Play.NoExceptions();
    }
}
