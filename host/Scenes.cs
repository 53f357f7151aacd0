// host/ plays the engine player's part: the scene data an editor would have saved (objects, components,
// tags, field values, button wiring, prefabs and assets) and the frame loop driven by typed commands.
// This file holds the scene and prefab builders; Host.cs the commands; Program.cs the start.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static partial class Host
{
    /// <summary>Names of the four colours, in Turn order.</summary>
    public static readonly string[] Colors = { "Red", "Green", "Yellow", "Blue" };
    /// <summary>Fields on the board's loop; each colour starts 10 fields after the one before.</summary>
    public const int LoopFields = 40;

    static GameObject spotPrefab;
    static bool setUp;

    /// <summary>Registers scenes 0 (menu) and 1-4 (maps 1-4) and the assets and prefabs the code loads.</summary>
    public static void Setup()
    {
        setUp = true;
        HookOutput();
        EngineLoop.RegisterScene(0, "Menu", () => BuildScene(0));
        for (int map = 1; map <= 4; map++) { int m = map; EngineLoop.RegisterScene(m, "Map" + m, () => BuildScene(m)); }

        Characters chars = RegisterCatalogue();
        spotPrefab = BuildSpot();
        Resources.Register("Spot", spotPrefab);
        Resources.Register("View/LudoStandardView", BuildView());
        Resources.Register("UGUIPrefabs/SwipePrefabUGUIMaps", BuildSwipeItem("SwipePrefabUGUIMaps"));
        Resources.Register("UGUIPrefabs/SwipePrefabUGUI", BuildSwipeItem("SwipePrefabUGUI"));
        foreach (OldCharacterData c in chars.allCharacters) Resources.Register(c.PrefabPath, BuildSoldier(c.PrefabPath));
    }

    /// <summary>The catalogue asset as the editor saved it (filled by its own InitializeData), fresh as at a start.</summary>
    static Characters RegisterCatalogue()
    {
        Characters chars = ScriptableObject.CreateInstance<Characters>();
        chars.InitializeData();
        Resources.Register("charactersData", chars);
        Helpers.CharactersData = null;
        return chars;
    }

    // ---------------- helpers ----------------

    /// <summary>A GameObject under parent with the given components (added after parenting).</summary>
    static GameObject Obj(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>A UI object (RectTransform) at pos with size, anchored at the parent's centre.</summary>
    static GameObject Ui(string name, Transform parent, float x, float y, float w, float h, params Type[] components)
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        var rt = (RectTransform)go.transform;
        rt.anchoredPosition = new Vector2(x, y);
        rt.sizeDelta = new Vector2(w, h);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>A UI object stretched over its parent.</summary>
    static GameObject Stretch(string name, Transform parent, params Type[] components)
    {
        GameObject go = Ui(name, parent, 0, 0, 0, 0, components);
        var rt = (RectTransform)go.transform;
        rt.anchorMin = Vector2.zero;
        rt.anchorMax = Vector2.one;
        return go;
    }

    /// <summary>A prefab root: built inactive so no Awake runs; Resources.Register makes it an asset.</summary>
    static GameObject PrefabRoot(string name, bool ui)
    {
        GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        go.SetActive(false);
        return go;
    }

    static Text Label(Transform parent, string name, string text, float x = 0, float y = 0, float w = 300, float h = 60)
    {
        Text t = Ui(name, parent, x, y, w, h, typeof(Text)).GetComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>A button with a "Text" label; target/method (and an optional fixed argument) is its persistent listener.</summary>
    static Button Btn(Transform parent, string name, string label, float x, float y, Object target = null, string method = null, object arg = null)
    {
        GameObject go = Ui(name, parent, x, y, 300, 80, typeof(Image), typeof(Button));
        Label(go.transform, "Text", label);
        Button b = go.GetComponent<Button>();
        if (target != null)
        {
            if (arg == null) b.onClick.AddPersistentListener(target, method);
            else b.onClick.AddPersistentListener(target, method, arg);
        }
        return b;
    }

    /// <summary>A button routed by name to the game (OnClickEventBinder → game.CallMethod).</summary>
    static Button GameBtn(Transform parent, string name, string label, float x, float y, string method)
    {
        Button b = Btn(parent, name, label, x, y);
        b.gameObject.AddComponent<OnClickEventBinder>().methodName = method;
        return b;
    }

    static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();

    // ---------------- scenes ----------------

    /// <summary>Scene 0 is the menu; 1-4 the game scene of that map (one board for all).</summary>
    static void BuildScene(int index)
    {
        bool menu = index == 0;

        Obj("AudioManager", null, typeof(AudioManager));
        // Kept objects (DontDestroyOnLoad, no guard of their own) come with the first scene only.
        if (Object.FindObjectOfType<Shop>() == null) Obj("InApp", null, typeof(InAPP), typeof(Shop));
        BuildSplash();
        if (Object.FindObjectOfType<PhotonNetworkManager>() == null)
            Obj("Multiplayer", null, typeof(PhotonView), typeof(NetworkView), typeof(PhotonNetworkManager), typeof(PlayerDatabase)).tag = "Multiplayer";
        Obj("PlayerNetwork", null, typeof(PlayerNetwork));
        Obj("EventSystem", null, typeof(EventSystem));

        GameObject cam = Obj("Main Camera", null, typeof(Camera), typeof(AudioSource), typeof(SoundEffectListenToAudioManager));
        cam.tag = "MainCamera";
        GameObject canvas = Ui("Canvas", null, 0, 0, 1920, 1080, typeof(Canvas));
        canvas.tag = "Canvas";

        Dice dice = null;
        Troops[] troops = null;
        if (!menu)
        {
            // Looks straight down on the board from within the 50 units LudoStandard raycasts.
            cam.transform.position = new Vector3(0, 35, 0);
            cam.transform.rotation = Quaternion.Euler(90, 0, 0);
            Add<PostProcessingBehaviour>(cam);
            Add<AudioListener>(cam);

            GameObject fx = Obj("FX", null);
            fx.tag = "FX";
            Obj("Directional Light", fx.transform, typeof(Light)).transform.rotation = Quaternion.Euler(50, -30, 0);

            troops = BuildBoard();
            dice = BuildDice();

            // Full-screen panel that turns touches on the board into game.TouchScreen.
            GameObject touch = Stretch("TouchOnScreen", canvas.transform, typeof(Image), typeof(TouchOnScreen));
            touch.GetComponent<Image>().color = new Color(0, 0, 0, 0);
            // The joystick's corner, whose touches are left to the joystick.
            GameObject joystick = Ui("Joystick", canvas.transform, -860, -440, 200, 200);
            typeof(TouchOnScreen).GetField("joystickRect", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(touch.GetComponent<TouchOnScreen>(), joystick.transform);
        }

        // Last, with its fields set before its Awake runs.
        var gcGo = new GameObject("GameController");
        gcGo.tag = "manager";
        gcGo.SetActive(false);
        GameController gc = gcGo.AddComponent<GameController>();
        gc.fromMain = menu;
        gc.spot = spotPrefab;
        gc.dice = dice;
        gc.troopSlots = troops;
        gcGo.SetActive(true);
    }

    /// <summary>Loading screen: progress slider, tip, progress label; its AudioListener covers the switch.</summary>
    static void BuildSplash()
    {
        GameObject go = Ui("Splash", null, 0, 0, 1920, 1080, typeof(Canvas), typeof(AudioListener), typeof(Image));
        Ui("Slider", go.transform, 0, -400, 1200, 40, typeof(Slider));
        Label(go.transform, "Tip", "", 0, 0, 1600, 100);
        Text progress = Label(go.transform, "lblProgress", "Loading...", 0, -340);
        Add<Splash>(go).lblProgress = progress;
    }

    /// <summary>Position of loop field i: a square ring, red's start at one corner.</summary>
    static Vector3 LoopPosition(int i)
    {
        float t = (i % 10) * 1.5f, h = 7.5f;
        switch (i / 10)
        {
            case 0: return new Vector3(-h + t, 0, -h);
            case 1: return new Vector3(h, 0, -h + t);
            case 2: return new Vector3(h - t, 0, h);
            default: return new Vector3(-h, 0, h - t);
        }
    }

    static Field MakeField(Transform board, string name, int id, Vector3 pos, PosOnField place)
    {
        Field f = Obj(name, board, typeof(Field)).GetComponent<Field>();
        f.transform.position = pos;
        f.id = id;
        f.fieldPlace = place;
        f.allNext = new Field[0];
        return f;
    }

    /// <summary>
    /// The board: 40 loop fields (ids 0-39); per colour c its start field 10*c, the switcher before it
    /// leading on along the loop (allNext[0]) or into its four destination fields (ids 40+), four home
    /// fields (ids 56+), and a Troops object with its PlayerChoice marker.
    /// </summary>
    static Troops[] BuildBoard()
    {
        Transform board = Obj("Board", null).transform;
        var loop = new Field[LoopFields];
        for (int i = 0; i < LoopFields; i++) loop[i] = MakeField(board, "Field" + i, i, LoopPosition(i), PosOnField.inField);
        for (int i = 0; i < LoopFields; i++) loop[i].allNext = new[] { loop[(i + 1) % LoopFields] };

        Transform troopsRoot = Obj("Troops", null).transform;
        var troops = new Troops[4];
        for (int c = 0; c < 4; c++)
        {
            string color = Colors[c];
            Field start = loop[c * 10];
            Field switcher = loop[(c * 10 + LoopFields - 1) % LoopFields];
            var dest = new Field[4];
            var home = new Field[4];
            for (int k = 0; k < 4; k++)
                dest[k] = MakeField(board, color + "Dest" + k, 40 + c * 4 + k, Vector3.Lerp(switcher.transform.position, Vector3.zero, (k + 1) / 5f), PosOnField.inDestination);
            for (int k = 0; k < 3; k++) dest[k].allNext = new[] { dest[k + 1] };
            switcher.switcher = true;
            switcher.allNext = new[] { start, dest[0] };

            Vector3 corner = start.transform.position * 1.4f;
            for (int k = 0; k < 4; k++)
                home[k] = MakeField(board, color + "Home" + k, 56 + c * 4 + k, corner + new Vector3(k % 2 * 1.5f - 0.75f, 0, k / 2 * 1.5f - 0.75f), PosOnField.inHome);

            GameObject tGo = Obj(color, troopsRoot);
            tGo.transform.position = corner;
            Troops t = Add<Troops>(tGo);
            t.color = (Turn)c;
            t.startField = start;
            t.destinationFields = dest;
            t.homeFields = home;

            // Tapping this marker chooses the colour; its children show the choice.
            GameObject mark = Obj("PlayerChoice", tGo.transform, typeof(BoxCollider));
            mark.tag = "PlayerChoose";
            mark.transform.localPosition = new Vector3(0, 1, 0);
            mark.GetComponent<BoxCollider>().size = new Vector3(2, 2, 2);
            PlayerChoice pc = Add<PlayerChoice>(mark);
            pc.arrow = Obj("Arrow", mark.transform);
            pc.ai = Obj("AI", mark.transform);
            pc.human = Obj("Human", mark.transform);
            pc.ai.SetActive(false);
            pc.human.SetActive(false);
            troops[c] = t;
        }
        return troops;
    }

    /// <summary>The die above the board's centre: faces 1-6 as children (opposite faces add up to 7).</summary>
    static Dice BuildDice()
    {
        GameObject rest = Obj("DiceDefault", null);
        rest.transform.position = new Vector3(0, 2, 0);
        GameObject go = Obj("Dice", null, typeof(BoxCollider));
        go.tag = "Dice";
        go.transform.position = rest.transform.position;
        Vector3[] faces = { Vector3.up, Vector3.right, Vector3.forward, Vector3.back, Vector3.left, Vector3.down };
        for (int n = 1; n <= 6; n++) Obj(n.ToString(), go.transform).transform.localPosition = faces[n - 1] * 0.5f;
        Dice dice = Add<Dice>(go);
        dice.defaultTransform = rest.transform;
        return dice;
    }

    // ---------------- prefabs ----------------

    /// <summary>Path marker: tagged Field so a tap on it picks the destination; its box stands taller than a
    /// soldier, so a tap on a spot where an enemy stands (a capture) hits the spot first.</summary>
    static GameObject BuildSpot()
    {
        GameObject go = PrefabRoot("Spot", false);
        go.tag = "Field";
        BoxCollider box = Add<BoxCollider>(go);
        box.center = new Vector3(0, 1.25f, 0);
        box.size = new Vector3(1.2f, 2.5f, 1.2f);
        Add<Spot>(go);
        return go;
    }

    /// <summary>A soldier: agent, animator, kinematic body, collider and its SoldierTrigger sphere (Ignore Raycast).</summary>
    static GameObject BuildSoldier(string name)
    {
        GameObject go = PrefabRoot(name, false);
        go.tag = "Soldier";
        Rigidbody body = Add<Rigidbody>(go);
        body.isKinematic = true;
        body.useGravity = false;
        BoxCollider box = Add<BoxCollider>(go);
        box.center = new Vector3(0, 1, 0);
        box.size = new Vector3(0.8f, 2, 0.8f);
        Add<NavMeshAgent>(go);
        Add<Animator>(go);
        Soldier s = Add<Soldier>(go);
        s.audioWalk = "Footsteps"; // a clip name: PlayEffect finds it under Effects/Soldier, StopEffect matches it

        GameObject trigger = Obj("SoldierTrigger", go.transform, typeof(SphereCollider));
        trigger.tag = "SoldierTrigger";
        trigger.layer = 2;
        SphereCollider sphere = trigger.GetComponent<SphereCollider>();
        sphere.isTrigger = true;
        sphere.radius = 1f;
        return go;
    }

    /// <summary>A carousel item: name, picture, and a lock panel with its buy button and price.</summary>
    static GameObject BuildSwipeItem(string name)
    {
        GameObject go = PrefabRoot(name, true);
        ((RectTransform)go.transform).sizeDelta = new Vector2(300, 200);
        Add<Image>(go);
        Label(go.transform, "MapName", "", 0, 80);
        Stretch("MapTexture", go.transform, typeof(RawImage));
        GameObject locked = Stretch("pnlLocked", go.transform, typeof(Image));
        Btn(locked.transform, "bntLocked", "Buy", 0, -40).gameObject.AddComponent<OnClickEventBinder>();
        Label(locked.transform, "lblPrice", "", 0, 40);
        return go;
    }

    /// <summary>
    /// The view with its panels: pnlMain (name, single/multiplayer, settings), pnlMaps (coins,
    /// maps and decks carousels, play, store buttons), pnlSettings (quality, volumes, back to main),
    /// pnlHud (turn, die, hints, general, player choice, play, win/lose), and the pnlGNotification overlay.
    /// </summary>
    static GameObject BuildView()
    {
        GameObject root = PrefabRoot("LudoStandardView", true);
        var rootRect = (RectTransform)root.transform;
        rootRect.anchorMin = Vector2.zero;
        rootRect.anchorMax = Vector2.one;
        rootRect.sizeDelta = Vector2.zero;
        LudoStandardView view = Add<LudoStandardView>(root);
        Transform t = root.transform;

        // Main menu
        Transform main = Panel(t, "pnlMain", null);
        Label(main, "lblTitle", "Ludo", 0, 400);
        GameObject input = Ui("InputField", main, 0, 200, 600, 80, typeof(Image), typeof(InputField));
        Label(input.transform, "Placeholder", "Enter your name...");
        input.GetComponent<InputField>().textComponent = Label(input.transform, "Text", "");
        Btn(main, "btnSinglePlayer", "Single Player", 0, 50, view, "OpenPanel", "pnlMaps").gameObject.AddComponent<OnClickEventBinder>().methodName = "SinglePlayer";
        Btn(main, "btnMultiplayer", "Multiplayer", 0, -50, view, "OpenPanel", "pnlMaps").gameObject.AddComponent<OnClickEventBinder>().methodName = "MultiPlayer";
        Btn(main, "btnSettings", "Settings", 0, -150, view, "OpenPanel", "pnlSettings");

        // Maps and decks
        Transform maps = Panel(t, "pnlMaps", "pnlMain");
        Label(maps, "lblTitle", "Choose a map and a deck", 0, 450, 800);
        Label(Ui("imgCoins", maps, 800, 450, 200, 60, typeof(Image)).transform, "txtCoins", "0", 0, 0, 200);
        Carousel(Ui("pnlMaps", maps, 0, 100, 1200, 400).transform, "ScrollContainerMaps");
        GameObject decks = Ui("pnlDecks", maps, 0, 100, 1200, 400);
        Carousel(decks.transform, "ScrollContainerDecks");
        decks.SetActive(false);
        Btn(maps, "btnSwitchMaps", "Maps", -500, -200, view, "SwitchMapsDecks").gameObject.SetActive(false);
        Btn(maps, "btnSwitchDecks", "Decks", 500, -200, view, "SwitchMapsDecks");
        GameBtn(maps, "btnPlay", "Play", 0, -200, "StartGame");
        Btn(maps, "btnUnlockGame", "Unlock Full Game", -500, -350, view, "CallUnlockGame", "unlock_game");
        Btn(maps, "btnRestore", "Restore Purchases", -150, -350, view, "RestorePurchases");
        Button extra = Btn(maps, "btnExtraCoins", "Extra Coins", 200, -350);
        extra.onClick.AddPersistentListener(view, "ExtraCoins", extra.gameObject);
        Button banner = Btn(maps, "btnRemoveBanner", "Remove Banner", 550, -350);
        banner.onClick.AddPersistentListener(view, "RemoveBanner", banner.gameObject);
        Btn(maps, "btnSettings", "Settings", 800, 350, view, "OpenPanel", "pnlSettings");
        Btn(maps, "btnBack", "Back", -800, 450, view, "BackPanel");

        // Settings
        Transform settings = Panel(t, "pnlSettings", null);
        Label(settings, "lblTitle", "Settings", 0, 400);
        Label(settings, "lblGraphicQuality", "Graphic Quality", -300, 200);
        Btn(settings, "btnGraphicQuality", "Medium", 100, 200);
        Label(settings, "lblMusic", "Music", -300, 80);
        Add<SoundEffect>(Ui("sldMusic", settings, 100, 80, 400, 40, typeof(Slider))).type = SoundEffect.Type.music;
        Label(settings, "lblSoundFX", "Sound Effects", -300, -20);
        Add<SoundEffect>(Ui("sldSoundFX", settings, 100, -20, 400, 40, typeof(Slider))).type = SoundEffect.Type.soundFX;
        Btn(settings, "btnBackToMain", "Main Menu", 0, -200, view, "BackToMain").gameObject.SetActive(false);
        Btn(settings, "btnBack", "Back", -800, 450, view, "BackPanel");

        BuildHud(t, view);

        // Global notification overlay (shown by GlobalNotification, hidden 3 s later)
        GameObject note = Ui("pnlGNotification", t, 0, 480, 1000, 80, typeof(Image));
        Label(note.transform, "lblGNotificationText1", "", 0, 0, 1000);
        note.SetActive(false);
        return root;
    }

    static Transform Panel(Transform view, string name, string previous)
    {
        GameObject go = Stretch(name, view, typeof(OnePanel));
        go.GetComponent<OnePanel>().previous = previous;
        return go.transform;
    }

    /// <summary>A snapping carousel: ScrollRect + ScrollRectSnap over "Scroll Panel" (StretchGridLayoutGroup); drags go to StartDrag/EndDrag.</summary>
    static void Carousel(Transform parent, string name)
    {
        GameObject go = Ui(name, parent, 0, 0, 1000, 300, typeof(Image), typeof(ScrollRect));
        GameObject content = Ui("Scroll Panel", go.transform, 0, 0, 0, 200, typeof(StretchGridLayoutGroup));
        content.GetComponent<StretchGridLayoutGroup>().spacing = new Vector2(20, 0);
        ScrollRect scroll = go.GetComponent<ScrollRect>();
        scroll.content = (RectTransform)content.transform;
        scroll.horizontal = true;
        scroll.vertical = false;
        ScrollRectSnap snap = Add<ScrollRectSnap>(go);
        snap.holder = (RectTransform)content.transform;
        snap.centerOfTheScreen = (RectTransform)go.transform;
        EventTrigger trigger = Add<EventTrigger>(go);
        trigger.triggers.Add(Entry(EventTriggerType.BeginDrag, snap, "StartDrag"));
        trigger.triggers.Add(Entry(EventTriggerType.EndDrag, snap, "EndDrag"));
    }

    static EventTrigger.Entry Entry(EventTriggerType type, Object target, string method)
    {
        var e = new EventTrigger.Entry { eventID = type };
        e.callback.AddPersistentListener(target, method);
        return e;
    }

    /// <summary>Slide-in/slide-out pair for a BGTweenQueue: in at once, out after stay seconds.</summary>
    static void TweenInOut(GameObject go, Vector3 hidden, Vector3 shown, float stay)
    {
        go.transform.localPosition = hidden;
        BGTween tin = Add<BGTween>(go), tout = Add<BGTween>(go);
        foreach (BGTween tw in new[] { tin, tout }) { tw.transformEdit = BGTween.TransformEdit.LocalPosition; tw.timeDuration = 0.5f; }
        tin.vector3ValueStart = hidden; tin.vector3ValueEnd = shown;
        tout.vector3ValueStart = shown; tout.vector3ValueEnd = hidden;
        tout.timeDelay = stay;
        tout.disabledValue = BGTween.OnDisableSetToValue.FinishedFalue;
        BGTweenQueue q = Add<BGTweenQueue>(go);
        q.playOnStart = false;
        q.loopQueue = false;
        q.tweens = new[] { tin, tout };
    }

    static void BuildHud(Transform t, LudoStandardView view)
    {
        Transform hud = Panel(t, "pnlHud", null);
        GameObject turn = Ui("TurnColor", hud, -800, 450, 300, 80, typeof(Image));
        Ui("TurnColor", turn.transform, -100, 0, 60, 60, typeof(Image));
        Label(turn.transform, "Text", "", 40, 0, 200);
        Button settings = Btn(hud, "btnSettings", "", 800, 450, view, "OpenPanel", "pnlSettings");
        Ui("DiceNumber", settings.transform, -100, 0, 60, 60, typeof(Image)).GetComponent<Image>().enabled = false;
        Label(Ui("imgCoins", hud, 800, 350, 200, 60, typeof(Image)).transform, "txtCoins", "0", 0, 0, 200);

        GameObject hint = Ui("imgHint", hud, 0, 0, 800, 80, typeof(Image));
        Label(hint.transform, "Hint", "", 0, 0, 800);
        TweenInOut(hint, new Vector3(0, -700, 0), new Vector3(0, -450, 0), 3f);

        GameObject general = Ui("General", hud, 0, 0, 300, 300, typeof(RawImage));
        Label(general.transform, "Label", "", 300, 0, 500, 120);
        TweenInOut(general, new Vector3(-1200, 250, 0), new Vector3(-750, 250, 0), 3f);

        // Colour choice: deck carousel, human or AI
        GameObject choice = Stretch("pnlChoice", hud, typeof(Image));
        Transform child = Stretch("pnlChoiceChild", choice.transform).transform;
        Label(child, "lblTitle", "Human or AI?", 0, 400);
        Carousel(Ui("pnlDecks", child, 0, 100, 1200, 400).transform, "ScrollContainerDecks");
        Btn(child, "btnHuman", "Human", -200, -250, view, "PlayerHuman");
        Btn(child, "btnAI", "AI", 200, -250, view, "PlayerAI");
        Btn(child, "btnClose", "Close", 800, 450, view, "ClosePlayerChoiceModular");
        choice.SetActive(false);

        GameObject play = Ui("pnlPlayShow", hud, 0, -300, 800, 200, typeof(Image));
        Btn(play.transform, "btnPlay", "Play", -150, 0, view, "PlayGameButton");
        Btn(play.transform, "btnClose", "Close", 200, 0, view, "ClosePlayShowModular");
        play.SetActive(false);

        foreach (string[] end in new[] { new[] { "pnlVinningScreen", "You won!" }, new[] { "pnlLooseScreen", "You lost!" } })
        {
            GameObject screen = Stretch(end[0], hud, typeof(Image));
            Label(screen.transform, "lblTitle", end[1], 0, 200);
            Btn(screen.transform, "btnBackToMain", "Main Menu", 0, -200, view, "BackToMain");
            screen.SetActive(false);
        }
    }
}
