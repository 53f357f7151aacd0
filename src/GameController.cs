/*
 * Runs a Ludo-style board game as a scene singleton. Awake picks the map music, pools path
 * markers, and creates the game and view for the chosen gameplay mode. Each turn moves through
 * ChangeState: rolling the dice, picking a soldier, checking its path by following Field.allNext
 * links diceSteps times, then moving it. Arrival handlers pick the next state, and notMyTurn calls
 * EndMyTurn, which advances currentPlayerID and starts the next turn. currentPlayerID,
 * selectedSoldier, selectedField, diceSteps and canPlayAgain are shared by all these calls, so the
 * order in which they are set and read matters. Network and game-over notices are passed on
 * through C# events.
 */
using Photon;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The declaration order red, green, yellow, blue is the seat order: RearangePlayers sorts players
/// by it, and SetNextPlayerTurn cycles through it.
/// </summary>
public enum Turn { red, green, yellow, blue }; //turn player
public class GameController : MonoBehaviour
{
    /// <summary>
    /// Prefab cloned 30 times into spotPool in Awake; the clones mark the fields of a soldier's
    /// path.
    /// </summary>
    public GameObject spot;
    /// <summary>
    /// Selects the Awake branch; when true, level setup, single start and multiplayer start also
    /// require Constants.LOADED_LEVEL &gt; 0.
    /// </summary>
    public bool fromMain = false;
    /// <summary>
    /// Rolled by the human or by InteractAI for AI players; CheckResult gives diceSteps, and
    /// RestartDice resets the dice for the next roll.
    /// </summary>
    public Dice dice;
    /// <summary>
    /// Colour of the player whose turn it is, copied from allPlayers[currentPlayerID] at each turn
    /// start; CheckVictory looks up troops by it.
    /// </summary>
    public Turn whoisPlaing;
    /// <summary>
    /// Searched in order by GetTroopsFromTurn, so if two slots share a colour the first one is
    /// used.
    /// </summary>
    public Troops[] troopSlots;
    /// <summary>
    /// Read from the dice in the chooseCharacter state; path checks walk exactly this many steps,
    /// and a value of 6 gives an extra roll and lets home soldiers enter. At 0 the walks do no
    /// steps and report false.
    /// </summary>
    public int diceSteps = 0;
    /// <summary>
    /// Target field of the current move: the start field when entering from home, or the last path
    /// field set in MoveSoldierToDestination; EndMyTurn clears it.
    /// </summary>
    public Field selectedField;
    /// <summary>
    /// Set whenever a 6 is rolled and cleared only in EndMyTurn, so DestinationReached grants
    /// another roll for the rest of that turn.
    /// </summary>
    public bool canPlayAgain = false;
    /// <summary>
    /// Receives the final field of a successful path walk in most of the success branches.
    /// </summary>
    Field checkSelectedField; //EDITOR
    Soldier checkSelectedSoldier; //EDITOR
    [HideInInspector] public bool timerRunning = false; //used to control tdm
    /// <summary>
    /// Colour given to every Photon player in AddPhotonPlayer.
    /// </summary>
    public Turn selectedChoice = Turn.blue;
    [HideInInspector] public float tdmTimer = -1;

    #region State_Events
    public delegate void EnemyDisconnected(Transform enemy);
    public event EnemyDisconnected enemyDisconnected;
    public delegate void GetTimeReceived(string timeGlobal);
    public event GetTimeReceived onTimeReceived;
    public delegate void DataReceivedFromServer();
    public event DataReceivedFromServer onServerDataReceived;
    public delegate void NewEnemyArived(Transform enemy);
    public event NewEnemyArived enemyArrived;
    #endregion

    /// <summary>
    /// Set by the first GameController to run Awake; a later one does not replace it.
    /// </summary>
    public static GameController instance;//Instance
    
    public Game game;
    public View view;
    /// <summary>
    /// List order is turn order; currentPlayerID indexes it, and NewPlayerAdd and RearangePlayers
    /// replace it with a new list instance.
    /// </summary>
    public List<Player> allPlayers;
    /// <summary>
    /// An inactive spot counts as free; GetSpotsForList activates spots and ShowMyPath(false) is
    /// expected to give them back.
    /// </summary>
    private List<Spot> spotPool = new List<Spot>();
    /// <summary>
    /// Index into allPlayers; EndMyTurn wraps it to 0 past the last player.
    /// </summary>
    public int currentPlayerID = 0; //which player plays
    /// <summary>
    /// The player built from the Photon player whose IsLocal is true.
    /// </summary>
    public Player mePlayer;
    public GameObject MainCamGo { get; set; } // get from PlayrProfileView

    #region GameStarter(game Won)
    public delegate void GameIsFinished(bool endOrStart);//
    public event GameIsFinished onGameIsFinished;//event

    /// <summary>
    /// Raises onGameIsFinished with the given flag, and does nothing when there are no subscribers.
    /// </summary>
    public void GameStopStart(bool isFinished)
    {
        if (onGameIsFinished != null)
        {
            onGameIsFinished(isFinished);
        }
    }//GameIsFinished

    private bool isGameFinished = false;//GameIsFinished
    /// <summary>
    /// The setter raises onGameIsFinished every time it is assigned, even when the value does not
    /// change, and goes through the static instance, so instance must already be set.
    /// </summary>
    public bool IsGameFinished
    {
        get
        {
            return isGameFinished;
        }
        set { isGameFinished = value; //<<<-------- START OVER control
            GameController.instance.GameStopStart(isGameFinished);//GameIsFinished
        }
    }
    #endregion //End GameStarter
    // field register
    private Dictionary<int, Field> allFields = new Dictionary<int, Field>();
    /// <summary>
    /// The first field registered under an id is kept; later registrations with the same id are
    /// ignored.
    /// </summary>
    public void SetField(int id, Field tField)
    {
        if (!allFields.ContainsKey(id))
        {
            allFields.Add(id, tField);
        }
    }
    /// <summary>
    /// Returns null for an id that was never registered.
    /// </summary>
    public Field GetField(int id)
    {
        if (allFields.ContainsKey(id))
        {
            return allFields[id];
        }
        return null;
    }//end of field register
    public Soldier selectedSoldier { get; set; } //Selcted Soldier
    //network maegin
    public int tableNumber = 1;
    private string playerName = string.Empty;
    private bool connected;
    private PlayerDatabase pDatabase;
    public int deckNumber = 0;//just for me

    #region ALWAYS
    /// <summary>
    /// Prepares the scene before any Start: background music for the loaded map, 30 hidden pooled
    /// spots, the singleton, and the game/view pair for Constants.GAMEPLAY.
    /// </summary>
    void Awake()
    {
        if (!fromMain)
        {
            // Levels are numbered from 1, so LOADED_LEVEL 1 reads allMaps[0]; this branch relies
            // on a level of at least 1 having been set by StartLevel.
            Map loadedMap = Helpers.CharactersData.allMaps[Constants.LOADED_LEVEL - 1];
            if (loadedMap != null)
            {
                AudioManager.instance.ChangeBackgroundSound(loadedMap.audioPath);
            }

            for (int i = 0; i < 30; i++)//pooling of spots
            {
                Spot b = Instantiate(spot, spot.transform.position, spot.transform.rotation).GetComponent<Spot>();
                spotPool.Add(b);
                b.gameObject.SetActive(false);
            }
        }
        else
        {
            // From the main scene with no level loaded yet, no spots are pooled and only the menu
            // music plays.
            if(Constants.LOADED_LEVEL > 0)
            {
                Map loadedMap = Helpers.CharactersData.allMaps[Constants.LOADED_LEVEL-1];
                if(loadedMap != null)
                {
                    AudioManager.instance.ChangeBackgroundSound(loadedMap.audioPath);
                }
                
                for (int i = 0; i < 30; i++)//pooling of spots
                {
                    Spot b = Instantiate(spot, spot.transform.position, spot.transform.rotation).GetComponent<Spot>();
                    spotPool.Add(b);
                    b.gameObject.SetActive(false);
                }
            }
            else
            {
                AudioManager.instance.ChangeBackgroundSound("Bards_Solo__1_Min_Harp");
            }
            
        }
        if (instance == null)
        {
            instance = this;
        }
        // Only the LudoStandard case assigns game and view; for the other modes both keep their
        // Inspector values.
        GameObject canvasGO = GameObject.Find("Canvas");
        switch (Constants.GAMEPLAY)
        {
            case Gameplay.LudoStandard://__________________________________________________________
                game = gameObject.AddComponent<LudoStandard>();
                // An existing LudoStandardView child of the Canvas is reused; otherwise the prefab
                // is loaded from Resources, parented to the Canvas, and its sizeDelta and
                // anchoredPosition are zeroed so its rect follows its anchors.
                if (canvasGO.transform.Find("LudoStandardView") == null)
                {
                    GameObject go = (GameObject)Instantiate(Resources.Load("View/LudoStandardView", typeof(GameObject)));
                    go.transform.parent = canvasGO.transform;
                    RectTransform rt = go.GetComponent<RectTransform>();
                    rt.sizeDelta = Vector2.zero;
                    rt.anchoredPosition = Vector2.zero;
                    view = go.GetComponent<LudoStandardView>();
                }
                else
                {
                    view = canvasGO.transform.Find("LudoStandardView").GetComponent<LudoStandardView>();
                }
                break;
            case Gameplay.LudoFight://__________________________________________________________
                break;
            case Gameplay.SnakesAndLaddersStandard://__________________________________________________________
                break;
            case Gameplay.PathBased://__________________________________________________________
                break;
            case Gameplay.PathWorlds://__________________________________________________________
                break;
            case Gameplay.PathRavensburger://__________________________________________________________
                break;
            default:
                break;
        }
    }//fi_sr
    #endregion

    #region INITIALIZATION
    void Start()
    {
        Debug.Log("Start");
    }//fi_sr

    void Update()
    {

    }
    #endregion
    #region CALLS
    /// <summary>
    /// Goes ahead only when the device reports some network reachability and Constants.TEAM_PLAYER
    /// is above 0. When offline it shows a notice; when online with TEAM_PLAYER at 0 or below it
    /// only plays the click.
    /// </summary>
    public void CreateRoomGlobal()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            AudioManager.instance.PlayClick();

            if (Constants.TEAM_PLAYER > 0) //single or more
            {
                PhotonNetworkManager.Instance.ConnectMeToPhoton();
                StartLevel(tableNumber);

            }
        }
        else
        {
            view.GlobalNotification("You must be connected to internet to play with other players",false);
        }

    }
    
    /// <summary>
    /// Stores the level in both tableNumber and Constants.LOADED_LEVEL, which the next scene's
    /// Awake reads, before showing the splash.
    /// </summary>
    public void StartLevel(int level)
    {
        tableNumber = level;
        Splash._splashInstance.gameObject.SetActive(true);
        Constants.LOADED_LEVEL = level;
        Splash._splashInstance.StartSplash(level);
    }

    /// <summary>
    /// Same as CreateMultiplayerGame: connects to Photon and then starts the level at tableNumber.
    /// </summary>
    public void CreateDeathMatch()//for kill all catch
    {
        AudioManager.instance.PlayClick();

        PhotonNetworkManager.Instance.ConnectMeToPhoton();
        StartLevel(tableNumber);//hard core death 
    }

    /// <summary>
    /// Starts the level without connecting to Photon.
    /// </summary>
    public void CreateSinglePlayerGame()
    {
        AudioManager.instance.PlayClick();
        StartLevel(tableNumber);

    }

    public void CreateMultiplayerGame()
    {
        AudioManager.instance.PlayClick();

        PhotonNetworkManager.Instance.ConnectMeToPhoton();
        StartLevel(tableNumber);
    }

    //Clients and server
    //
    //for scene
    public void DataReceivedFromServerOnJoin()
    {
        // Raises onServerDataReceived if anyone has subscribed.
        if (onServerDataReceived != null) onServerDataReceived();
    }

    //server funcs
    public void InitializeServer()//called one time from ClientStart
    {
        // If the static manager is not set, it is looked up on the object tagged "Multiplayer",
        // and the PlayerDatabase is cached from that same object.
        if (PhotonNetworkManager.Instance == null)
        {
            PhotonNetworkManager.Instance = GameObject.FindGameObjectWithTag("Multiplayer")
                .GetComponent<PhotonNetworkManager>();
        }
        if (pDatabase == null)
        {
            pDatabase = PhotonNetworkManager.Instance.GetComponent<PlayerDatabase>();
        }
        Debug.Log("pDatabase je nadjen");

        pDatabase.InitializeMeAsServer();// server checking

    }

    //client funcs
    //called from photon netwoek manager
    public void ClientPhotonJoinRoom()//my ich, this is for Photon
    {
        // The room was joined from the menu; its players are added to this scene's controller.
        foreach (PhotonPlayer photonPlayer in PhotonNetwork.playerList)
        {
            AddPhotonPlayer(photonPlayer);
        }
    }

    void OnFailedToConnect(NetworkConnectionError error)
    {
        Debug.Log("Could not connect to server: " + error); 
    }

    /// <summary>
    /// Unity legacy networking callbacks; they only keep the connected flag up to date.
    /// </summary>
    void OnConnectedToServer() 
    {
        connected = true;
        
    }

    void OnDisconnectedFromServer()
    {
        connected = false;
        
    }

    //client calls
    public void JustEnteredRoomOnJoin()//call dir rpc other clients that someone join and server data is arived
    {
        // Same lookup of the network manager and PlayerDatabase as InitializeServer, so either
        // method can run first.
        if (PhotonNetworkManager.Instance == null)
        {
            PhotonNetworkManager.Instance = GameObject.FindGameObjectWithTag("Multiplayer")
                .GetComponent<PhotonNetworkManager>();
        }
        if (pDatabase == null)
        {
            pDatabase = PhotonNetworkManager.Instance.GetComponent<PlayerDatabase>();
        }

        Deck myDeck = Helpers.CharactersData.GetDeckById(Helpers.CharactersData.myDeckID);
        
        for (int i = 0; i < myDeck.characters.Length; i++)
        {
            
        }
    }//end of 

    public void ServerAllowedJoin(NetworkPlayer netPlayer)
    {
    }

    //RPC server call
    public void PlayerArrived(string netViewID)//all RPC from server
    {
    }//end of PlayerArrived

    /// <summary>
    /// Players the disconnected.
    /// </summary>
    /// <param name="discoPlayer">Disco player.</param>
    public void PlayerDisconnected(NetworkPlayer discoPlayer)
    {
        if (Network.connections.Length > 7 &&
            Network.connections.Length < 10)
        {

        }

    }//end of PlayerDisconnected

    //RPC event
    public void PlayerLeaved(Transform enemy)//call dir rpc other clients that someone left and no data needed
    {
        // Passes the departed player's transform to enemyDisconnected subscribers, if any.
        if (enemyDisconnected != null) enemyDisconnected(enemy);
        
        
    }

    public void RefreshPlayers()
    {
    }
    #endregion

    #region EVENT RESPONSE Stop Server
    public void StopGameOverNetwork()
    {
        // Goes through the IsGameFinished setter, so onGameIsFinished(true) is raised.
        IsGameFinished = true;
    }//end ofGO
    #endregion

    #region M S G
    public void SendMessageToOthers(string mess)
    {
        // Shows the message through the local view's global notification with its flag set to
        // true.
        view.GlobalNotification(mess, true);
    }
   
    /// <summary>
    /// Gets the rank from points.
    /// </summary>
    /// <returns>The rank from points.</returns>
    /// <param name="points">Points.</param>
    public string GetRankFromPoints(int points)
    {
        // Returns the same rank whatever the points value.
        return "general";
    }

    #endregion
    //----------------------
    #region MEMBERS SETUP
    /// <summary>
    /// Sets the team members.
    /// </summary>
    public void SetTeamMembers()
    {
      
    }
    #endregion

    #region Game Loop
    /// <summary>
    /// Central state switch. In network play the state is first sent through PhotonNetworkManager,
    /// then stored on the current player before the state's action runs. Actions can call
    /// ChangeState again (for example chooseCharacter leading to inCharacterMove), so the nested
    /// call finishes first. The final SetDiceLayer of the outer call then sees the state the inner
    /// call left.
    /// </summary>
    public void ChangeState(MyState state)
    {
        if(!Constants.SINGLE)
            PhotonNetworkManager.Instance.ChangeState(state);

        allPlayers[currentPlayerID].myState = state;
        switch (allPlayers[currentPlayerID].myState)
        {
            // An AI player rolls on its own; a human has to click the dice, which SetDiceLayer
            // makes clickable in this state.
            case MyState.clickToSpinDice:
                view.Hints();
                if (allPlayers[currentPlayerID].IsAI)
                {
                    instance.dice.InteractAI();
                }
                break;
            case MyState.diceSpining:
                view.Hints();
                break;
            case MyState.chooseCharacter:
                // The roll is read before RestartDice so that diceSteps holds this roll for the
                // soldier choice and path checks that follow.
                diceSteps = dice.CheckResult();
                view.Hints();
                dice.RestartDice();
                // single mode
                if (allPlayers[currentPlayerID].IsAI)
                {
                    ChooseSoldierAI();
                }
                else
                {
                    ChooseSoldierMe();
                }
                break;
            // For a human the selected soldier's path is recomputed and shown, and the move waits
            // for the player to pick the destination. An AI picks and moves at once.
            case MyState.chooseDestination:
                view.Hints();
                if (!allPlayers[currentPlayerID].IsAI)
                {
                    if (selectedSoldier != null && FieldStepsFromFieldCheck())
                    {
                        selectedSoldier.ShowMyPath(true);
                    }
                }
                else
                {
                    // AI
                    ChooseAiCharacter();
                }
                break;
            case MyState.inCharacterMove:
                view.Hints();
                // MoveSoldierToDestination needs the path stored earlier by a path check or by a
                // start-field entry.
                MoveSoldierToDestination();
                dice.RestartDice();
                break;
            case MyState.notMyTurn:
                // EndMyTurn moves to the next player and starts their turn from inside this call.
                EndMyTurn();
                break;
            default:
                break;
        }
        SetDiceLayer();
    }

    /// <summary>
    /// AI soldier choice after a roll. A player who has not entered the game gets three tries to
    /// roll a 6. With a 6, soldiers[0] is placed on the start field and moved. Example with rolls
    /// 2, 4, 5: FirstTimeCounter goes to 1 and the AI rolls again, then to 2 and it rolls again,
    /// then to 3, which resets it to 0 and ends the turn. A player already in the game goes to
    /// ChooseAiCharacter.
    /// </summary>
    private void ChooseSoldierAI()
    {
        if (diceSteps == 6)
        {
            canPlayAgain = true;
            
        }
        if (!allPlayers[currentPlayerID].EnteredGame)
        {
            if (diceSteps == 6)
            {
                allPlayers[currentPlayerID].FirstTimeCounter = 3;
                allPlayers[currentPlayerID].EnteredGame = true;

                selectedSoldier = allPlayers[currentPlayerID].soldiers[0];
                selectedField = GetTroopsFromTurn(allPlayers[currentPlayerID].turnColor).startField;
                selectedSoldier.SetAllFieldsInPath(new List<Field>(1){selectedField});
                selectedSoldier.ShowMyPath(true);
                ChangeState(MyState.inCharacterMove);
            }
            else
            {
                allPlayers[currentPlayerID].FirstTimeCounter ++;
                // The state is written directly rather than through ChangeState, so no network
                // forward happens here; the reroll comes from the InteractAI call below.
                allPlayers[currentPlayerID].myState = MyState.clickToSpinDice;
                view.Hints();
                if (allPlayers[currentPlayerID].FirstTimeCounter < 3)
                {
                    canPlayAgain = true;
                    dice.InteractAI();
                }
                else
                {
                    // Cleared before ChangeState moves on to the next player, as for a human.
                    allPlayers[currentPlayerID].FirstTimeCounter = 0;
                    ChangeState(MyState.notMyTurn);
                }
            }
            // After a 6 the counter is set to 3 only as a marker and is cleared here, so any later
            // count starts from 0.
            if (allPlayers[currentPlayerID].FirstTimeCounter == 3)
            {
                allPlayers[currentPlayerID].FirstTimeCounter = 0;
            }
        }
        else
        {
            ChooseAiCharacter();
        }
    }

    /// <summary>
    /// Checks if any soldier can be played
    /// </summary>
    bool CheckIfAnySoldierCanPlay()
    {
        
        List<Soldier> canSoldierPlay = new List<Soldier>();
        for (int i = 0; i < allPlayers[currentPlayerID].soldiers.Length; i++)
        {
            if (allPlayers[currentPlayerID].soldiers[i].posOnField != PosOnField.inHome)
            {
                if (FieldStepsFromFieldCheck(allPlayers[currentPlayerID].soldiers[i]))
                {
                    canSoldierPlay.Add(allPlayers[currentPlayerID].soldiers[i]);
                }
            }
            else if (diceSteps == 6)
            {
                // Owner is compared with soldiers[0]'s owner index, so an enemy on the start field
                // does not block entry but an own soldier does.
                if (GetTroopsFromTurn(allPlayers[currentPlayerID].turnColor).startField.Owner == null ||
                    GetTroopsFromTurn(allPlayers[currentPlayerID].turnColor).startField.Owner.playerOwnerIdInList
                    != allPlayers[currentPlayerID].soldiers[0].playerOwnerIdInList)
                {
                    canSoldierPlay.Add(allPlayers[currentPlayerID].soldiers[i]);
                }
            }
        }

        if (canSoldierPlay.Count == 0)//time elapsed
        {
            //next player
            return false;
        }
        return true;
    }
        //reached poss
    //reset the querry     
    public void SoldierReachedDestination()
    {
        ChangeLayerOnAllCharactersToDefault();

        if (selectedSoldier.unitField.fieldPlace == PosOnField.inDestination
               && AllReachedDestination())
        {
         
            CheckVictory();

            Debug.LogError(" pobedio je igrac sa bojom " + allPlayers[currentPlayerID].turnColor.ToString());
            return;
        }
        //end of vinner

        if (selectedField == GetTroopsFromTurn(allPlayers[currentPlayerID].turnColor).startField)
        {
            selectedField = null;//restart and setup
            ChangeState(MyState.clickToSpinDice);
        }
        else if (diceSteps == 6)
        {
            ChangeState(MyState.clickToSpinDice);
        }
        else
        {
            ChangeState(MyState.notMyTurn);
        }

    }//end fo reached dest

    /// <summary>
    /// Acts only when the troops of whoisPlaing have their end slots filled. An AI winner shows the
    /// lose screen and a human winner shows the win screen, each with its own music.
    /// </summary>
    public void CheckVictory()
    {
        if (GetTroopsFromTurn(whoisPlaing).IsVinning_EndSlotsOcupied())
        {
            if (allPlayers[currentPlayerID].IsAI)
            {
                view.LooseScreen();
                AudioManager.instance.ChangeBackgroundSound("Battle_Lost__6s");
            }
            else
            {
                view.VinningScreen();
                AudioManager.instance.ChangeBackgroundSound("Final_Glorious_Triumph__10s");
            }
        }
    }

    /// <summary>
    /// True only when every soldier's current field is a destination field; an empty soldier array
    /// also gives true.
    /// </summary>
    bool AllReachedDestination()
    {
        for (int i = 0; i < allPlayers[currentPlayerID].soldiers.Length; i++)
        {
            if (allPlayers[currentPlayerID].soldiers[i].unitField.fieldPlace !=
                PosOnField.inDestination)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Human counterpart of ChooseSoldierAI with the same three tries for a 6. After the 6 it only
    /// marks the player as entered and leaves the choice of soldier to the player. For a player
    /// already in the game, the turn ends at once when CheckIfAnySoldierCanPlay finds no legal
    /// move; otherwise it waits for input.
    /// </summary>
    private void ChooseSoldierMe()
    {
        if (diceSteps == 6)
        {
            canPlayAgain = true;
            
        }
        if (!allPlayers[currentPlayerID].EnteredGame)
        {
            if (allPlayers[currentPlayerID].FirstTimeCounter < 3)
            {
                if (diceSteps == 6)
                {
                    allPlayers[currentPlayerID].FirstTimeCounter = 3;
                    allPlayers[currentPlayerID].EnteredGame = true;
                }
                else
                {
                    allPlayers[currentPlayerID].FirstTimeCounter++;
                    if (allPlayers[currentPlayerID].FirstTimeCounter < 3)
                    {
                        // Written directly, as in the AI branch, so the human simply clicks the
                        // dice again for the next try.
                        allPlayers[currentPlayerID].myState = MyState.clickToSpinDice;
                        view.Hints();
                    }
                    else
                    {
                        allPlayers[currentPlayerID].FirstTimeCounter = 0;
                        ChangeState(MyState.notMyTurn);
                    }
                }
            }
            else
            {
            }
            if (allPlayers[currentPlayerID].FirstTimeCounter == 3)
            {
                allPlayers[currentPlayerID].FirstTimeCounter = 0;
            }
        }
        else if (!CheckIfAnySoldierCanPlay())
        {
            //next possition
            ChangeState(MyState.notMyTurn);
        }
    }

    /// <summary>
    /// Chooses a random playable soldier for the AI
    /// </summary>
    private void ChooseAiCharacter()
    {
        List<Soldier> canSoldierPlay = new List<Soldier>();
        for (int i = 0; i < allPlayers[currentPlayerID].soldiers.Length; i++)
        {
            if (allPlayers[currentPlayerID].soldiers[i].posOnField != PosOnField.inHome)
            {
                if (FieldStepsFromFieldCheck(allPlayers[currentPlayerID].soldiers[i]))
                {
                    canSoldierPlay.Add(allPlayers[currentPlayerID].soldiers[i]);
                }
            }
            else if (diceSteps == 6)
            {
                if (GetTroopsFromTurn(allPlayers[currentPlayerID].turnColor).startField.Owner == null ||
                    GetTroopsFromTurn(allPlayers[currentPlayerID].turnColor).startField.Owner.playerOwnerIdInList
                    != allPlayers[currentPlayerID].soldiers[0].playerOwnerIdInList)
                {
                    canSoldierPlay.Add(allPlayers[currentPlayerID].soldiers[i]);
                }
            }
        }

        if (canSoldierPlay.Count == 0)//time elapsed
        {
            ChangeState(MyState.notMyTurn);
            return;
        }
        selectedSoldier = canSoldierPlay[Random.Range(0, canSoldierPlay.Count)];
        if (selectedSoldier != null)
        {
            if (selectedSoldier.posOnField != PosOnField.inHome)
            {
                // This overload walks the path again and stores it on the soldier. Its rules for
                // occupied fields differ from the filtering walk, so it can still fail, and then
                // the turn ends.
                if (FieldStepsFromFieldCheck())
                {
                    selectedSoldier.ShowMyPath(true);//this is in state
                    ChangeState(MyState.inCharacterMove);
                }
                else//last not allowed
                {
                    ChangeState(MyState.notMyTurn);
                }
            }
            else//first move for all margin
            {
                // A soldier at home gets a one-field path to its colour's start field.
                selectedField = GetTroopsFromTurn(allPlayers[currentPlayerID].turnColor).startField;
                selectedSoldier.SetAllFieldsInPath(new List<Field>(1) { selectedField });
                selectedSoldier.ShowMyPath(true);
                ChangeState(MyState.inCharacterMove);
            }
        }
        else
        {
            ChangeState(MyState.notMyTurn);
        }
    }
    /// <summary> 
    /// AI just for testing 
    /// </summary>
    public void ChooseSoldierForAI()
    {
        Soldier[] allSoldier = allPlayers[currentPlayerID].soldiers;
        for (int i = 0; i < allSoldier.Length; i++)
        {
            if (allSoldier[i].posOnField == PosOnField.inField)
            {
            }
        }
    }

    /// <summary>
    /// Checks whether the soldier can move by the dice steps
    /// </summary>
    /// <param name="oneSoldier"></param>
    /// <returns></returns>
    public bool FieldStepsFromFieldCheck(Soldier oneSoldier)
    {
        Field tmpFi = oneSoldier.unitField; //soldier current field 
        List<Field> fieldsInPath = new List<Field>();
        for (int i = 0; i < diceSteps; i++)
        {
            if (tmpFi.allNext == null || tmpFi.allNext.Length == 0)
            {
                return false;
            }
            if (!tmpFi.switcher)
            {
                tmpFi = tmpFi.allNext[0];
                if (!tmpFi.populated ||
                    tmpFi.Owner.playerOwnerIdInList != oneSoldier.playerOwnerIdInList)
                {
                    fieldsInPath.Add(tmpFi);
                    if (i == diceSteps - 1)
                    {
                        checkSelectedField = tmpFi;   //EDITOR
                        return true;//can be 
                    }
                }
            }
            else
            {
                bool isDestField = false;
                bool destFieldFound = false;
                // If several branches lead into destination fields, the first one belonging to
                // this colour wins, and destFieldFound stops both loops.
                for (int z = 0; z < tmpFi.allNext.Length; z++)
                {
                    if (destFieldFound)
                    {
                        break;
                    }
                    //loop 1
                    if (tmpFi.allNext[z].fieldPlace == PosOnField.inDestination) //choice detect
                    {
                        //loop 2
                        for (int j = 0; j < GetTroopsFromTurn(allPlayers[currentPlayerID].turnColor).destinationFields.Length; j++)
                        {
                            if (tmpFi.allNext == null)
                            {
                                return true;//can be our
                            }
                            if (destFieldFound)
                            {
                                break;
                            }
                            if (IsMyDestinationFields(tmpFi.allNext[z]))//this case do not send
                            {
                                isDestField = true;
                                tmpFi = tmpFi.allNext[z];
                                destFieldFound = true;
                                fieldsInPath.Add(tmpFi);

                                if (i == diceSteps - 1)
                                {
                                    if (!tmpFi.populated ||
                                        tmpFi.Owner.playerOwnerIdInList != oneSoldier.playerOwnerIdInList)
                                    {
                                        checkSelectedField = tmpFi;
                                        return true;//can be 
                                    }
                                }
                            }
                        }//for 2
                    }
                }
                //end loop 1
                if (!isDestField)
                {
                    tmpFi = tmpFi.allNext[0];
                    if (!tmpFi.populated ||
                        tmpFi.Owner.playerOwnerIdInList != oneSoldier.playerOwnerIdInList)
                    {
                        fieldsInPath.Add(tmpFi);
                        if (i == diceSteps - 1)
                        {
                            checkSelectedField = tmpFi;   //EDITOR
                            return true;//can be
                        }
                    }
                }
            }
        }
        return false;
    }//fi_fsffc

    /// <summary>
    /// Checks the path of the selected soldier and sets it
    /// </summary>
    /// <returns></returns>
    public bool FieldStepsFromFieldCheck()
    {
        //before setting all paths off
        TurnAllSpotsExcludeSelected();
        //
        Field tmpFi = selectedSoldier.unitField; //soldier current field 
        List<Field> fieldsInPath = new List<Field>();
        for (int i = 0; i < diceSteps; i++)
        {
            if (tmpFi.allNext == null || tmpFi.allNext.Length == 0)
            {
                return false;
            }
            if (!tmpFi.switcher)
            {
                tmpFi = tmpFi.allNext[0];
                if (!tmpFi.populated)
                {
                    fieldsInPath.Add(tmpFi);
                    if (i == diceSteps - 1)
                    {
                        checkSelectedField = tmpFi;   //EDITOR
                        selectedSoldier.SetAllFieldsInPath(fieldsInPath);
                        return true;//can be 
                    }
                }
                else
                {
                    //last step to kill enemy
                    if (tmpFi.Owner.playerOwnerIdInList != selectedSoldier.playerOwnerIdInList)
                    {
                        if (i == diceSteps - 1)
                        {
                            fieldsInPath.Add(tmpFi);
                            checkSelectedField = tmpFi;   //EDITOR
                            selectedSoldier.SetAllFieldsInPath(fieldsInPath);
                            return true;//can be 
                        }

                    }
                }
            }
            else
            {
                bool isDestField = false;
                bool destFieldFound = false;
                for (int z = 0; z < tmpFi.allNext.Length; z++)
                {
                    if (destFieldFound)
                    {
                        break;
                    }
                    //loop 1
                    if (tmpFi.allNext[z].fieldPlace == PosOnField.inDestination) //choice detect
                    {
                        //loop 2
                        for (int j = 0; j < GetTroopsFromTurn(allPlayers[currentPlayerID].turnColor).destinationFields.Length; j++)
                        {
                            if (tmpFi.allNext == null)
                            {
                                return true;//can be our
                            }
                            if (destFieldFound)
                            {
                                break;
                            }
                            if (IsMyDestinationFields(tmpFi.allNext[z]))//this case do not send
                            {
                                isDestField = true;
                                tmpFi = tmpFi.allNext[z];
                                destFieldFound = true;
                                fieldsInPath.Add(tmpFi);
                                //
                                if (i == diceSteps - 1)
                                {
                                    if (!tmpFi.populated ||
                                        tmpFi.Owner.playerOwnerIdInList != selectedSoldier.playerOwnerIdInList)
                                    {
                                        // On this branch the accepted field is stored in
                                        // selectedField rather than checkSelectedField.
                                        selectedField = tmpFi;                                      
                                        selectedSoldier.SetAllFieldsInPath(fieldsInPath);
                                        return true;//can be 
                                    }
                                }
                            }
                        }//for 2
                    }
                }
                //end loop 1
                if (!isDestField)
                {
                    tmpFi = tmpFi.allNext[0];
                    if (!tmpFi.populated)
                    {
                        fieldsInPath.Add(tmpFi);
                        if (i == diceSteps - 1)
                        {
                            checkSelectedField = tmpFi;   //EDITOR
                            selectedSoldier.SetAllFieldsInPath(fieldsInPath);
                            return true;//can be
                        }
                    }
                    else
                    {
                        if (tmpFi.Owner.playerOwnerIdInList != selectedSoldier.playerOwnerIdInList)
                        {
                            if (i == diceSteps - 1)
                            {
                                fieldsInPath.Add(tmpFi);
                                checkSelectedField = tmpFi;   //EDITOR
                                selectedSoldier.SetAllFieldsInPath(fieldsInPath);
                                return true;//can be 
                            }
                        }
                    }
                }
            }
        }
        return false;
    }//fi_fsffc

    /// <summary>
    /// Compares by reference against the destination fields of the current player's colour, not the
    /// colour of any particular soldier.
    /// </summary>
    bool IsMyDestinationFields(Field tmpField)
    {
        for (int i = 0; i < GetTroopsFromTurn(allPlayers[currentPlayerID].turnColor).destinationFields.Length; i++)
        {
            if (GetTroopsFromTurn(allPlayers[currentPlayerID].turnColor).destinationFields[i] == tmpField)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Entry from home for the selected soldier. It works when selectedField is already the start
    /// field or when the roll is a 6. In any other case nothing changes and the player must choose
    /// again.
    /// </summary>
    public void SelectedSoldierInHouse()
    {
        Troops mytroops = GetTroopsFromTurn(allPlayers[currentPlayerID].turnColor);
        // The soldier is moved at once only when every soldier of this player is still at home.
        // Otherwise the path is shown, and the move waits for the destination choice (a tap on the
        // spot).
        if (selectedField == mytroops.startField)
        {
            selectedSoldier.SetAllFieldsInPath(new List<Field>(1) { selectedField });
            selectedSoldier.ShowMyPath(true);

            bool start = true;
            for (int i = 0; i < allPlayers[currentPlayerID].soldiers.Length; i++)
            {
                if (allPlayers[currentPlayerID].soldiers[i].posOnField != PosOnField.inHome)
                {
                    start = false;
                    break;
                }
            }
            ChangeState(start ? MyState.inCharacterMove : MyState.chooseDestination);
        }
        else if (diceSteps == 6)
        {
            selectedField = mytroops.startField;
            selectedSoldier.SetAllFieldsInPath(new List<Field>(1) { selectedField });
            selectedSoldier.ShowMyPath(true);

            bool start = true;
            for (int i = 0; i < allPlayers[currentPlayerID].soldiers.Length; i++)
            {
                if (allPlayers[currentPlayerID].soldiers[i].posOnField != PosOnField.inHome)
                {
                    start = false;
                    break;
                }
            }
            ChangeState(start ? MyState.inCharacterMove : MyState.chooseDestination);
        }
    }//fi_SIIH

    private void SetSoldierToStart()
    {
    }
    private void GiveMeTheBestSoldierSolutionAI()
    {


    }
    private void SheckPosition(Soldier solder)
    {
        Field tmFi = solder.unitField;
        for (int i = 0; i < diceSteps; i++)
        {

            Field[] previus = tmFi.allNext;
            for (int next = 0; next < previus.Length; next++)
            {
                //check diceSteps 
                if (IsFieldOccupied(previus[next]) == FieldOccupied.destinationField)
                {

                }
            }
        }
    }

    FieldOccupied IsFieldOccupied(Field oneField)
    {

        return FieldOccupied.none;
    }


    /// <summary>
    /// Requires selectedSoldier to have a non-empty fieldsOnPath; the last path field becomes
    /// selectedField before the move starts.
    /// </summary>
    public void MoveSoldierToDestination()
    {
        TurnAllSpotsExcludeSelected();

        selectedField = selectedSoldier.fieldsOnPath[selectedSoldier.fieldsOnPath.Count - 1];
        selectedSoldier.MoveUnit(selectedField);//path
    }

    /// <summary>
    /// Another roll follows whenever a 6 was rolled at any point this turn, because canPlayAgain
    /// stays set until EndMyTurn.
    /// </summary>
    public void DestinationReached()
    {
        if (canPlayAgain)
        {
            ChangeState(MyState.clickToSpinDice);
        }
        else
        {
            ChangeState(MyState.notMyTurn);
        }
    }//ReachedDest


    /// <summary>
    /// Soldier layers are changed before currentPlayerID moves on, because these helpers act on the
    /// current player's soldiers. Example with 4 players: id 3 becomes 4, which wraps to 0.
    /// </summary>
    private void EndMyTurn()//Try new player
    {
        ChangeLayerOnAllCharactersToIgnoreRaycast();
        allPlayers[currentPlayerID].myState = MyState.notMyTurn;
        //
        selectedSoldier = null; 
        selectedField = null;

        currentPlayerID++;
        canPlayAgain = false;//last move check

        if (currentPlayerID >= allPlayers.Count)
        {
            currentPlayerID = 0;
        }

        whoisPlaing = allPlayers[currentPlayerID].turnColor;
        CurrentTurn();
    }//fi_EMT


    /// <summary>
    /// Moves whoisPlaing one colour along red, green, yellow, blue, wrapping to red, whether or not
    /// anyone plays that colour. Returns whether a player holds the new colour.
    /// </summary>
    bool SetNextPlayerTurn()
    {
        bool nextTurnExists = false;

        switch (instance.whoisPlaing)
        {
            case Turn.red:
                if (HasPlayerFromTurn(Turn.green))
                {
                    nextTurnExists = true;
                }
                instance.whoisPlaing = Turn.green;
                break;
            case Turn.green:
                if (HasPlayerFromTurn(Turn.yellow))
                {
                    nextTurnExists = true;
                }
                instance.whoisPlaing = Turn.yellow;
                break;
            case Turn.yellow:
                if (HasPlayerFromTurn(Turn.blue))
                {
                    nextTurnExists = true;
                }
                instance.whoisPlaing = Turn.blue;
                break;
            case Turn.blue:
                if (HasPlayerFromTurn(Turn.red))
                {
                    nextTurnExists = true;
                }
                instance.whoisPlaing = Turn.red;
                break;
            default:
                break;
        }
        return nextTurnExists;
    }//fi_SNT


    /// <summary>
    /// Starts the turn of allPlayers[currentPlayerID], shows the turn in the view, and puts that
    /// player's soldiers back on the Default layer.
    /// </summary>
    private void CurrentTurn()
    {
        if (allPlayers[currentPlayerID].IsAI)
        {
            // Layer 2 is Unity's built-in Ignore Raycast layer. ChangeState ends with
            // SetDiceLayer, which sets the dice layer again from the new state.
            dice.gameObject.layer = 2;//dice interact
            ChangeState(MyState.clickToSpinDice);
        }
        else
        {
            dice.gameObject.layer = 0;
            ChangeState(MyState.clickToSpinDice);//always now
            dice.RestartDice();
        }
        view.SetTurn();
        ChangeLayerOnAllCharactersToDefault();

    }//fi_ct

    /// <summary>
    /// The dice stays on Default (layer 0) only while waiting for a roll and is on Ignore Raycast
    /// (layer 2) otherwise, so clicks reach it only when a roll is due.
    /// </summary>
    private void SetDiceLayer()
    {
        switch (allPlayers[currentPlayerID].myState)
        {
            case MyState.clickToSpinDice:
                
                dice.gameObject.layer = 0;
                break;
            default:
                dice.gameObject.layer = 2;
                break;
        }
    }//fi_sdl

    #region SinglePlayerGameStartLevelFunctional
    /// <summary>
    /// Shows the single-player game view only in single mode; from the main scene a level must also
    /// be loaded.
    /// </summary>
    public void StartSinglePlay()
    {
        if (fromMain)
        {
            if(Constants.LOADED_LEVEL > 0 && Constants.SINGLE)
            {
                view.StartGameViewSingle();
            }
           
        }
        else
        {
            
            if (Constants.SINGLE)
            {
                view.StartGameViewSingle();
            }
        }
    }//fi_ssp
    #endregion
    #region  MultiPlayerGameStartLevelFunctional
    /// <summary>
    /// Lets the game set up the level for multiplayer, shows the game view and starts the turn of
    /// allPlayers[currentPlayerID].
    /// </summary>
    public void StartMultiPlay()
    {
        if (fromMain)
        {
            if(Constants.LOADED_LEVEL > 0)
            {
                game.MultiplayerStartLevel();
                view.StartGameViewSingle();

                CurrentTurn();
            }
          
        }
        else
        {
            
            game.MultiplayerStartLevel();
            view.StartGameViewSingle();

            CurrentTurn();
        }
    }//fi_smp
    #endregion


    #endregion

    /// <summary>
    /// Gets pooled spots for the fields in the path.
    /// </summary>
    //paths
    public List<Spot> GetSpotsForList(List<Field> soldierFieldsInPath)
    {
        List<Spot> spotsForList = new List<Spot>();
        for (int i = 0; i < soldierFieldsInPath.Count; i++)
        {
            Spot oneSpot = spotPool.FirstOrDefault(g => g.gameObject.activeInHierarchy == false);
            if (oneSpot != null)
            {
                oneSpot.transform.position = soldierFieldsInPath[i].transform.position;
                oneSpot.gameObject.SetActive(true);

                spotsForList.Add(oneSpot);
            }
        }
        return spotsForList;
    }

    /// <summary>
    /// Hides the paths of all the current player's soldiers.
    /// </summary>
    public void TurnAllSpots()
    {
        for (int i = 0; i < allPlayers[currentPlayerID].soldiers.Length; i++)
        {
            allPlayers[currentPlayerID].soldiers[i].ShowMyPath(false);
        }
    }

    /// <summary>
    /// Hides every other soldier's path and keeps the selected one; does nothing when no soldier is
    /// selected.
    /// </summary>
    public void TurnAllSpotsExcludeSelected()
    {
        if (selectedSoldier != null)
        {
            for (int i = 0; i < allPlayers[currentPlayerID].soldiers.Length; i++)
            {
                if (allPlayers[currentPlayerID].soldiers[i] != selectedSoldier)
                {
                    allPlayers[currentPlayerID].soldiers[i].ShowMyPath(false);
                }
            }
        }
    }

    public void TurnOffSpotsForSelected()
    {
        if (selectedSoldier != null)
        {
            for (int i = 0; i < allPlayers[currentPlayerID].soldiers.Length; i++)
            {
                if (allPlayers[currentPlayerID].soldiers[i] == selectedSoldier)
                {
                    allPlayers[currentPlayerID].soldiers[i].ShowMyPath(false);
                }
            }
        }
    }

    //paths
    public void RestartSoldier(Soldier oneUnit) //To startpoint
    {
        // The soldier's playerOwnerIdInList is used as an index into allPlayers, so it must match
        // that player's position in the list.
        GetTroopsFromTurn(allPlayers[oneUnit.playerOwnerIdInList].turnColor).RestartSoldier(oneUnit);
    }
    #region solo play

    /// <summary>
    /// Adds or updates a player in the setup screen, switching the troop's AI or human marker to
    /// match. If the colour already exists, only IsAI changes; otherwise the player is appended.
    /// With 2 or 3 players the play button appears, and the fourth player starts the game at once;
    /// a single player changes nothing.
    /// </summary>
    public void NewPlayerAdd(Player tPlayer) //added or modified
    {
        //add or edit
        view.ClosePlayerChoiceCreated();
        //edit
        Troops myTroop = GetTroopsFromTurn(tPlayer.turnColor);
        myTroop.choice.ai.SetActive(tPlayer.IsAI);
        myTroop.choice.human.SetActive(!tPlayer.IsAI);

        bool isEdit = false;
        int indx = 0;
        for (int i = 0; i < allPlayers.Count; i++)
        {
            if (allPlayers[i].turnColor == tPlayer.turnColor)
            {
                isEdit = true;
                indx = i;
                break;
            }
        }
        if (isEdit)
        {
            allPlayers[indx].IsAI = tPlayer.IsAI;
        }
        else
        {
            // allPlayers is replaced by a new list, so code holding the old list reference does
            // not see the new player.
            List<Player> playersCopy = new List<Player>(allPlayers);
            playersCopy.Add(tPlayer);
            allPlayers = new List<Player>();
            for (int i = 0; i < playersCopy.Count; i++)
            {
                allPlayers.Add(playersCopy[i]);
            }
        }
        //start
        if (allPlayers.Count > 1)
        {
            if (allPlayers.Count < 4)
            {
                view.ShowPlayButton(true);
            }
            else
            {
                StartSingleAfterChoice();
            }
        }
    }//fi_np
    #endregion
    #region Soldiers
    /// <summary>
    /// Gets the troops.
    /// </summary>
    /// <returns>The troops.</returns>
    /// <param name="trn">Turn color.</param>
    public Troops GetTroopsFromTurn(Turn trn)
    {
        for (int i = 0; i < troopSlots.Length; i++)
        {
            if (troopSlots[i].color == trn)
            {
                return troopSlots[i];
            }
        }
        return null;
    }//End of getting team setting to player
    public bool HasPlayerFromTurn(Turn trn)
    {
        for (int i = 0; i < allPlayers.Count; i++)
        {
            if (allPlayers[i].turnColor == trn)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Hides all colour choices and the play button and puts players into seat order. The game then
    /// sets up the level and the first turn starts for allPlayers[currentPlayerID].
    /// </summary>
    public void StartSingleAfterChoice()
    {
        //close all choices
        for (int i = 0; i < troopSlots.Length; i++)
        {
            troopSlots[i].choice.gameObject.SetActive(false);
        }
        view.ShowPlayButton(false);
        RearangePlayers();

        game.SingleStartLevel();
        
        // start the game 
        instance.whoisPlaing = allPlayers[currentPlayerID].turnColor;
        CurrentTurn();
    }//fi_ssag
    #endregion
    /// <summary>
    /// Rebuilds allPlayers in enum order and keeps only the first player of each colour. Example:
    /// blue, red, yellow becomes red, yellow, blue. Two players sharing a colour become one.
    /// </summary>
    private void RearangePlayers()
    {
        List<Player> tPlayers = new List<Player>();
        Turn[] allTurns = (Turn[])System.Enum.GetValues(typeof(Turn));
        for (int i = 0; i < allTurns.Length; i++)
        {
            int idx = -1;
            for (int j = 0; j < allPlayers.Count; j++)
            {
                if (allPlayers[j].turnColor == allTurns[i])
                {
                    idx = j;
                    break;
                }
            }
            if (idx > -1)
            {
                tPlayers.Add(allPlayers[idx]);
            }
        }
        allPlayers = new List<Player>(tPlayers);
    }
    //networkMode

    public void AddPhotonPlayer(PhotonPlayer photonPlayer)
    {
        //added due to the game view in lobby
        Player player1 = new Player();
        player1.turnColor = instance.selectedChoice;
        player1.IsAI = false;
        player1.ApplyPhotonPlayer(photonPlayer);
        if (photonPlayer.IsLocal)
        {
            mePlayer = player1;
        }

        //for ply name
        Constants.myColor = player1.turnColor;

        // Added once; the online level is started by StartMultiPlay, not by the colour choice.
        allPlayers.Add(player1);
    }
    /// <summary>
    /// Only while a human is choosing a destination: the selected soldier goes to layer 2 (Ignore
    /// Raycast) and the player's other soldiers to layer 0.
    /// </summary>
    public void SelectedSoldierChangeLayer()
    {
        if (allPlayers[currentPlayerID].myState == MyState.chooseDestination && selectedSoldier != null)
        {
            selectedSoldier.gameObject.layer = 2;//raycasted
            ChangeLayerOnAllNonSelectedCharacters();        
        }
    }
    public void ChangeLayerOnAllNonSelectedCharacters()
    {
        for (int i = 0; i < allPlayers[currentPlayerID].soldiers.Length; i++)
        {
            if (allPlayers[currentPlayerID].soldiers[i] != selectedSoldier)
            {
                allPlayers[currentPlayerID].soldiers[i].gameObject.layer = 0;//not raycasted
            }
        }
    }
    /// <summary>
    /// Puts every soldier of the current player on layer 0 so they can be clicked again.
    /// </summary>
    public void ChangeLayerOnAllCharactersToDefault()
    {
        for (int i = 0; i < allPlayers[currentPlayerID].soldiers.Length; i++)
        {
            allPlayers[currentPlayerID].soldiers[i].gameObject.layer = 0;//not raycasted
        }
    }
    /// <summary>
    /// Puts every soldier of the current player on layer 2 so raycasts pass through them while the
    /// turn changes.
    /// </summary>
    public void ChangeLayerOnAllCharactersToIgnoreRaycast()
    {
        for (int i = 0; i < allPlayers[currentPlayerID].soldiers.Length; i++)
        {
            allPlayers[currentPlayerID].soldiers[i].gameObject.layer = 2;//not raycasted
        }
    }
    #region Editor
    /// <summary>
    /// Asks the selected soldier to move again through its editor routine; does nothing when no
    /// soldier is selected.
    /// </summary>
    public void RepathSelected()
    {
        if (selectedSoldier != null)
        {
            selectedSoldier.MoveUnitFromEditor();
        }
    }
    #endregion
    public void PrivacyPolicy()
    {
        // Opens a fixed web address through Application.OpenURL.
        Application.OpenURL("http://unity3d.com/");
    }
}
