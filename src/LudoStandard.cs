/*
 * Turns screen taps into Ludo moves and holds the handlers for menu buttons. TouchScreen raycasts
 * from the main camera. Depending on the tag of what was hit and the current player's state in
 * GameController, it throws the die, selects a soldier, or picks a destination field; before the
 * game runs, it picks a colour. PlayerHuman and PlayerAI turn the colour stored by PlayerChoice
 * into a player, StartGame checks the map and creates the game, and SingleStartLevel spawns each
 * player's soldiers. CallMethod lets UI strings invoke these parameterless methods by name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Reflection;

public class LudoStandard : MonoBehaviour, Game
{
    /// <summary>
    /// Selects which tap handling TouchScreen uses: false means colour selection and true means
    /// play. SingleStartLevel sets it.
    /// </summary>
    private bool isGameRunning;
    private int currentMap;

    public bool IsGameRunning
    {
        get
        {
            return isGameRunning;
        }

        set
        {
            isGameRunning = value;
        }
    }

    void Start()
    {
        // Caches the main camera once, since TouchScreen reads MainCamGo for every ray.
        if (GameController.instance.MainCamGo == null)
        {
            GameController.instance.MainCamGo = Camera.main.gameObject;
        }
    }

    void Update()
    {

    }

    public void TouchScreen(Vector3 positionOfTouch)
    {
        if (isGameRunning)
        {
            // Inverting the Ignore Raycast layer's mask hits every other layer.
            int layerMask = Physics.IgnoreRaycastLayer;
            layerMask = ~layerMask;


            RaycastHit hit;
            Ray ray = GameController.instance.MainCamGo.GetComponent<Camera>().ScreenPointToRay(positionOfTouch);

            // The ray reaches 50 units; a tap that hits nothing does nothing.
            if (Physics.Raycast(ray, out hit, 50f, layerMask))
            {
                switch (hit.transform.tag)
                {
                    case "Dice":

                        // The die responds only in clickToSpinDice, so taps during a spin are
                        // ignored.
                        if (GameController.instance.allPlayers[GameController.instance.currentPlayerID].myState == MyState.clickToSpinDice)
                        {
                            GameController.instance.dice.Interact();
                        }
                        break;


                    case "Soldier":
                        Soldier s = hit.transform.GetComponent<Soldier>();

                        // A tap on another player's soldier returns before
                        // SelectedSoldierChangeLayer runs.
                        if(s.playerOwnerIdInList != GameController.instance.currentPlayerID)
                        {
                            return;
                        }

                        if (GameController.instance.allPlayers[GameController.instance.currentPlayerID].myState == MyState.chooseCharacter)
                        {
                            // Clears the spots highlighted for the previous selection before
                            // selecting anew.
                            GameController.instance.TurnOffSpotsForSelected();

                            

                            GameController.instance.selectedSoldier = s;

                            if (GameController.instance.selectedSoldier.posOnField == PosOnField.inHome)
                            {
                                // The occupant of this colour's start field decides whether a
                                // soldier at home may enter.
                                Soldier soldier = GameController.instance.GetTroopsFromTurn(GameController.instance.whoisPlaing).startField.Owner;

                                // If the start field is empty or holds this same soldier,
                                // SelectedSoldierInHouse handles entry.
                                if (soldier == null || soldier == GameController.instance.selectedSoldier)
                                {
                                    GameController.instance.SelectedSoldierInHouse();
                                }
                                else
                                {
                                    // If an opponent holds the start field, the path becomes just
                                    // that field and the move starts at once. If the occupant is
                                    // one of the player's own soldiers, nothing happens.
                                    if(soldier.playerOwnerIdInList != GameController.instance.selectedSoldier.playerOwnerIdInList)
                                    {
                                        GameController.instance.selectedSoldier.fieldsOnPath = new List<Field>();
                                        GameController.instance.selectedSoldier.ShowMyPath(false);
                                        GameController.instance.selectedSoldier.fieldsOnPath.Add(GameController.instance.GetTroopsFromTurn(GameController.instance.whoisPlaing).startField);

                                        GameController.instance.ChangeState(MyState.inCharacterMove);
                                    }
                                    
                                }
                            }
                            else
                            {
                                // A soldier already on the board goes to chooseDestination only if
                                // FieldStepsFromFieldCheck accepts it.
                                if (GameController.instance.FieldStepsFromFieldCheck())
                                {
                                    
                                    GameController.instance.selectedSoldier = hit.transform.GetComponent<Soldier>();
                                    GameController.instance.ChangeState(MyState.chooseDestination);
                                }

                            }

                            

                            
                        }
                        else if(GameController.instance.allPlayers[GameController.instance.currentPlayerID].myState == MyState.chooseDestination)
                        {
                            // In chooseDestination, tapping another own soldier switches the
                            // selection.
                            GameController.instance.TurnOffSpotsForSelected();

                            GameController.instance.selectedSoldier = hit.transform.GetComponent<Soldier>();

                            if (GameController.instance.selectedSoldier.posOnField == PosOnField.inHome)
                            {
                                Soldier soldier = GameController.instance.GetTroopsFromTurn(GameController.instance.whoisPlaing).startField.Owner;

                                // Unlike in chooseCharacter, an opponent on the start field leads
                                // to SelectedSoldierInHouse here rather than an immediate move.
                                if (soldier == null || soldier.playerOwnerIdInList != GameController.instance.selectedSoldier.playerOwnerIdInList)
                                {
                                    GameController.instance.selectedSoldier = hit.transform.GetComponent<Soldier>();
                                    GameController.instance.SelectedSoldierInHouse();
                                }
                            }
                            else
                            {
                                if (GameController.instance.FieldStepsFromFieldCheck())
                                {
                                    GameController.instance.selectedSoldier = hit.transform.GetComponent<Soldier>();
                                    GameController.instance.ChangeState(MyState.chooseDestination);
                                }
                            }
                        }

                        // Runs in every state once the ownership check has passed.
                        GameController.instance.SelectedSoldierChangeLayer();
                        break;


                    case "Field":
                        if (GameController.instance.allPlayers[GameController.instance.currentPlayerID].myState == MyState.chooseDestination)
                        {
                            // The tapped Spot's Owner becomes the selected soldier before the move
                            // starts.
                            GameController.instance.selectedSoldier = hit.transform.GetComponent<Spot>().Owner;
                            GameController.instance.ChangeState(MyState.inCharacterMove);
                        }
                        else if (GameController.instance.allPlayers[GameController.instance.currentPlayerID].myState == MyState.chooseCharacter)
                        {
                            GameController.instance.TurnOffSpotsForSelected();

                            // Reads GameController.selectedField rather than the hit object, and
                            // moves only for a home field while the start field is empty.
                            if (GameController.instance.selectedField.fieldPlace == PosOnField.inHome)
                            {
                                Soldier soldier = GameController.instance.GetTroopsFromTurn(GameController.instance.whoisPlaing).startField.Owner;

                                if (soldier == null)
                                {
                                    GameController.instance.ChangeState(MyState.inCharacterMove);
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        else
        {
            int layerMask = Physics.IgnoreRaycastLayer;
            layerMask = ~layerMask;


            RaycastHit hit;
            Ray ray = GameController.instance.MainCamGo.GetComponent<Camera>().ScreenPointToRay(positionOfTouch);

            if (Physics.Raycast(ray, out hit, 50f, layerMask))
            {
                switch (hit.transform.tag)
                {
                    case "PlayerChoose":

                        // Colour markers are children of a Troops object. HideUnhideChoice(true)
                        // runs before the choice panel opens.
                        Troops t = hit.transform.parent.GetComponent<Troops>();

                        t.HideUnhideChoice(true);

                        PlayerChoice(t.color);
                        break;
                    default:
                        break;
                }
            }
        }
    }

    public void SpinDice()
    {

    }

    public void DiceResult(int result)
    {

    }

    public void MoveCharacter()
    {

    }

    void SelectCharacter()
    {

    }

    public void NextPlayer()
    {

    }

    #region BUTTON METHODS 

    public void StartGame()
    {
        bool startGame = true;

        GameController.instance.view.StartGameCheck();

        // A locked map blocks the start and shows a notification. Otherwise, Constants.SINGLE
        // picks single-player or multiplayer creation.
        if (!Helpers.CharactersData.allMaps[GameController.instance.tableNumber - 1].Unlocked)
        {
            startGame = false;

            GameController.instance.view.GlobalNotification("You need to unlock this map", false);
        }

        if (startGame)
        {
            if(Constants.SINGLE)
                GameController.instance.CreateSinglePlayerGame();
            else
            {
                GameController.instance.CreateMultiplayerGame();
            }
        }
        
    }

    /// <summary>
    /// Finds a public method of this class by name and invokes it with no arguments, so the name
    /// must match exactly one parameterless public method. An unknown name leaves theMethod null
    /// and Invoke throws, and an overloaded name makes GetMethod throw. An empty string only logs
    /// an error.
    /// </summary>
    public void CallMethod(string methodName)
    {
        if (methodName != string.Empty)
        {
            System.Type thisType = this.GetType();

            MethodInfo theMethod = thisType.GetMethod(methodName);

            theMethod.Invoke(this, null);
        }

        else
        {
            Debug.LogError("methodName je prazan " + gameObject.name);
        }

    }

    public void BuyMap()
    {
        GameController.instance.view.BuyMap();
    }

    public void BuyDeck()
    {
        GameController.instance.view.BuyDeck();
    }

    public void ChooseMap(int increment)
    {
        // Wraps at both ends. With 3 maps, 2 + 1 gives 3, which resets to 0 (tableNumber 1), and 0
        // − 1 gives −1, which becomes 2 (tableNumber 3). A step past the end resets to 0 rather
        // than carrying the overshoot.
        currentMap += increment;

        if (currentMap >= Helpers.CharactersData.allMaps.Count)
        {
            currentMap = 0;
        }

        if (currentMap < 0)
        {
            currentMap = Helpers.CharactersData.allMaps.Count - 1;
        }

        // tableNumber counts maps from 1.
        GameController.instance.tableNumber = currentMap + 1;
    }

    public void ChooseCharacters(int increment)
    {
    }

    public void SinglePlayer()
    {
        Constants.SINGLE = true;

        // Treats the colour's enum value as the player's index in allPlayers.
        GameController.instance.currentPlayerID = (int)Constants.myColor;
    }

    public void MultiPlayer()
    {
        Constants.SINGLE = false;
    }

    public void AiTurn()
    {
        GameController.instance.ChangeState(MyState.clickToSpinDice);
    }

    public void SingleStartLevel()
    {
        // Set before spawning so that TouchScreen switches from colour picking to play.
        IsGameRunning = true;

        Helpers.CharactersData.InitData();

        // Each player's UserID becomes its list index. AI and human players are handled the same
        // way: soldiers spawn into the Troops for that player's colour.
        for (int i = 0; i < GameController.instance.allPlayers.Count; i++)
        {
            if (GameController.instance.allPlayers[i].IsAI)
            {
                GameController.instance.allPlayers[i].UserID = i;

                GameController.instance.GetTroopsFromTurn(GameController.instance.allPlayers[i].turnColor).InstantiateSoldiers(GameController.instance.allPlayers[i]);
            }
            else
            {
                GameController.instance.allPlayers[i].UserID = i;

                GameController.instance.GetTroopsFromTurn(GameController.instance.allPlayers[i].turnColor).InstantiateSoldiers(GameController.instance.allPlayers[i]);

            }

            

            
        }

        
    }

    public void MultiplayerStartLevel()
    {
        // Multiplayer start reuses the single-player setup.
        SingleStartLevel();
    }

    public void ShooseCharacterStateAI()
    {
    }

    public void PlayerChoice(Turn trn)
    {
        // PlayerHuman and PlayerAI read this colour, so a colour must be chosen before either
        // runs.
        GameController.instance.selectedChoice = trn;

        GameController.instance.view.OpenPlayerChoice();
    }

    public void PlayerHuman(int deckId)
    {
        Player p = new Player();
        p.turnColor = GameController.instance.selectedChoice;
        p.IsAI = false;
        p.DeckId = deckId;

        UnityEngine.Debug.LogError("deckId " + deckId);

        GameController.instance.NewPlayerAdd(p);

        // Remembers the human's colour, which SinglePlayer reads to set currentPlayerID.
        Constants.myColor = p.turnColor;
    }

    public void PlayerAI()
    {
        Player p = new Player();
        p.turnColor = GameController.instance.selectedChoice;
        p.IsAI = true;
        // An AI player gets a random deck rather than a chosen one.
        p.DeckId = Helpers.CharactersData.GetRandomDeck().id;

        GameController.instance.NewPlayerAdd(p);
    }

    #endregion
}
