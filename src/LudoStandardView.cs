/*
 * Drives the on-screen UI of the menu scene and the game scenes, choosing which set of widgets to
 * wire up by whether the loaded level index is zero. Child panels that carry a OnePanel component
 * are registered by name, and only one is shown at a time; OpenPanel and BackPanel switch between
 * them. On the menu side it handles the player name, the map and deck carousels built from
 * Helpers.CharactersData, coin purchases that are saved as JSON in PlayerPrefs, the ad buttons,
 * and the full-game unlock through Shop. On the game side it runs the HUD: the turn colour, the
 * dice face, hints, notifications with a general's portrait tied to the current player's deck, and
 * coin rewards for a win or a loss. The graphic quality setting is shared by both scenes: it is
 * read from PlayerPrefs, changed by a settings button, and lowered when frames run slow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.PostProcessing;
using System;
using Soomla.Store;
using MiniJSON;

/// <summary>
/// Awake must run first. It registers the panels and applies the saved map and deck unlock flags,
/// and only then does Init look up widgets, so the carousels it builds show the saved lock state.
/// </summary>
public class LudoStandardView : MonoBehaviour, View
{
    /// <summary>
    /// The main camera's post-processing component, fetched only in game scenes. SetGraphicQuality
    /// turns it on only for high quality.
    /// </summary>
    private PostProcessingBehaviour postProfile;
    /// <summary>
    /// Found by the GameObject name "FX" and may be null; SetGraphicQuality checks it before
    /// toggling it, and hides it only on low quality.
    /// </summary>
    private GameObject fx;          //normal lights not postprocessing

    /// <summary>
    /// Found in Awake and subscribed to onItemBought there; OnDestroy unsubscribes.
    /// </summary>
    private Shop shop;
    /// <summary>
    /// Added as a component in Init, and only when Constants.HAS_ADS is true.
    /// </summary>
    private GoogleAds ads;
    /// <summary>
    /// Looked up only in the menu scene. UnlockGameResponce hides these buttons and removes their
    /// listeners.
    /// </summary>
    private Button btnBuy, btnRestore;
    /// <summary>
    /// Set by SetTurn from the current player's deck id to a value from 0 to 3. It chooses both the
    /// dialog lines and the portrait, and it stays 0 until SetTurn first runs.
    /// </summary>
    private int myRaseId;

    /// <summary>
    /// Counts slow-frame warnings in SetTurn. The counter goes 0 to 1 to 2 with a warning each
    /// time, and on the next slow turn quality is lowered and the counter returns to 0. Fast turns
    /// do not reset it.
    /// </summary>
    private int graphicQualityCounter;

    /// <summary>
    /// Both are children of pnlHud and start hidden; OpenPlayerChoice and ShowPlayButton bring them
    /// up.
    /// </summary>
    private GameObject pnlChoose, pnlPlayShow;
    private Image currentColor;
    /// <summary>
    /// Shows the rolled face with a sprite from diceNumberImages.
    /// </summary>
    private Image diceNumber;
    /// <summary>
    /// txtCoins points at the HUD label in a game scene and at the pnlMaps label in the menu, so
    /// Coins() updates whichever one the current scene has.
    /// </summary>
    private Text hint, myName, currentPlayerName, txtCoins, txtGraphicQuality;
    private InputField inBoxPlayerName;
    /// <summary>
    /// deckScroll is assigned by GenerateDecks in the menu and by GenerateDecksHud in a game scene.
    /// Its currentSelectedIndex therefore indexes allDecks in the menu but the available-decks list
    /// on the HUD.
    /// </summary>
    private ScrollRectSnap mapsScroll, deckScroll;

    [HideInInspector]
    public Text textLabel;

    /// <summary>
    /// A banner shown by GlobalNotification and hidden again by DelayNotificationOff three seconds
    /// later.
    /// </summary>
    private Transform pnlGlobalNotification;
    private Text lblGNotificationText;

    /// <summary>
    /// Both start at "pnlMain". Awake opens that panel straight away, so every scene using this
    /// view needs a child named pnlMain that carries a OnePanel, or the lookup throws.
    /// </summary>
    private string currentPanel = "pnlMain";
    private string lastPanel = "pnlMain";

    /// <summary>
    /// Keyed by the child GameObject's name. When two children share a name, only the first is
    /// registered.
    /// </summary>
    private Dictionary<string, OnePanel> allPanels = new Dictionary<string, OnePanel>();

    private GameObject pnlVinningScreen;
    private GameObject pnlLooseScreen;

    /// <summary>
    /// A default only; CheckGraphicQuality in Init replaces it with the saved value.
    /// </summary>
    private GraphicQuality gQuality = GraphicQuality.medium;

    /// <summary>
    /// The deck chooser inside the HUD's choice panel. PlayerHuman shows it and PlayerAI hides it.
    /// </summary>
    private GameObject pnlDeck;

    #region general
    private RawImage generalImage;
    private BGTweenQueue generalShow;
    private BGTweenQueue notificationHintShow;
    private Text generalText;
    /// <summary>
    /// Caches portrait textures by resource name. It is created on first use, and only successful
    /// loads are stored.
    /// </summary>
    private Dictionary<string, Texture> generalPortraits;

    /// <summary>
    /// Chooses which dialog set GetDialog draws from: the start of a turn or a rolled six.
    /// </summary>
    private enum DialogType { turnChange, gotSix }
    #endregion

    #region diceNumbers
    /// <summary>
    /// Holds the sprites for dice faces 1 to 6, keyed by the face value; Hints reads it only for
    /// diceSteps in that range.
    /// </summary>
    private Dictionary<int, Sprite> diceNumberImages;

    #endregion

    /// <summary>
    /// Registers the panels, hooks the shop, opens pnlMain, loads saved unlock flags and then runs
    /// Init. Each step relies on the ones before it.
    /// </summary>
    void Awake()
    {
        for (int i = 0, l = this.transform.GetChildCount(); i < l; i++)
        {
            Transform child = this.transform.GetChild(i);

            // Skips a name that is already registered, so a later duplicate is ignored.
            if (!allPanels.ContainsKey(child.name))
            {
                if (child.GetComponent<OnePanel>() != null)
                {
                    child.gameObject.SetActive(false);
                    allPanels.Add(child.name, child.gameObject.GetComponent<OnePanel>());
                }

            }
        }

        shop = FindObjectOfType(typeof(Shop)) as Shop;
        // Purchases reported by the shop reach PurchaseReceived for as long as this view exists.
        shop.onItemBought += PurchaseReceived;

        allPanels[currentPanel].gameObject.SetActive(true);
        allPanels[currentPanel].OpenPanel();

        // Loads saved unlock flags before Init, because SetupOneMap and SetupOneDeck read Unlocked
        // to decide whether to draw a lock overlay.
        LoadMapsData();
        LoadDecksData();
        Init();
    }

    // The kept Shop outlives this view; a view left behind by a scene load must not get purchases.
    void OnDestroy()
    {
        shop.onItemBought -= PurchaseReceived;
    }

    /// <summary>
    /// Deletes the pending Daily notification and schedules a new one, passing half an hour and the
    /// current time.
    /// </summary>
    private void TimeCheck()
    {
        CallNotificationManager.DeleteNotification(CallNotificationManager.NotificationType.Daily);
        CallNotificationManager.ScheduleNotification("Ludo Fantasy Battle", "Your soldiers are waiting for you, my lord", TimeSpan.FromHours(0.5), DateTime.Now);
    }

    /// <summary>
    /// Returns a tint at 60% alpha for the turn colour image. Any turn value not listed falls back
    /// to red.
    /// </summary>
    private Color GetColorForTurn(Turn turn)
    {
        switch (turn)
        {
            case Turn.red:
                return new Color(1, 0, 0, 0.6f);
            case Turn.green:
                return new Color(0, 1, 0, 0.6f);
            case Turn.yellow:
                return new Color(1, 1, 0, 0.6f);
            case Turn.blue:
                return new Color(0, 0, 1, 0.6f);
        }
        return new Color(1, 0, 0, 0.6f);
    }

    /// <summary>
    /// Looks up widgets for the current scene. A level index above 0 builds the game HUD, and index
    /// 0 builds the menu.
    /// </summary>
    private void Init()
    {
        // Done before the branch, because the menu branch can call GlobalNotification during Init.
        pnlGlobalNotification = this.transform.Find("pnlGNotification");
        lblGNotificationText = pnlGlobalNotification.Find("lblGNotificationText1").GetComponent<Text>();

        // Restores saved coins before either branch writes them into a txtCoins label.
        if (PlayerPrefs.HasKey(PlayerPrefsData.coins.ToString())) { Constants.COINS = PlayerPrefs.GetInt(PlayerPrefsData.coins.ToString()); }

        if (Application.loadedLevel > 0)
        {
            GameController.instance.MainCamGo = Camera.main.gameObject;
            // Must be assigned before CheckGraphicQuality, because SetGraphicQuality in a game
            // scene sets postProfile.enabled.
            postProfile = GameController.instance.MainCamGo.GetComponent<PostProcessingBehaviour>();

            // get FX container
            fx = GameObject.Find("FX");

            if (Constants.HAS_ADS)
            {
                ads = this.gameObject.AddComponent<GoogleAds>();
                // Constants.REMOVE_BANNER is set by RemoveBanner, so the banner is skipped once
                // the player has used that option.
                if (!Constants.REMOVE_BANNER) { ads.RequestBannerFromAbove(); }


            }

            // Every Find below uses a fixed path under pnlHud; if a child is renamed, that lookup
            // returns null and the GetComponent call throws.
            currentColor = allPanels["pnlHud"].transform.Find("TurnColor/TurnColor").GetComponent<Image>();

            diceNumber = allPanels["pnlHud"].transform.Find("btnSettings/DiceNumber").GetComponent<Image>();
            #region dice images
            // The keys match dice faces, so diceNumberImages[3] is the sprite loaded from
            // Resources/DiceNumbers/3.
            diceNumberImages = new Dictionary<int, Sprite>();
            diceNumberImages.Add(1, Resources.Load<Sprite>("DiceNumbers/1"));
            diceNumberImages.Add(2, Resources.Load<Sprite>("DiceNumbers/2"));
            diceNumberImages.Add(3, Resources.Load<Sprite>("DiceNumbers/3"));
            diceNumberImages.Add(4, Resources.Load<Sprite>("DiceNumbers/4"));
            diceNumberImages.Add(5, Resources.Load<Sprite>("DiceNumbers/5"));
            diceNumberImages.Add(6, Resources.Load<Sprite>("DiceNumbers/6"));
            #endregion

            myName = allPanels["pnlHud"].transform.Find("btnSettings/Text").GetComponent<Text>();
            currentPlayerName = allPanels["pnlHud"].transform.Find("TurnColor/Text").GetComponent<Text>();
            txtCoins = allPanels["pnlHud"].transform.Find("imgCoins/txtCoins").GetComponent<Text>();
            txtCoins.text = Constants.COINS.ToString();
            hint = allPanels["pnlHud"].transform.Find("imgHint/Hint").GetComponent<Text>();

            myName.text = Constants.PLAYER_NAME;

            pnlChoose = allPanels["pnlHud"].transform.Find("pnlChoice").gameObject;
            pnlChoose.SetActive(false);

            pnlPlayShow = allPanels["pnlHud"].transform.Find("pnlPlayShow").gameObject;
            pnlPlayShow.SetActive(false);


            pnlVinningScreen = allPanels["pnlHud"].transform.Find("pnlVinningScreen").gameObject;
            pnlLooseScreen = allPanels["pnlHud"].transform.Find("pnlLooseScreen").gameObject;
            pnlVinningScreen.SetActive(false);
            pnlLooseScreen.SetActive(false);

            #region general
            generalImage = allPanels["pnlHud"].transform.Find("General").GetComponent<RawImage>();

            // This settings button is wired in both branches. txtGraphicQuality must be set before
            // CheckGraphicQuality, because SetGraphicQuality writes to it.
            Button graphicQualityButton = allPanels["pnlSettings"].transform.Find("btnGraphicQuality").GetComponent<Button>();
            txtGraphicQuality = graphicQualityButton.transform.Find("Text").GetComponent<Text>();
            graphicQualityButton.onClick.AddListener(() => { ChangeGraphicQuality(); });
            CheckGraphicQuality();

            // generalShow can already be set if GeneralNotification ran earlier; the start
            // position is applied only when it is fetched here.
            if (generalShow == null)
            {
                generalShow = generalImage.GetComponent<BGTweenQueue>();
                // The general's tween is put at its start position so the first PlayQueue slides it
                // in from there.
                generalShow.tweens[0].MoveToVector3ValueStart();
            }


            generalText = generalImage.transform.Find("Label").GetComponent<Text>();
            #endregion

            notificationHintShow = hint.transform.parent.GetComponent<BGTweenQueue>();  // set the scripted animation for the hint window
            notificationHintShow.tweens[0].MoveToVector3ValueStart();

            // Fills the HUD deck chooser from the available decks; it is built only once, while
            // its content is empty.
            GenerateDecksHud();

            // The greeting and the first hint are deferred to DelayStart.
            StartCoroutine(DelayStart());


        }
        else
        {
            // In the menu the graphic quality only changes the label text and the saved value;
            // SetGraphicQuality skips the camera and FX when the level index is 0.
            Button graphicQualityButton = allPanels["pnlSettings"].transform.Find("btnGraphicQuality").GetComponent<Button>();
            txtGraphicQuality = graphicQualityButton.transform.Find("Text").GetComponent<Text>();
            graphicQualityButton.onClick.AddListener(() => { ChangeGraphicQuality(); });
            CheckGraphicQuality();

            inBoxPlayerName = allPanels["pnlMain"].transform.Find("InputField").GetComponent<InputField>();
            txtCoins = allPanels["pnlMaps"].transform.Find("imgCoins/txtCoins").GetComponent<Text>();
            txtCoins.text = Constants.COINS.ToString();

            // A saved name fills the input box and Constants.PLAYER_NAME, so NameCheck passes
            // without the player typing.
            if (PlayerPrefs.GetString(PlayerPrefsData.playerName.ToString()) != string.Empty)
            {
                inBoxPlayerName.text = PlayerPrefs.GetString(PlayerPrefsData.playerName.ToString());
                Constants.PLAYER_NAME = inBoxPlayerName.text;
            }

            if (inBoxPlayerName.text == string.Empty)
            {
                // Shows a prompt only; leaving pnlMain is still blocked by NameCheck inside
                // OpenPanel.
                GlobalNotification("Please enter your name!", true);
            }

            // These must be found before the unlock check below, because UnlockGameResponce hides
            // them.
            btnBuy = allPanels["pnlMaps"].transform.Find("btnUnlockGame").GetComponent<Button>();
            btnRestore = allPanels["pnlMaps"].transform.Find("btnRestore").GetComponent<Button>();

            if (PlayerPrefs.HasKey(PlayerPrefsData.unlockedGame.ToString()))
            {
                if (PlayerPrefs.GetInt(PlayerPrefsData.unlockedGame.ToString()) == 1)
                {
                    // UnlockGameResponce clears Constants.HAS_ADS and Constants.GAME_LOCKED, so
                    // the checks below hide the ad buttons and the purchase buttons. It also opens
                    // pnlMaps, which with a saved name makes an unlocked game start on the maps
                    // panel.
                    UnlockGameResponce();
                }
            }

            if (Constants.HAS_ADS)
            {
                ads = this.gameObject.AddComponent<GoogleAds>();
                // Loads a rewarded ad up front; ExtraCoins shows it later.
                ads.RequestRewardedAds();
            }
            else
            {
                allPanels["pnlMaps"].transform.Find("btnRemoveBanner").gameObject.SetActive(false);
                allPanels["pnlMaps"].transform.Find("btnExtraCoins").gameObject.SetActive(false);
            }

            if (Constants.GAME_LOCKED)
            {
                btnBuy.gameObject.SetActive(true);
                btnRestore.gameObject.SetActive(true);

            }
            else
            {
                btnBuy.gameObject.SetActive(false);
                btnRestore.gameObject.SetActive(false);
            }

        }
    }

    /// <summary>
    /// Waits for the end of the first frame, then greets the player and plays the hint slide-in.
    /// The greeting's portrait uses myRaseId as it stands then, which is 0 unless SetTurn has
    /// already run.
    /// </summary>
    IEnumerator DelayStart()
    {
        yield return new WaitForEndOfFrame();

        GeneralNotification("Good luck me boy", true);
        hint.text = "here are your hints";

        hint.gameObject.SetActive(true);
        notificationHintShow.ClearAllTweenStartingEvents();
        notificationHintShow.PlayQueue();
    }

    /// <summary>
    /// Rejects only an empty name, so a name of spaces passes. A valid name is stored in Constants
    /// and saved to PlayerPrefs. inBoxPlayerName is assigned only in the menu scene.
    /// </summary>
    public bool NameCheck()
    {
        if (inBoxPlayerName.text == string.Empty)
        {
            GlobalNotification("Please enter your name", false);
            return false;
        }
        else
        {
            Constants.PLAYER_NAME = inBoxPlayerName.text;
            PlayerPrefs.SetString(PlayerPrefsData.playerName.ToString(), Constants.PLAYER_NAME);
        }

        return true;
    }

    /// <summary>
    /// Shows the win panel and pays 200 coins, or 300 when Constants.EXTRA_COINS is set. Coins()
    /// then refreshes the label and saves the total.
    /// </summary>
    public void VinningScreen()
    {
        pnlVinningScreen.SetActive(true);

        if (!Constants.EXTRA_COINS)
        {
            Constants.COINS += 200;
        }
        else { Constants.COINS += 300; }


        Coins();
    }

    /// <summary>
    /// Shows the lose panel and pays 50 coins, or 75 with Constants.EXTRA_COINS.
    /// </summary>
    public void LooseScreen()
    {
        pnlLooseScreen.SetActive(true);

        if (!Constants.EXTRA_COINS)
        {
            Constants.COINS += 50;
        }
        else { Constants.COINS += 75; }

        Coins();
    }

    public void StartGamePreview()
    {
        pnlLooseScreen.SetActive(true);
    }

    /// <summary>
    /// Copies the carousel selections into GameController. The table number is 1-based and the deck
    /// number is 0-based: with the second map selected, index 1 gives tableNumber 2, and BuyMap
    /// reads allMaps[1].
    /// </summary>
    public void StartGameCheck()
    {
        GameController.instance.tableNumber = mapsScroll.currentSelectedIndex + 1;
        GameController.instance.deckNumber = deckScroll.currentSelectedIndex;

        Constants.DECK_ID = deckScroll.currentSelectedIndex;
    }

    /// <summary>
    /// In the menu scene, leaving pnlMain is blocked until a name is entered. pnlName must be a
    /// registered panel or the lookup throws.
    /// </summary>
    public void OpenPanel(string pnlName)
    {
        AudioManager.instance.PlayClick();

        // This checks Constants.LOADED_LEVEL, not Application.loadedLevel, so the name gate
        // depends on that constant being 0.
        if (Constants.LOADED_LEVEL == 0)  // if we are in main screen main panel
        {
            if (currentPanel == "pnlMain")
            {
                if (!NameCheck()) { return; }
            }
        }

        // Remembers the panel being left, for BackPanel to use when the new panel has no previous
        // set.
        lastPanel = currentPanel;

        allPanels[currentPanel].gameObject.SetActive(false);
        allPanels[pnlName].gameObject.SetActive(true);
        allPanels[pnlName].OpenPanel();

        currentPanel = pnlName;

        // Opening pnlMaps builds both carousels. After the first build their containers are no
        // longer empty, so later opens do not rebuild them.
        switch (pnlName)
        {
            case "pnlMaps":
                {
                    InitializeMaps();
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    /// <summary>
    /// Returns to the panel named in the current panel's previous field, or to lastPanel when that
    /// field is null or empty. Unlike OpenPanel, it plays no click and runs no name check.
    /// </summary>
    public void BackPanel()
    {
        allPanels[currentPanel].gameObject.SetActive(false);

        if (string.IsNullOrEmpty(allPanels[currentPanel].previous))
        {
            allPanels[lastPanel].gameObject.SetActive(true);
            allPanels[lastPanel].OpenPanel();
            currentPanel = lastPanel;
        }
        else
        {
            allPanels[allPanels[currentPanel].previous].gameObject.SetActive(true);
            allPanels[allPanels[currentPanel].previous].OpenPanel();
            currentPanel = allPanels[currentPanel].previous;
        }
    }

    /// <summary>
    /// Sets Constants.LOADED_LEVEL to 0, leaves the Photon room when the game is not single-player,
    /// and returns to scene 0. It goes through the splash screen when a Splash instance exists.
    /// </summary>
    public void BackToMain()
    {
        Constants.LOADED_LEVEL = 0;

        if (!Constants.SINGLE) { PhotonNetworkManager.Instance.LeaveRoom(); }

        if (Splash._splashInstance != null) { Splash._splashInstance.StartSplash(0); }
        else
        {
            Application.LoadLevel(0);
        }
    }

    /// <summary>
    /// The getter returns the whole label text. The setter appends the value and a newline instead
    /// of replacing the text, then moves the label back to anchored position zero.
    /// </summary>
    public string MessageBox
    {
        get
        {
            return textLabel.text;
        }

        set
        {
            textLabel.text += value + " \n";

            textLabel.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        }
    }

    /// <summary>
    /// Opens the HUD for a single-player game and shows the back-to-main button in the settings
    /// panel.
    /// </summary>
    public void StartGameViewSingle()
    {
        OpenPanel("pnlHud");
        allPanels["pnlSettings"].transform.Find("btnBackToMain").gameObject.SetActive(true);

    }

    /// <summary>
    /// Updates the HUD for whoever is playing now: it tints the turn colour, picks the general for
    /// the current player's deck, announces the turn and checks the frame rate.
    /// </summary>
    public void SetTurn()
    {
        currentColor.color = GetColorForTurn(GameController.instance.whoisPlaing);

        // Deck ids map to generals as follows: 0 to 2 give 0, 3 to 4 give 1, 5 to 7 give 2, and 8
        // or more give 3; negative ids also give 0. For example, deck 4 gives 1.
        int deckID = GameController.instance.allPlayers[GameController.instance.currentPlayerID].DeckId;

        // diffenrent soldier views
        #region characters for generals
        if (deckID < 3)
        {
            myRaseId = 0;
        }
        else if (deckID < 5)
        {
            myRaseId = 1;
        }
        else if (deckID < 8)
        {
            myRaseId = 2;
        }
        else
        {
            myRaseId = 3;
        }
        #endregion

        // GetDialog needs myRaseId, so it is called only after the block above has set it.
        GeneralNotification(GetDialog(DialogType.turnChange), true);

        // Quality is already at its lowest on low, so the check is skipped there.
        if (gQuality != GraphicQuality.low)
        {
            // The instant frame rate is taken from the last frame only. A deltaTime of 0.05 s
            // gives 20 fps, which counts as slow.
            if (1.0f / Time.deltaTime < 30)
            {
                if (graphicQualityCounter < 2)
                {
                    generalText.text = "Please lower your Graphic Quality";
                    graphicQualityCounter++;
                }
                else
                {
                    // Lowers quality one step, from high to medium or from medium to low.
                    DegradeGraphicQuality();
                    // This text replaces the turn line just shown by GeneralNotification.
                    generalText.text = "I have degraded your Graphic Quality";
                    graphicQualityCounter = 0;
                }
            }
        }
    }

    /// <summary>
    /// Picks a random line for the current general; an unknown general or dialog type gives an
    /// empty string, and GeneralNotification ignores empty strings.
    /// </summary>
    private string GetDialog(DialogType dialogType)
    {
        string dialog = string.Empty;

        switch (myRaseId)
        {
            case 0:         // barbarians
                {
                    switch (dialogType)
                    {
                        // Random.Range with int arguments excludes the upper bound, so the index
                        // always falls inside the array. A one-line array always returns its line.
                        case DialogType.turnChange: { string[] lines = { "Barbarians! Crush them all" }; dialog = lines[UnityEngine.Random.Range(0, lines.Length)]; break; }
                        case DialogType.gotSix: { string[] lines = { "Make us barbarian proud" }; dialog = lines[UnityEngine.Random.Range(0, lines.Length)]; break; }
                        default: { break; }
                    }
                    break;
                }

            case 1:         // orcs
                {
                    switch (dialogType)
                    {
                        case DialogType.turnChange: { string[] lines = { "All Orcs to arms!!!" }; dialog = lines[UnityEngine.Random.Range(0, lines.Length)]; break; }
                        case DialogType.gotSix: { string[] lines = { "Change our destiny" }; dialog = lines[UnityEngine.Random.Range(0, lines.Length)]; break; }
                        default: { break; }
                    }
                    break;
                }

            case 2:         // necromants
                {
                    switch (dialogType)
                    {
                        case DialogType.turnChange: { string[] lines = { "shhhh kill them" }; dialog = lines[UnityEngine.Random.Range(0, lines.Length)]; break; }
                        case DialogType.gotSix: { string[] lines = { "Bring them to ussssss" }; dialog = lines[UnityEngine.Random.Range(0, lines.Length)]; break; }
                        default: { break; }
                    }
                    break;
                }

            case 3:         // humans
                {
                    switch (dialogType)
                    {
                        // Humans draw one of three turn lines and one of two lines for a six;
                        // every other general has a single line for each.
                        case DialogType.turnChange: { string[] lines = { "Fight for queen and glory!", "Make our king proud", "For glory!" }; dialog = lines[UnityEngine.Random.Range(0, lines.Length)]; break; }
                        case DialogType.gotSix: { string[] lines = { "You are a smart lad", "Lad kill those pigs! arrrr" }; dialog = lines[UnityEngine.Random.Range(0, lines.Length)]; break; }
                        default: { break; }
                    }
                    break;
                }

            default:
                {
                    break;
                }
        }

        return dialog;
    }

    /// <summary>
    /// Shows the dice face and a hint for the current player's state, but only for human players.
    /// An AI player's turn only hides the dice face.
    /// </summary>
    public void Hints()
    {
        if (!GameController.instance.allPlayers[GameController.instance.currentPlayerID].IsAI)
        {
            switch (GameController.instance.allPlayers[GameController.instance.currentPlayerID].myState)
            {
                case MyState.clickToSpinDice:
                    {
                        // The dice face is hidden until a result exists to show.
                        diceNumber.enabled = false;
                        hint.text = "Click To Spin Dice";
                        hint.gameObject.SetActive(true);
                        notificationHintShow.ClearAllTweenStartingEvents();
                        notificationHintShow.PlayQueue();
                        break;
                    }
                case MyState.diceSpining:
                    {
                        // The hint text changes here, but the slide-in tween is not replayed.
                        diceNumber.enabled = false;
                        hint.text = "Dice Spining";
                        break;
                    }
                case MyState.chooseCharacter:
                    {
                        // The dictionary holds only the keys 1 to 6, so any other diceSteps keeps
                        // the previous sprite, which is still shown by the next line.
                        if (GameController.instance.diceSteps <= 6 && GameController.instance.diceSteps > 0)
                        {
                            diceNumber.sprite = diceNumberImages[GameController.instance.diceSteps];
                        }

                        diceNumber.enabled = true;

                        // A six also brings up the general's line for a six, with a portrait.
                        if (GameController.instance.diceSteps == 6)
                        {
                            GeneralNotification(GetDialog(DialogType.gotSix), true);
                        }

                        hint.text = "Choose Character";
                        notificationHintShow.ClearAllTweenStartingEvents();
                        notificationHintShow.PlayQueue();
                        break;
                    }
                case MyState.chooseDestination:
                    {
                        diceNumber.enabled = true;
                        hint.text = "Choose Destination";
                        notificationHintShow.ClearAllTweenStartingEvents();
                        notificationHintShow.PlayQueue();
                        break;
                    }
                // The dice face stays visible while a piece moves, and the hint is left unchanged.
                case MyState.inCharacterMove:
                    {
                        diceNumber.enabled = true;
                        break;
                    }
                case MyState.notMyTurn:
                    {
                        diceNumber.enabled = false;
                        hint.text = "Wait for yout turn";
                        notificationHintShow.ClearAllTweenStartingEvents();
                        notificationHintShow.PlayQueue();
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }
        else
        {
            // AI turns never show the dice face or hints.
            diceNumber.enabled = false;
        }
    }

    /// <summary>
    /// Shows the banner in green for good news and red otherwise, then hides it after three
    /// seconds.
    /// </summary>
    public void GlobalNotification(string message, bool good)
    {
        // Cancelling the pending hide gives each new message the full three seconds, instead of
        // being cut short by an earlier timer.
        CancelInvoke("DelayNotificationOff");

        if (good)
        {
            lblGNotificationText.color = Color.green;
        }
        else { lblGNotificationText.color = Color.red; }

        pnlGlobalNotification.gameObject.SetActive(true);
        lblGNotificationText.text = message;

        Invoke("DelayNotificationOff", 3);
    }

    void DelayNotificationOff()
    {
        pnlGlobalNotification.gameObject.SetActive(false);
    }

    /// <summary>
    /// Called when pnlMaps opens; each generator returns early once its container has children.
    /// </summary>
    public void InitializeMaps()
    {
        GenerateMaps();
        GenerateDecks();
    }

    /// <summary>
    /// Builds the map carousel once. mapsScroll is assigned only on that first build.
    /// </summary>
    private void GenerateMaps()
    {
        Transform content = allPanels["pnlMaps"].transform.Find("pnlMaps/ScrollContainerMaps/Scroll Panel");

        if (content.childCount == 0)
        {
            GameObject prefab = (GameObject)Resources.Load("UGUIPrefabs/SwipePrefabUGUIMaps");
            mapsScroll = content.parent.GetComponent<ScrollRectSnap>();

            Helpers.DestroyAllChildrenFromTransform(content, false);

            // Items are added in allMaps order, so the child index equals the list index. BuyMap
            // relies on this to find the overlay it hides.
            for (int i = 0; i < Helpers.CharactersData.allMaps.Count; i++)
            {
                SetupOneMap(prefab, Helpers.CharactersData.allMaps[i], content);
            }
        }
    }

    /// <summary>
    /// Creates one carousel item: a hidden name label, the texture loaded from the map's texture
    /// path, and a lock overlay with a price when the map is still locked.
    /// </summary>
    private void SetupOneMap(GameObject prefab, Map m, Transform m_parent)
    {
        GameObject newMap = Instantiate(prefab);

        newMap.transform.parent = m_parent;
        newMap.name = m.Name;

        Text mapName = newMap.transform.Find("MapName").GetComponent<Text>();
        mapName.text = m.mapName;
        mapName.color = Color.white;
        mapName.gameObject.SetActive(false);

        RawImage image = newMap.transform.Find("MapTexture").GetComponent<RawImage>();
        image.texture = Resources.Load<Texture>(m.TexturePath);

        newMap.transform.localScale = Vector3.one;

        GameObject pnlLocked = newMap.transform.Find("pnlLocked").gameObject;
        // Moves the overlay to world z 0 and keeps its x and y.
        pnlLocked.transform.position = new Vector3(pnlLocked.transform.position.x, pnlLocked.transform.position.y, 0);

        OnClickEventBinder onBind = pnlLocked.transform.Find("bntLocked").GetComponent<OnClickEventBinder>();
        Text price = pnlLocked.transform.Find("lblPrice").GetComponent<Text>();

        if (!m.Unlocked)
        {
            pnlLocked.SetActive(true);
            // The lock button's event binder is given the method name "BuyMap" for its click.
            onBind.methodName = "BuyMap";
            price.text = m.price.ToString();
        }
        else
        {
            pnlLocked.SetActive(false);
        }
    }

    /// <summary>
    /// Builds the menu deck carousel from every deck, once, in allDecks order, so the child index
    /// equals the allDecks index that BuyDeck uses.
    /// </summary>
    private void GenerateDecks()
    {
        Transform content = allPanels["pnlMaps"].transform.Find("pnlDecks/ScrollContainerDecks/Scroll Panel");

        if (content.childCount == 0)
        {
            deckScroll = content.parent.GetComponent<ScrollRectSnap>();

            GameObject prefab = (GameObject)Resources.Load("UGUIPrefabs/SwipePrefabUGUI");

            for (int i = 0; i < Helpers.CharactersData.allDecks.Count; i++)
            {
                SetupOneDeck(prefab, Helpers.CharactersData.allDecks[i], content);
            }
        }
    }

    /// <summary>
    /// Builds the HUD deck chooser from GetAvailableDecks rather than allDecks. The carousel index
    /// therefore indexes that list, which PlayerHuman reads the same way.
    /// </summary>
    private void GenerateDecksHud()
    {
        pnlDeck = allPanels["pnlHud"].transform.Find("pnlChoice/pnlChoiceChild/pnlDecks").gameObject;
        Transform content = pnlDeck.transform.Find("ScrollContainerDecks/Scroll Panel");

        if (content.childCount == 0)
        {
            deckScroll = content.parent.GetComponent<ScrollRectSnap>();

            GameObject prefab = (GameObject)Resources.Load("UGUIPrefabs/SwipePrefabUGUI");

            List<Deck> availableDecks = Helpers.CharactersData.GetAvailableDecks();

            for (int i = 0; i < availableDecks.Count; i++)
            {
                SetupOneDeck(prefab, availableDecks[i], content);
            }
        }
    }

    /// <summary>
    /// Creates a deck item the same way SetupOneMap does, but with the deck's name and texture, and
    /// gives the lock button the method name "BuyDeck".
    /// </summary>
    void SetupOneDeck(GameObject prefab, Deck m, Transform m_parent)
    {
        GameObject newDeck = Instantiate(prefab);

        newDeck.transform.parent = m_parent;
        newDeck.name = m.deckName;

        Text deckName = newDeck.transform.Find("MapName").GetComponent<Text>();
        deckName.text = m.deckName;
        deckName.gameObject.SetActive(false);

        RawImage image = newDeck.transform.Find("MapTexture").GetComponent<RawImage>();
        image.texture = Resources.Load<Texture>(m.texturePath);

        newDeck.transform.localScale = Vector3.one;

        GameObject pnlLocked = newDeck.transform.Find("pnlLocked").gameObject;
        pnlLocked.transform.position = new Vector3(pnlLocked.transform.position.x, pnlLocked.transform.position.y, 0);

        OnClickEventBinder onBind = pnlLocked.transform.Find("bntLocked").GetComponent<OnClickEventBinder>();
        Text price = pnlLocked.transform.Find("lblPrice").GetComponent<Text>();

        if (!m.Unlocked)
        {
            pnlLocked.SetActive(true);
            onBind.methodName = "BuyDeck";
            price.text = m.price.ToString();
        }
        else
        {
            pnlLocked.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the main camera while the choice panel is open; the two close methods turn it back on.
    /// </summary>
    public void OpenPlayerChoice()
    {
        pnlChoose.SetActive(true);
        GameController.instance.MainCamGo.SetActive(false);
    }

    public void ClosePlayerChoiceCreated()
    {
        pnlChoose.SetActive(false);
        GameController.instance.MainCamGo.SetActive(true);
    }

    /// <summary>
    /// Closes the choice panel, turns on the arrow of the troops for the selected choice, and
    /// restores the camera.
    /// </summary>
    public void ClosePlayerChoiceModular()
    {
        pnlChoose.SetActive(false);
        Troops tempTroop = GameController.instance.GetTroopsFromTurn(GameController.instance.selectedChoice);
        tempTroop.choice.arrow.SetActive(true);
        GameController.instance.MainCamGo.SetActive(true);
    }

    public void ClosePlayShowModular()
    {
        pnlPlayShow.SetActive(false);
    }

    public void ShowPlayButton(bool show)
    {
        pnlPlayShow.SetActive(show);
    }

    /// <summary>
    /// Hands control to GameController once the player presses play after making a choice.
    /// </summary>
    public void PlayGameButton()
    {
        GameController.instance.StartSingleAfterChoice();
    }

    /// <summary>
    /// Shows the general's slide-in with a message. An empty message does nothing. With hasImage
    /// false, it only caches generalShow and returns without showing anything.
    /// </summary>
    public void GeneralNotification(string message, bool hasImage = false)
    {
        if (string.IsNullOrEmpty(message)) { return; }

        if (generalShow == null)
        {
            generalShow = generalImage.GetComponent<BGTweenQueue>();
        }

        if (!hasImage) { return; }

        // The portrait cache is created lazily, on the first call that wants an image.
        if (generalPortraits == null)
        {
            generalPortraits = new Dictionary<string, Texture>();
        }

        if (hasImage)
        {
            Texture portrait = null;

            // Chooses the portrait for myRaseId from Resources/Generals. A load that returns null
            // is not cached, so it is tried again next time. A myRaseId outside 0 to 3 leaves the
            // portrait null.
            switch (myRaseId)
            {
                case 0:
                    {
                        if (!generalPortraits.ContainsKey("general_barbarian"))
                        {
                            Texture newImage = (Texture)Resources.Load("Generals/general_barbarian");
                            if (newImage != null)
                            {
                                generalPortraits.Add("general_barbarian", newImage);
                            }
                            portrait = newImage;
                        }
                        else
                        {
                            portrait = generalPortraits["general_barbarian"];
                        }
                        break;
                    }
                case 1:
                    {
                        if (!generalPortraits.ContainsKey("general_orc"))
                        {
                            Texture newImage = (Texture)Resources.Load("Generals/general_orc");
                            if (newImage != null)
                            {
                                generalPortraits.Add("general_orc", newImage);
                            }
                            portrait = newImage;
                        }
                        else
                        {
                            portrait = generalPortraits["general_orc"];
                        }
                        break;
                    }
                case 2:
                    {
                        if (!generalPortraits.ContainsKey("general_necro"))
                        {
                            Texture newImage = (Texture)Resources.Load("Generals/general_necro");
                            if (newImage != null)
                            {
                                generalPortraits.Add("general_necro", newImage);
                            }
                            portrait = newImage;
                        }
                        else
                        {
                            portrait = generalPortraits["general_necro"];
                        }
                        break;
                    }
                case 3:
                    {
                        if (!generalPortraits.ContainsKey("general_human"))
                        {
                            Texture newImage = (Texture)Resources.Load("Generals/general_human");
                            if (newImage != null)
                            {
                                generalPortraits.Add("general_human", newImage);
                            }
                            portrait = newImage;
                        }
                        else
                        {
                            portrait = generalPortraits["general_human"];
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            // The message label and the image are shown together, with the texture from the switch
            // above.
            generalText.gameObject.SetActive(true);
            generalText.text = message;

            generalImage.enabled = true;
            generalImage.texture = portrait;
        }

        if (!generalImage.gameObject.activeSelf)
        {
            generalImage.gameObject.SetActive(true);
        }

        // Any pending start events are cleared before the queue is replayed, so each call restarts
        // the slide-in.
        generalShow.ClearAllTweenStartingEvents();
        generalShow.PlayQueue();
    }

    /// <summary>
    /// Snaps the second tween of the general and of the hint to their end values, which puts both
    /// widgets in their end state at once. Nothing happens while generalShow is unset.
    /// </summary>
    public void HideNotificationOnDisable()
    {
        if (generalShow != null)
        {
            generalShow.tweens[1].MoveToVector3ValueEnd();
            notificationHintShow.tweens[1].MoveToVector3ValueEnd();
        }
    }

    /// <summary>
    /// Buys the selected map. It runs only if the map is locked and the price is within
    /// Constants.COINS; otherwise nothing happens. For example, a price of 500 with 600 coins
    /// leaves 100 and unlocks the map.
    /// </summary>
    public void BuyMap()
    {
        // Refreshes tableNumber and deckNumber from the carousels before reading them.
        StartGameCheck();

        if (!Helpers.CharactersData.allMaps[GameController.instance.tableNumber - 1].Unlocked && Helpers.CharactersData.allMaps[GameController.instance.tableNumber - 1].price <= Constants.COINS)
        {
            Constants.COINS -= Helpers.CharactersData.allMaps[GameController.instance.tableNumber - 1].price;

            Helpers.CharactersData.allMaps[GameController.instance.tableNumber - 1].Unlocked = true;

            // Assumes the scroll panel is the first child of the ScrollRectSnap object and that
            // item order matches allMaps, as GenerateMaps builds it.
            GameObject pnlLocked = mapsScroll.transform.GetChild(0).GetChild(GameController.instance.tableNumber - 1).Find("pnlLocked").gameObject;
            pnlLocked.SetActive(false);

            // Saves the new coin total before the unlock flags are saved.
            Coins();

            SaveMapsToPlayerPrefs();
        }
    }

    /// <summary>
    /// Buys the selected deck under the same rule as BuyMap, using the 0-based deckNumber directly
    /// as the allDecks index.
    /// </summary>
    public void BuyDeck()
    {
        StartGameCheck();

        if (!Helpers.CharactersData.allDecks[GameController.instance.deckNumber].Unlocked && Helpers.CharactersData.allDecks[GameController.instance.deckNumber].price <= Constants.COINS)
        {
            Constants.COINS -= Helpers.CharactersData.allDecks[GameController.instance.deckNumber].price;

            Helpers.CharactersData.allDecks[GameController.instance.deckNumber].Unlocked = true;

            deckScroll.transform.GetChild(0).GetChild(GameController.instance.deckNumber).Find("pnlLocked").gameObject.SetActive(false);

            Coins();

            SaveDecksToPlayerPrefs();
        }

    }

    /// <summary>
    /// Writes {"Maps":{"0":{"ID":…,"Unlocked":…},…}} to PlayerPrefs. The keys are list positions as
    /// strings and only serve to keep entries apart. An empty map list writes an object without the
    /// Maps key.
    /// </summary>
    void SaveMapsToPlayerPrefs()
    {
        string json;
        Dictionary<string, object> base1 = new Dictionary<string, object>();
        Dictionary<string, object> resultsDict = new Dictionary<string, object>();
        int index = 0;
        foreach (Map map in Helpers.CharactersData.allMaps)
        {
            Dictionary<string, object> p = new Dictionary<string, object>();

            p["ID"] = map.ID;
            p["Unlocked"] = map.Unlocked;

            resultsDict.Add(index.ToString(), p);
            index++;
        }

        if (resultsDict.Count > 0)
        {
            base1.Add("Maps", resultsDict);
        }

        json = Json.Serialize(base1);

        PlayerPrefs.SetString(PlayerPrefsData.mapsData.ToString(), json);
    }

    /// <summary>
    /// Reads the saved JSON back and applies each entry's Unlocked flag to the map whose id
    /// matches. An entry with no ID is matched against id 0 and one with no Unlocked flag is
    /// treated as false. Ids with no matching map are ignored, and SingleOrDefault throws if two
    /// maps share an id.
    /// </summary>
    public void LoadMapsData()
    {
        if (PlayerPrefs.HasKey(PlayerPrefsData.mapsData.ToString()))
        {
            string json = PlayerPrefs.GetString(PlayerPrefsData.mapsData.ToString());
            Dictionary<string, object> dict = (Dictionary<string, object>)Json.Deserialize(json);

            if (dict.ContainsKey("Maps"))
            {
                Dictionary<string, object> mapData = (Dictionary<string, object>)dict["Maps"];
                foreach (string D in mapData.Keys.ToList())
                {
                    Dictionary<string, object> D1 = (Dictionary<string, object>)mapData[D];
                    int id = 0;
                    bool unlocked = false;

                    if (D1.ContainsKey("ID"))
                    {
                        // Numbers are parsed from their text, so this works whatever numeric type
                        // the JSON parser returned.
                        id = int.Parse(D1["ID"].ToString());
                    }

                    if (D1.ContainsKey("Unlocked"))
                    {
                        // bool.Parse accepts "True" and "False" in any case, which is what a
                        // boolean's ToString produces.
                        unlocked = bool.Parse(D1["Unlocked"].ToString());
                    }

                    var map = Helpers.CharactersData.allMaps.SingleOrDefault(m => m.id == id);

                    if (map != null)
                    {
                        map.Unlocked = unlocked;
                    }
                }
            }
            json = string.Empty;
        }
    }

    /// <summary>
    /// Uses the same layout as SaveMapsToPlayerPrefs, but under the key "Decks" and the decksData
    /// pref.
    /// </summary>
    void SaveDecksToPlayerPrefs()
    {
        string json;
        Dictionary<string, object> base1 = new Dictionary<string, object>();
        Dictionary<string, object> resultsDict = new Dictionary<string, object>();

        int index = 0;
        foreach (Deck deck in Helpers.CharactersData.allDecks)
        {
            Dictionary<string, object> p = new Dictionary<string, object>();

            p["ID"] = deck.id;
            p["Unlocked"] = deck.Unlocked;

            resultsDict.Add(index.ToString(), p);
            index++;
        }

        if (resultsDict.Count > 0)
        {
            base1.Add("Decks", resultsDict);
        }

        json = Json.Serialize(base1);

        PlayerPrefs.SetString(PlayerPrefsData.decksData.ToString(), json);
    }

    /// <summary>
    /// Mirrors LoadMapsData for decks, matching saved entries to allDecks by id.
    /// </summary>
    public void LoadDecksData()
    {
        if (PlayerPrefs.HasKey(PlayerPrefsData.decksData.ToString()))
        {
            string json = PlayerPrefs.GetString(PlayerPrefsData.decksData.ToString());
            Dictionary<string, object> dict = (Dictionary<string, object>)Json.Deserialize(json);

            if (dict.ContainsKey("Decks"))
            {
                Dictionary<string, object> deckData = (Dictionary<string, object>)dict["Decks"];
                foreach (string D in deckData.Keys.ToList())
                {
                    Dictionary<string, object> D1 = (Dictionary<string, object>)deckData[D];
                    int id = 0;
                    bool unlocked = false;

                    if (D1.ContainsKey("ID"))
                    {
                        id = int.Parse(D1["ID"].ToString());
                    }

                    if (D1.ContainsKey("Unlocked"))
                    {
                        unlocked = bool.Parse(D1["Unlocked"].ToString());
                    }

                    var deck = Helpers.CharactersData.allDecks.SingleOrDefault(m => m.id == id);

                    if (deck != null)
                    {
                        deck.Unlocked = unlocked;
                    }
                }
            }
            json = string.Empty;
        }
    }

    // we call this method because we can unlock decks in more than one place
    public void Coins()
    {
        // Refreshes whichever coin label this scene assigned and saves the total.
        txtCoins.text = Constants.COINS.ToString();     // this is for maps decks view
        PlayerPrefs.SetInt(PlayerPrefsData.coins.ToString(), Constants.COINS);
    }

    /// <summary>
    /// Hides the button, shows the rewarded ad and sets Constants.EXTRA_COINS at once. That flag
    /// raises a win to 300 coins and a loss to 75.
    /// </summary>
    public void ExtraCoins(GameObject btn)
    {
        btn.SetActive(false);
        ads.ShowRewardedAds();
        Constants.EXTRA_COINS = true;
    }

    /// <summary>
    /// Hides the button, shows an interstitial ad and sets Constants.REMOVE_BANNER, which makes
    /// Init in a game scene skip the banner request.
    /// </summary>
    public void RemoveBanner(GameObject btn)
    {
        btn.SetActive(false);
        ads.ShowInterstitialAd();
        Constants.REMOVE_BANNER = true;
    }

    public void UnlockFullGame()
    {
    }

    public void RestorePurchases()
    {
        RestoreTransactions();
    }

    /// <summary>
    /// The index comes from the HUD carousel, so it must be read from the same GetAvailableDecks
    /// list that GenerateDecksHud built the carousel from.
    /// </summary>
    public void PlayerHuman()       // should give information to view. do not move character selection logic in view. Called from button (bridge)!
    {
        pnlDeck.SetActive(true); //obligate select deck
        Deck deck = Helpers.CharactersData.GetAvailableDecks()[deckScroll.currentSelectedIndex];
        GameController.instance.game.PlayerHuman(deck.id);
    }

    /// <summary>
    /// Hides the deck chooser and lets the game controller set up an AI player.
    /// </summary>
    public void PlayerAI()
    {
        pnlDeck.SetActive(false);
        GameController.instance.game.PlayerAI();
    }

    /// <summary>
    /// The settings button switches high and medium to low, and low to medium, so it never selects
    /// high; high is reached only from a saved value. The choice is then applied and saved.
    /// </summary>
    private void ChangeGraphicQuality()
    {
        switch (gQuality)
        {
            case GraphicQuality.high:
                gQuality = GraphicQuality.low;
                break;

            case GraphicQuality.medium:
                gQuality = GraphicQuality.low;
                break;

            case GraphicQuality.low:
                gQuality = GraphicQuality.medium;
                break;

            default:
                break;
        }

        SetGraphicQuality();
    }

    /// <summary>
    /// Steps quality down by one level, with low staying low; SetTurn calls this after repeated
    /// slow frames.
    /// </summary>
    private void DegradeGraphicQuality()
    {
        switch (gQuality)
        {
            case GraphicQuality.high:
                gQuality = GraphicQuality.medium;
                break;

            case GraphicQuality.medium:
                gQuality = GraphicQuality.low;
                break;

            case GraphicQuality.low:
                gQuality = GraphicQuality.low;
                break;

            default:
                break;
        }

        SetGraphicQuality();
    }

    /// <summary>
    /// Applies the saved quality, or medium when none is saved. The stored int is cast straight
    /// back to GraphicQuality.
    /// </summary>
    private void CheckGraphicQuality()
    {
        if (PlayerPrefs.HasKey(PlayerPrefsData.graphicQuality.ToString()))
        {
            gQuality = (GraphicQuality)PlayerPrefs.GetInt(PlayerPrefsData.graphicQuality.ToString());
        }
        else
        {
            gQuality = GraphicQuality.medium;
        }

        SetGraphicQuality();
    }

    /// <summary>
    /// Used in the menu scene, where only the label needs updating.
    /// </summary>
    private void DisplayQualityText()
    {
        switch (gQuality)
        {
            case GraphicQuality.high:
                txtGraphicQuality.text = "High";
                break;

            case GraphicQuality.medium:
                txtGraphicQuality.text = "Medium";
                break;

            case GraphicQuality.low:
                txtGraphicQuality.text = "Low";
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// In a game scene, high enables post-processing and FX, medium keeps only FX, and low disables
    /// both. The menu only updates the label. In both cases the value is saved.
    /// </summary>
    private void SetGraphicQuality()
    {
        if (Application.loadedLevel > 0)
        {
            switch (gQuality)
            {
                case GraphicQuality.high:
                    txtGraphicQuality.text = "High";
                    postProfile.enabled = true;

                    if (fx)
                    { fx.SetActive(true); }
                    break;

                case GraphicQuality.medium:
                    txtGraphicQuality.text = "Medium";
                    postProfile.enabled = false;

                    if (fx)
                    { fx.SetActive(true); }
                    break;

                case GraphicQuality.low:
                    txtGraphicQuality.text = "Low";
                    postProfile.enabled = false;

                    if (fx)
                    { fx.SetActive(false); }
                    break;

                default:
                    break;
            }
        }
        else
        {
            DisplayQualityText();
        }


        PlayerPrefs.SetInt(PlayerPrefsData.graphicQuality.ToString(), (int)gQuality);
    }

    /// <summary>
    /// Switches pnlMaps between its maps sub-panel and its decks sub-panel. Only the button that
    /// leads to the hidden sub-panel stays visible.
    /// </summary>
    public void SwitchMapsDecks()
    {
        if (allPanels["pnlMaps"].transform.Find("pnlMaps").gameObject.activeInHierarchy)
        {
            allPanels["pnlMaps"].transform.Find("pnlMaps").gameObject.SetActive(false);     // set inactive maps panel
            allPanels["pnlMaps"].transform.Find("pnlDecks").gameObject.SetActive(true);     // set active decks panel
            allPanels["pnlMaps"].transform.Find("btnSwitchMaps").gameObject.SetActive(true);    // set il eft button enable switching
            allPanels["pnlMaps"].transform.Find("btnSwitchDecks").gameObject.SetActive(false);  // set off this button si we can't not switch it
        }
        else
        {
            allPanels["pnlMaps"].transform.Find("pnlMaps").gameObject.SetActive(true);
            allPanels["pnlMaps"].transform.Find("pnlDecks").gameObject.SetActive(false);
            allPanels["pnlMaps"].transform.Find("btnSwitchMaps").gameObject.SetActive(false);
            allPanels["pnlMaps"].transform.Find("btnSwitchDecks").gameObject.SetActive(true);
        }
    }

    #region Gocha logic
    private void RestoreTransactions()
    {
        // Logs through LogError and then asks the shop to restore purchases.
        Debug.LogError("Unity_View->Call-RestoreTransactions");

        shop.RestoreTransactions();
    }

    /// <summary>
    /// There are two entry points: one takes an item object and one takes a SKU string. Both
    /// purchase a non-consumable through the shop.
    /// </summary>
    private void CallUnlockGame(InAppNonConsumable item)
    {
        Debug.LogError("Unity_View->CallUnlockGame " + item.Sku_item);
        shop.PurchaseNonConsumable(item.Sku_item);
    }

    public void CallUnlockGame(string Sku_item_name)
    {
        Debug.LogError("Unity_View->CallUnlockGame " + Sku_item_name);
        shop.PurchaseNonConsumable(Sku_item_name);
    }

    /// <summary>
    /// The string the shop passes is shown in the success banner and compared with
    /// Constants.SKU_ITEM_UNLOCK; only that SKU unlocks the full game.
    /// </summary>
    private void PurchaseReceived(string purchaseAmount)
    {
        GlobalNotification("Purchase of " + purchaseAmount + " was successfull", true);

        if (purchaseAmount == Constants.SKU_ITEM_UNLOCK)
        {
            UnlockGameResponce();
        }
    }

    /// <summary>
    /// Saves the unlock flag first, so Init repeats this on the next menu load. It then clears the
    /// lock and ad flags, hides and disarms the purchase and ad buttons, and unlocks all maps and
    /// decks. Finally it opens pnlMaps, which still goes through the name check when leaving
    /// pnlMain.
    /// </summary>
    public void UnlockGameResponce()
    {
        PlayerPrefs.SetInt(PlayerPrefsData.unlockedGame.ToString(), 1);
        Constants.GAME_LOCKED = false;
        Constants.HAS_ADS = false;

        allPanels["pnlMaps"].transform.Find("btnRemoveBanner").gameObject.SetActive(false);
        allPanels["pnlMaps"].transform.Find("btnExtraCoins").gameObject.SetActive(false);

        btnBuy.gameObject.SetActive(false);
        btnBuy.onClick.RemoveAllListeners();

        btnRestore.gameObject.SetActive(false);
        btnRestore.onClick.RemoveAllListeners();

        Helpers.CharactersData.UnlockAllMapsAndDecks();

        OpenPanel("pnlMaps");
    }
    #endregion

    /// <summary>
    /// Thanks the player for watching a rewarded ad.
    /// </summary>
    public void RewardedVideoPrize()
    {
        GlobalNotification("Thank You for watching!", true);
    }
}
