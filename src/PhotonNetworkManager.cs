/*
 * Connects to Photon, joins the default lobby and puts the player into an open room for the
 * current table, creating one when none matches. It then keeps a list of the room's players in
 * step with GameController and passes game actions between clients by RPC. ConnectMeToPhoton must
 * run first, because it creates the player list that the join and leave callbacks use. After a
 * game scene loads, OnSceneLoaded makes the master client set the game up and makes every client,
 * the master included, ask to be joined. Soldier moves and state changes travel as list indexes
 * and integers, which assumes every client holds GameController.allPlayers in the same order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PhotonNetworkManager : Photon.PunBehaviour
{
    public static PhotonNetworkManager Instance;
    
    private List<PhotonPlayer> allPhotonPlayers;
    private PhotonPlayer myPhotonPlayer;
    private PhotonView photonView;

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        // The subscription lets OnSceneLoaded run after every later scene load, since this object
        // survives them.
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += OnSceneLoaded;
        // The PhotonView found for this component carries every RPC sent below.
        photonView = PhotonView.Get(this);
        // Only the first instance to wake becomes Instance; a later one still survives scene loads
        // and listens for sceneLoaded.
        if (Instance == null)
        {
            Instance = this;
        }
    }

    public void ConnectMeToPhoton()
    {
        // The list is rebuilt on each connect, so players from an earlier room are dropped.
        allPhotonPlayers = new List<PhotonPlayer>();
        PhotonNetwork.ConnectUsingSettings("1");
    }

    #region "Connection to Network"

    /// <summary>
    /// Create or Join a room
    /// </summary>
    void OnConnectedToMaster()
    {
        Debug.LogError("OnConnectedToMaster");
        PhotonNetwork.automaticallySyncScene = false; // clients do not follow the master client's scene loads
        PhotonNetwork.playerName = PlayerNetwork.Instance.PlayerName;
        PhotonNetwork.JoinLobby(TypedLobby.Default);

    }

    private void OnJoinedLobby()
    {
        if (PhotonNetwork.inRoom)
        {
            Debug.Log("OnJoinedLobby");
        }
    }

    private void OnReceivedRoomListUpdate()
    {
        Debug.Log("OnJoinedLobby");
        RoomInfo[] rooms = PhotonNetwork.GetRoomList();
        if (rooms.Length > 0)
        {
            bool created = true;
            foreach (RoomInfo room in rooms)
            {
                if (room.IsVisible && room.PlayerCount < room.MaxPlayers)
                {
                    // Only rooms tagged with this client's table number are candidates.
                    // OnClick_CreateRoom stores the number as a string and it is parsed back here,
                    // so table 3 matches a room whose "Table" value is "3".
                    if(room.CustomProperties.ContainsKey("Table"))
                    {
                        var tableID = int.Parse(room.CustomProperties["Table"].ToString());
                        if(GameController.instance.tableNumber == tableID)
                        {
                            created = false;
                            if (!PhotonNetwork.JoinRoom(room.Name))
                            {
                                Debug.LogError("join room failed!");
                            }
                            break;
                        }
                    }
                }
            }
            // No visible, non-full room exists for this table, so one is created.
            if (created)
            {
                OnClick_CreateRoom();
            }

        }
        else
        {
            OnClick_CreateRoom();
        }
    }

    public void OnClick_CreateRoom()
    {
        ExitGames.Client.Photon.Hashtable props = new ExitGames.Client.Photon.Hashtable();
        
        props.Add("Table", GameController.instance.tableNumber.ToString());

        RoomOptions roomOption = new RoomOptions { IsVisible = true, IsOpen = true, MaxPlayers = 4, CustomRoomProperties = props };

        // With tableNumber 3, the room name is Constants.PLAYER_NAME followed by 's3.
        if (PhotonNetwork.CreateRoom(Constants.PLAYER_NAME + "'s" + GameController.instance.tableNumber.ToString(), roomOption, TypedLobby.Default))
        {
            Debug.Log("Create room succesfully");
        }
        else
        {
            Debug.Log("CreateRoom failed to send");
        }
    }

    void OnPhotonCreateRoomFailed(object[] codeAndMessage)
    {
        Debug.Log("Create room failed" + codeAndMessage[1]);
    }

    void OnCreatedRoom()
    {
        Debug.Log("Room created succesfully");
    }

    private void OnSceneLoaded(UnityEngine.SceneManagement.Scene scena, UnityEngine.SceneManagement.LoadSceneMode mode)
    {
        // Application.loadedLevel is the build index of the loaded scene; index 0 does nothing
        // here.
        int index = Application.loadedLevel;
        if (index > 0) //game scena
        {
            // Single-player games skip all network setup.
            if (Constants.SINGLE)
            {
                return;
            }
            
            // If the scene's GameController has not yet set instance, it is taken from the object
            // tagged "manager".
            if (GameController.instance == null)
            {
                GameObject go = GameObject.FindGameObjectWithTag("manager");
                GameController.instance = go.GetComponent<GameController>();

            }
                
            if (!PhotonNetwork.isMasterClient) // if im client and joined the room and scene is loaded I have to request for initializes
            {
                GameController.instance.ClientPhotonJoinRoom();
            }
            else
            {
                GameController.instance.InitializeServer();
                // The master plays too: its room's players join this scene as on any client.
                GameController.instance.ClientPhotonJoinRoom();
            }
        }
    }

    void OnJoinedRoom()
    {
        // playerList includes the local player and everyone already in the room, so each of them
        // is registered on joining.
        PhotonPlayer[] pPlayer = PhotonNetwork.playerList;
        for (int i = 0; i < pPlayer.Length; i++)
        {
            PlayerJoinedRoom(pPlayer[i]);
        }
    }

    /// <summary>
    /// Players who arrive later are registered one at a time here.
    /// </summary>
    void OnPhotonPlayerConnected(PhotonPlayer photonPlayer)
    {
        PlayerJoinedRoom(photonPlayer);
    }

    void OnPhotonPlayerDisconnected(PhotonPlayer photonPlayer)
    {
        PlayerLeftRoom(photonPlayer);
    }

    void PlayerJoinedRoom(PhotonPlayer photonPlayer)
    {
        if (photonPlayer == null)
        {
            return;
        }

        if (photonPlayer.IsLocal)
        {
            myPhotonPlayer = photonPlayer;
        }

        // A non-master client asks the master for current player data on every join it sees.
        if(!PhotonNetwork.isMasterClient)
        {
            GetCurrentData();
        }

        PlayerLeftRoom(photonPlayer); // cleanup any dublicate even asking wont hurt

        allPhotonPlayers.Add(photonPlayer);

        

        GameController.instance.AddPhotonPlayer(photonPlayer);
    }

    void PlayerLeftRoom(PhotonPlayer photonPlayer)
    {
        Player playerToRemove;
        // A result of -1 means the player is not tracked, so nothing is removed.
        int index = allPhotonPlayers.FindIndex(x => x == photonPlayer); // index of photon player in all photon players list
        if (index != -1)
        {
            playerToRemove = GameController.instance.allPlayers.FirstOrDefault(g=>g.photonPlayer == photonPlayer); // remove player in all players in scene based on photonplayer ID
            if (playerToRemove != null)
            {
                GameController.instance.allPlayers.Remove(playerToRemove); // find the game player obj and remove it
            }
            allPhotonPlayers.RemoveAt(index);
        }
    }

    public void OnClickRoomState()
    {
        if (!PhotonNetwork.isMasterClient)
        {
            return;
        }

        // Toggles whether others can join, and keeps a closed room hidden from lobby lists, so
        // other clients' OnReceivedRoomListUpdate skips it.
        PhotonNetwork.room.IsOpen = !PhotonNetwork.room.IsOpen;
        PhotonNetwork.room.IsVisible = PhotonNetwork.room.IsOpen;        
    }

    public void LeaveRoom() // @board player calls this over network when he leaves
    {
        // OnMasterClientSwitched ignores its argument, so this call simply disconnects from
        // Photon.
        OnMasterClientSwitched(GameController.instance.mePlayer.photonPlayer);
    }

    /// <summary>
    /// PUN also calls this by name when the master client changes, so any such change disconnects
    /// this client as well.
    /// </summary>
    private void OnMasterClientSwitched(PhotonPlayer newMasterClient)
    {
        PhotonNetwork.Disconnect(); // leaves the room; the next game connects again (ConnectMeToPhoton)
    }

    void SendMessageOverRPC()
    {
        // RPCs are addressed by method name, so the string must match a [PunRPC] method; this one
        // reaches only the master client.
        photonView.RPC("NameOfFunction", PhotonTargets.MasterClient);
    }

    [PunRPC]
    void NameOfFunction()
    {
    }

    public void SoldierCommandMoveUnit(Soldier soldier, Field field)
    {
        // The unit is sent as indexes: the owner's position in allPlayers, the soldier's position
        // in that owner's list, and the field id.
        int playerOwnerID = soldier.playerOwnerIdInList;
        int soldierID = soldier.posInList;
        int fieldID = field.id;
        // Others means every client in the room except this one.
        photonView.RPC("SoldierCommandMoveUnitOverNetwork", PhotonTargets.Others, playerOwnerID, soldierID, fieldID);

    }

    [PunRPC]
    void SoldierCommandMoveUnitOverNetwork(int playerID, int soldierId, int fieldId)
    {
        // Turns the indexes back into objects, which relies on allPlayers and each soldiers list
        // having the same order on every client.
        Soldier s = GameController.instance.allPlayers[playerID].soldiers[soldierId];
        Field f = GameController.instance.GetField(fieldId);
        if (f != null)
        {
            s.MoveUnit(f);
        }
        else
        {
            Debug.LogError("Field doesnt Exist");
        }
    }

    public void ChangeState(MyState state)
    {
        // Only the client whose player is allPlayers[currentPlayerID] broadcasts the change.
        if(GameController.instance.allPlayers[GameController.instance.currentPlayerID].photonPlayer.IsLocal)
            photonView.RPC("ChangeStateOverNetwork", PhotonTargets.Others, (int)state);
    }

    [PunRPC]
    public void ChangeStateOverNetwork(int state)
    {
        // The enum travels as an int and is cast back, so every client needs the same MyState
        // values.
        GameController.instance.ChangeState((MyState)state);
    }

    public void GetCurrentData()
    {
        // Sends the local PhotonPlayer so the master can hand it back with its reply.
        photonView.RPC("GetCurrentDataFromServer", PhotonTargets.MasterClient, PhotonNetwork.player);
    }

    [PunRPC]
    void GetCurrentDataFromServer(PhotonPlayer pPlayer)
    {
        // The master serializes its whole allPlayers list to a string so it can travel as a single
        // RPC argument.
        string playersSerData = Helpers.SerializeBinaryDataToString<List<Player>>(GameController.instance.allPlayers);
        // Goes to every client except the master, and each one receives pPlayer, which identifies
        // who asked.
        photonView.RPC("ReturnPlayersData", PhotonTargets.Others, pPlayer, playersSerData);
    }

    [PunRPC]
    void ReturnPlayersData(PhotonPlayer pPlayer, string serData)
    {
        // Reverses the master's serialization to rebuild a List of Player.
        List<Player> receivedPlayers = Helpers.DeserializeBinaryDataFromString<List<Player>>(serData);
    }

    #endregion
}
