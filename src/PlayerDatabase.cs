/*
 * Keeps the match roster, a list of PlayerDataClass entries for humans and AI, in step across
 * peers through NetworkView RPCs. A joining peer first asks the server for a snapshot, which the
 * server serializes to JSON and returns in chunks; ReturnDataToPlayer reassembles those chunks and
 * merges them by network view ID, and then the peer broadcasts its own entry. Entries are keyed
 * two ways: networkPlayer, the peer number shared by a human and every AI that peer adds, and
 * networkViewID, which marks one character and stays null for a human until UpdatePlayer fills it.
 * The rest are lookups and counters over the list, with GameController callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MiniJSON;
using UnityEngine;

public class PlayerDatabase : MonoBehaviour {

    /// <summary>
    /// Shared roster; GetAll hands out this same list, not a copy, so callers' changes show here.
    /// </summary>
    public List<PlayerDataClass> PlayerList = new List<PlayerDataClass>();

    private NetworkPlayer networkPlayer;


    private string playerName;
    private string myRank;

    private string eggCollectableSplit;

    void Start() {

    }

    /// <summary>
    /// The snapshot request goes out first, and this peer's entry follows through AddPlayerToList
    /// on every peer. Rank comes from the stored points, or from 0 when none are saved; the deck
    /// sent is the selected deck's character array.
    /// </summary>
    public void TellServerIJoined(int myTeam) {
        SetAllData();

        playerName = PlayerPrefs.GetString(PlayerPrefsData.playerName.ToString());

        var currentPoints = 0;
        if(PlayerPrefs.HasKey(PlayerPrefsData.points.ToString())) {
            currentPoints = PlayerPrefs.GetInt(PlayerPrefsData.points.ToString());
        }
        myRank = GameController.instance.GetRankFromPoints(currentPoints);



        Characters chars = Helpers.CharactersData;
        GetComponent<NetworkView>().RPC("AddPlayerToList", RPCMode.All, Network.player, playerName, chars.allDecks[chars.myDeckID].characters,myRank);
    }

    /// <summary>
    /// Broadcasts this peer's entry exactly as TellServerIJoined does, but without first asking for
    /// a snapshot.
    /// </summary>
    public void InitializeMeAsServer() {
        playerName = PlayerPrefs.GetString(PlayerPrefsData.playerName.ToString());

        var currentPoints = 0;
        if(PlayerPrefs.HasKey(PlayerPrefsData.points.ToString())) {
            currentPoints = PlayerPrefs.GetInt(PlayerPrefsData.points.ToString());
        }
        myRank = GameController.instance.GetRankFromPoints(currentPoints);

        Characters chars = Helpers.CharactersData;
        GetComponent<NetworkView>().RPC("AddPlayerToList", RPCMode.All, Network.player, playerName, chars.allDecks[chars.myDeckID].characters, myRank);
    }

    /// <summary>
    /// Sends this peer's number as an int parsed from NetworkPlayer.ToString, together with
    /// Helpers.NetViewID, so every peer can attach the view ID to the matching entry.
    /// </summary>
    public void UpdatePlayer() {
        var netPlayer = int.Parse(Network.player.ToString());

        GetComponent<NetworkView>().RPC("UpdatePlayerOverNet", RPCMode.All, netPlayer, Helpers.NetViewID);
    }

    [RPC]
    public void UpdatePlayerOverNet(int netPlayer, string netviewID) {
        // Only entries of this peer that still lack a view ID take it, so the first update wins
        // and repeats change nothing; AI entries already carry an ID and are skipped.
        // PlayerArrived runs once for each entry filled.
        foreach(var current in PlayerList) {
            if(netPlayer == current.networkPlayer && current.networkViewID == null) {
                current.networkViewID = netviewID;

                GameController.instance.PlayerArrived(netviewID);
            }
        }
    }

    /// <summary>
    /// The AI entry carries this peer's networkPlayer number; its own NetworkView ID is what tells
    /// it apart from the other entries.
    /// </summary>
    public void AIPlayer(GameController gammanager, GameObject playerGO, string myName, int myTeam, string skinPack, int skinId, bool aiOrNot, int idChar, bool isChar, bool isMonster, string playerRank) {
        GetComponent<NetworkView>().RPC("AddAIPlayerToList", RPCMode.All, Network.player, playerGO.GetComponent<NetworkView>().viewID, myName, myTeam, skinPack, skinId, aiOrNot, idChar, isChar, isMonster, playerRank);
    }

    /// <summary>
    /// Unity raises this on the server when a peer drops; broadcasting the removal makes every peer
    /// drop the same entries.
    /// </summary>
    void OnPlayerDisconnected(NetworkPlayer netPlayer) {
        GetComponent<NetworkView>().RPC("RemovePlayerFromList", RPCMode.All, netPlayer);
    }

    public void ResetAllKills() {
        GetComponent<NetworkView>().RPC("ResetKills", RPCMode.All);
    }

    [RPC]
    void AddPlayerToList(NetworkPlayer nPlayer, string myName, int[] deckChars, string myRank) {
        PlayerDataClass p = new PlayerDataClass();

        Debug.LogError("Adding character: " + myName + " " + myName);

        p.networkPlayer = int.Parse(nPlayer.ToString());

        p.playerName = myName;

        p.allChars = new CharInfo[deckChars.Length];

        for(int i = 0; i < deckChars.Length; i++) {
            CharInfo cI = new CharInfo(deckChars[i], i);

            p.allChars[i] = cI;
        }

        p.playerRank = myRank;

        p.userID = PlayerList.Count;

        bool alreadyExists = false;

        if(PlayerList.Count > 0) {
            for(int i = 0; i < PlayerList.Count; i++) {
                if(PlayerList[i].networkPlayer == p.networkPlayer) {
                    alreadyExists = true;
                    // Setting i to Count ends the loop at the first match.
                    i = PlayerList.Count;
                }
            }
        }

        if(!alreadyExists) {
            PlayerList.Add(p);
            GameController.instance.ServerAllowedJoin(nPlayer);
        }
    }

    [RPC]
    void AddAIPlayerToList(NetworkPlayer nPlayer, NetworkViewID networkViewID, string myName, int myTeam, string pack, int mySkin, bool aiOrNot, int idChar, bool isChar, bool isMonster, string playerRank) {
        PlayerDataClass p = new PlayerDataClass();
        p.networkPlayer = int.Parse(nPlayer.ToString());
        p.playerName = myName;
        p.playerTeam = myTeam;
        p.networkViewID = networkViewID.ToString();
        p.isAI = aiOrNot;
        p.playerRank = playerRank;

        bool alreadyExists = false;

        if(PlayerList.Count > 0) {
            for(int i = 0; i < PlayerList.Count; i++) {

                if(PlayerList[i].networkViewID == p.networkViewID) {
                    alreadyExists = true;
                    i = PlayerList.Count;
                    break;
                }
            }
        }

        if(!alreadyExists) {
            PlayerList.Add(p);
            GameController.instance.ServerAllowedJoin(nPlayer);
            GameController.instance.PlayerArrived(p.networkViewID);
        }
    }

    [RPC]
    void RemovePlayerFromList(NetworkPlayer nPlayer) {
        // Removes every entry with this peer number, so the AI that peer added go with it;
        // SetTeamMembers runs after each removal.
        for(int i = 0; i < PlayerList.Count; i++) {
            if(PlayerList[i].networkPlayer == int.Parse(nPlayer.ToString())) {
                PlayerList.RemoveAt(i--); // the next entry moves into i
                GameController.instance.SetTeamMembers();
            }
        }
    }

    public List<PlayerDataClass> GetAll() {
        return PlayerList;
    }

    public List<PlayerDataClass> GetAllNotMonsters() {
        List<PlayerDataClass> players = new List<PlayerDataClass>();
        foreach(var current in PlayerList) {
            players.Add(current);
        }

        return players;
    }

    [RPC]
    void ResetKills() {
        for(int i = 0; i < PlayerList.Count; i++) {
            PlayerList[i].playerKills = 0;
            PlayerList[i].playerDead = 0;
        }
    }

    /// <summary>
    /// Returns the kills of the first entry with this peer's number; where this peer also added AI,
    /// whichever of those entries comes first in the list decides. Returns 0 when none match.
    /// </summary>
    public int GetMyKills() {
        var networkUser = int.Parse(Network.player.ToString());

        for(int i = 0; i < PlayerList.Count; i++) {
            if(PlayerList[i].networkPlayer == networkUser) {
                return PlayerList[i].playerKills;
            }
        }

        return 0;
    }

    /// <summary>
    /// Adds one kill to each entry with this peer's number, which includes any AI this peer added.
    /// </summary>
    public int IncreseMyKills() {
        var networkUser = int.Parse(Network.player.ToString());

        for(int i = 0; i < PlayerList.Count; i++) {
            if(PlayerList[i].networkPlayer == networkUser) {
                PlayerList[i].playerKills += 1;
                Debug.Log(PlayerList[i].playerName + " kills " + PlayerList[i].playerKills);
            }
        }

        return 0;
    }

    /// <summary>
    /// Returns null when no entry has this view ID.
    /// </summary>
    public PlayerDataClass GetSkinForSpecifiedPlayer(string networkViewId) {
        PlayerDataClass found = PlayerList.FirstOrDefault(g => g.networkViewID == networkViewId);

        return found;
    }

    /// <summary>
    /// Goes to all peers, but only the server answers in AskServerForData.
    /// </summary>
    public void SetAllData() {
        GetComponent<NetworkView>().RPC("AskServerForData", RPCMode.All, Network.player);
    }

    [RPC]
    void AskServerForData(NetworkPlayer netPlayer) {
        if(Network.isServer) {
            var userPosition = 0;
            Dictionary<string, object> userData = new Dictionary<string, object>();
            foreach(var current in PlayerList) {
                Dictionary<string, object> singleUserData = new Dictionary<string, object>();
                singleUserData.Add("networkPlayer", current.networkPlayer.ToString());
                singleUserData.Add("networkViewID", current.networkViewID);
                singleUserData.Add("playerName", current.playerName);
                singleUserData.Add("playerKills", current.playerKills.ToString());
                singleUserData.Add("playerDead", current.playerDead.ToString());
                singleUserData.Add("playerTeam", current.playerTeam.ToString());
                singleUserData.Add("playerScore", current.playerScore.ToString());
                singleUserData.Add("isAI", current.isAI.ToString());
                singleUserData.Add("playerRank", current.playerRank.ToString());

                userData.Add(userPosition.ToString(), singleUserData);

                userPosition++;
            }

            string serializedData = Json.Serialize(userData);
            int parts = 0;
            // The count of chunks of at most 4050 characters comes from the invariant text of
            // length/4050: its integer part, plus one if any fraction digits follow. Example: 9000
            // characters give 2.222..., so 3 parts; 8100 give 2; 100 give 0.0246..., so 1.
            float chunkSize = 4050;

            float packageSize = serializedData.Length;
            if(packageSize > 0) {
                string numberOfParts = (packageSize / chunkSize).ToString(System.Globalization.CultureInfo.InvariantCulture);
                string[] numberOfPartsString = numberOfParts.Split('.');

                parts = Convert.ToInt32(numberOfPartsString[0]);

                if(numberOfPartsString.Length > 1 && !string.IsNullOrEmpty(numberOfPartsString[1])) {
                    parts++;
                }
            }


            // Each non-last chunk is tagged parts - i and the last is tagged 0, the receiver's cue
            // to parse. Example with 9000 characters: 4050 tagged 3, 4050 tagged 2, then 900
            // tagged 0. RPCMode.Others keeps the server from running its own reply.
            if(parts <= 1) {
                GetComponent<NetworkView>().RPC("ReturnDataToPlayer", RPCMode.Others, netPlayer, serializedData, 0);
            } else {
                string[] splitString = new string[parts];
                for(int i = 0; i < parts; i++) {
                    if(i < parts - 1) {
                        splitString[i] = serializedData.Substring((int)(i * chunkSize), (int)chunkSize);
                        GetComponent<NetworkView>().RPC("ReturnDataToPlayer", RPCMode.Others, netPlayer, splitString[i], parts - i);
                    } else {
                        splitString[i] = serializedData.Substring((int)(i * chunkSize), (int)(packageSize - i * chunkSize));
                        GetComponent<NetworkView>().RPC("ReturnDataToPlayer", RPCMode.Others, netPlayer, splitString[i], 0);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Accumulates snapshot chunks between calls.
    /// </summary>
    private string jsonSplited = string.Empty;
    [RPC]
    void ReturnDataToPlayer(NetworkPlayer netPlayer, string serializedData, int part) {
        if(Network.player == netPlayer) {

            Debug.LogError("part " + part);
            jsonSplited = jsonSplited + serializedData;

            // Parsing happens only on the final chunk; a failure is logged rather than thrown, and
            // the clearing after the catch still runs.
            if(part == 0) {
                try {
                    Dictionary<string, object> allUsersArray = (Dictionary<string, object>)Json.Deserialize(jsonSplited);
                    foreach(var jsonClass in allUsersArray.Keys) {
                        Dictionary<string, object> findUser = (Dictionary<string, object>)allUsersArray[jsonClass];

                        // Keys missing from an entry leave these defaults in place. The server
                        // writes only the networkPlayer, networkViewID, playerName, playerKills,
                        // playerDead, playerTeam, playerScore, isAI and playerRank keys.
                        int netplayerData = 0;
                        string networkViewIDData = string.Empty;
                        string playerNameData = string.Empty;
                        int playerKillsData = 0;
                        int playerDeadData = 0;
                        int playerTeamData = 0;
                        int skinIDData = 0;
                        int playerScoreData = 0;
                        bool isAIData = false;

                        int idCharacter = 0;
                        bool isCharacter = true;

                        bool isDestroyed = true;

                        string skinPackage = string.Empty;
                        int skinID = 0;

                        string rank = string.Empty;

                        bool isTimerCountdownSet = false;
                        bool active = false;
                        int priorityID = -1;
                        int currentManagerID = -1;
                        bool timerCountdown = false;
                        bool timerRunning = false;
                        float timeSpent = -1f;
                        float timer = -1f;
                        float countdownTimer = -1f;
                        bool hasCondition = false;
                        int collectedItemsCount = -1;
                        bool hasNameplates = false;
                        bool hasWeapons = false;

                        if(findUser.ContainsKey("currentManagerID"))
                            currentManagerID = int.Parse(findUser["currentManagerID"].ToString());

                        if(findUser.ContainsKey("timeSpent"))
                            timeSpent = float.Parse(findUser["timeSpent"].ToString());

                        if(findUser.ContainsKey("timer"))
                            timer = float.Parse(findUser["timer"].ToString());

                        if(findUser.ContainsKey("priorityID"))
                            priorityID = int.Parse(findUser["priorityID"].ToString());

                        if(findUser.ContainsKey("active"))
                            active = bool.Parse(findUser["active"].ToString());

                        if(findUser.ContainsKey("hasCondition"))
                            hasCondition = bool.Parse(findUser["hasCondition"].ToString());

                        if(findUser.ContainsKey("collectedItemsCount"))
                            collectedItemsCount = int.Parse(findUser["collectedItemsCount"].ToString());

                        if(findUser.ContainsKey("timerRunning"))
                            timerRunning = bool.Parse(findUser["timerRunning"].ToString());

                        if(findUser.ContainsKey("timerCountdown")) {
                            timerCountdown = bool.Parse(findUser["timerCountdown"].ToString());
                            isTimerCountdownSet = true;
                        }

                        if(findUser.ContainsKey("countdownTimer"))
                            countdownTimer = float.Parse(findUser["countdownTimer"].ToString());

                        if(findUser.ContainsKey("hasNameplates"))
                            hasNameplates = bool.Parse(findUser["hasNameplates"].ToString());

                        if(findUser.ContainsKey("hasWeapons"))
                            hasWeapons = bool.Parse(findUser["hasWeapons"].ToString());

                        // Values arrive as strings, so each is parsed back; bool.Parse accepts the
                        // True or False text that ToString wrote.
                        if(findUser.ContainsKey("networkPlayer")) {
                            netplayerData = int.Parse(findUser["networkPlayer"].ToString());
                        }
                        if(findUser.ContainsKey("networkViewID")) {
                            // Null until the player has sent its first update.
                            networkViewIDData = (string)findUser["networkViewID"];
                        }
                        if(findUser.ContainsKey("playerName")) {
                            playerNameData = findUser["playerName"].ToString();
                        }
                        if(findUser.ContainsKey("playerKills")) {
                            playerKillsData = int.Parse(findUser["playerKills"].ToString());
                        }
                        if(findUser.ContainsKey("playerDead")) {
                            playerDeadData = int.Parse(findUser["playerDead"].ToString());
                        }
                        if(findUser.ContainsKey("playerTeam")) {
                            playerTeamData = int.Parse(findUser["playerTeam"].ToString());
                        }
                        if(findUser.ContainsKey("playerScore")) {
                            playerScoreData = int.Parse(findUser["playerScore"].ToString());
                        }
                        if(findUser.ContainsKey("isAI")) {
                            isAIData = bool.Parse(findUser["isAI"].ToString());
                        }
                        if(findUser.ContainsKey("idCharacter")) {
                            idCharacter = int.Parse(findUser["idCharacter"].ToString());
                        }
                        if(findUser.ContainsKey("isCharacter")) {
                            isCharacter = bool.Parse(findUser["isCharacter"].ToString());
                        }
                        if(findUser.ContainsKey("isDestroyed")) {
                            isDestroyed = bool.Parse(findUser["isDestroyed"].ToString());
                        }
                        if(findUser.ContainsKey("skinPack")) {
                            skinPackage = findUser["skinPack"].ToString();
                        }
                        if(findUser.ContainsKey("skinID")) {
                            skinID = int.Parse(findUser["skinID"].ToString());
                        }
                        if(findUser.ContainsKey("playerRank")) {
                            rank = findUser["playerRank"].ToString();
                        }

                        SetDataLocaly(netplayerData, networkViewIDData, playerNameData, playerKillsData, playerDeadData, playerTeamData, skinIDData, playerScoreData, isAIData, idCharacter, isCharacter, isDestroyed, rank, skinPackage, skinID);
                    }

                    // Runs once, after all entries of the snapshot are merged.
                    GameController.instance.DataReceivedFromServerOnJoin();
                } catch(Exception e) {
                    Debug.LogError("Receiving data proble. " + e);
                }
                jsonSplited = string.Empty; // the next list starts afresh
            }
        }
    }

    //on mode changed
    public void RequestEggDataOnModeChanged() {
        GetComponent<NetworkView>().RPC("SendEggDataFromServer", RPCMode.Others);
    }


    /// <summary>
    /// Updates the entry with the same view ID in place, or appends a new one. A null view ID
    /// matches the first local entry whose ID is also null. Only peer number, view ID, name,
    /// counters, team, AI flag and rank are written, so a new entry's allChars and userID keep
    /// their defaults.
    /// </summary>
    void SetDataLocaly(int netplayerData, string networkViewIDData, string playerNameData, int playerKillsData, int playerDeadData, int playerTeamData, int skinIDData, int playerScoreData, bool isAIData, int idCharacter, bool isCharacter, bool isDestroyed, string rank, string skinPackage, int skinID) {
        PlayerDataClass p = PlayerList.FirstOrDefault(g => g.networkViewID == networkViewIDData);
        if(p != null) {
            p.networkPlayer = netplayerData;
            p.networkViewID = networkViewIDData;
            p.playerName = playerNameData;
            p.playerKills = playerKillsData;
            p.playerDead = playerDeadData;
            p.playerTeam = playerTeamData;
            p.playerScore = playerScoreData;
            p.isAI = isAIData;
            p.playerRank = rank;
        } else {
            p = new PlayerDataClass();
            p.networkPlayer = netplayerData;
            p.networkViewID = networkViewIDData;
            p.playerName = playerNameData;
            p.playerKills = playerKillsData;
            p.playerDead = playerDeadData;
            p.playerTeam = playerTeamData;
            p.playerScore = playerScoreData;
            p.isAI = isAIData;
            p.playerRank = rank;

            PlayerList.Add(p);
        }
    }

    //HELPERS
    public List<string> GetAllDiscPlayers(NetworkPlayer netPlayer) {
        int findPlayerID = int.Parse(netPlayer.ToString());
        List<string> foundNetviewIDForPlayer = new List<string>();

        foreach(var user in PlayerList) {
            if(user.networkPlayer == findPlayerID) {
                foundNetviewIDForPlayer.Add(user.networkViewID);
            }
        }

        return foundNetviewIDForPlayer;
    }
    //team
    public int GetTeamForPlayer(string netView) {
        PlayerDataClass found = PlayerList.FirstOrDefault(g => g.networkViewID == netView);

        return found.playerTeam;
    }

    /// <summary>
    /// Collects the view IDs of all entries on another team, humans included; entries added through
    /// AddPlayerToList stay on team 0 unless a snapshot sets the team.
    /// </summary>
    public List<string> GetEnemyTeamPlayers(string netView) {
        List<string> enemyTeam = new List<string>();

        int currentPlayerTeam = GetTeamForPlayer(netView);

        for(int i = 0; i < PlayerList.Count; i++) {
            if(PlayerList[i].playerTeam != currentPlayerTeam) {
                enemyTeam.Add(PlayerList[i].networkViewID);
            }
        }

        return enemyTeam;
    }

    //Find Character
    public PlayerDataClass FindCharacter(string netViewID) {
        return PlayerList.FirstOrDefault(g => g.networkViewID == netViewID);
    }

    /// <summary>
    /// When several entries share the number, the last one in the list supplies the name; the
    /// result is empty when none match.
    /// </summary>
    public string GetName(NetworkPlayer nPlayer) {
        string name = string.Empty;
        for(int i = 0; i < PlayerList.Count; i++) {
            if(PlayerList[i].networkPlayer == int.Parse(nPlayer.ToString())) {
                name = PlayerList[i].playerName;
            }
        }

        return name;
    }

    /// <summary>
    /// Matches by view ID; the last matching entry wins, and the result is empty when none match.
    /// </summary>
    public string GetName(string nPlayer) {
        string name = string.Empty;
        for(int i = 0; i < PlayerList.Count; i++) {
            if(PlayerList[i].networkViewID == nPlayer) {
                name = PlayerList[i].playerName;
            }
        }

        return name;
    }
}

/// <summary>
/// Roster record for one character: networkPlayer is the owning peer's number, and networkViewID is
/// the per-character key, which may be null for a human not yet updated.
/// </summary>
public class PlayerDataClass {
    public int networkPlayer;
    public int userID;

    public bool isDisconected = false;

    public string networkViewID;
    public string playerName;

    public int _playerDead;
    public int playerDead {
        get { return _playerDead; }
        set { _playerDead = value; }
    }

    public int playerScore;

    public bool isAI = false;

    public string playerRank;

    public CharInfo[] allChars = new CharInfo[4];

    public int playerKills = 0;
    public int playerTeam = 0;

    /// <summary>
    /// Returns a new record with the values listed; playerScore and allChars are not copied, so
    /// they keep the new instance's defaults of 0 and an array of four nulls.
    /// </summary>
    public PlayerDataClass Constructor() {
        PlayerDataClass p = new PlayerDataClass();
        p.networkPlayer = networkPlayer;
        p.userID = userID;
        p.playerName = playerName;
        p.networkViewID = networkViewID;
        p.playerDead = playerDead;
        p.playerKills = playerKills;
        p.playerTeam = playerTeam;
        p.isAI = isAI;
        p.isDisconected = isDisconected;
        p.playerRank = playerRank;

        return p;
    }
}


/// <summary>
/// One deck character: its id, its slot in the deck array and whether it is alive, which starts
/// true; posOnBoard stays 0 until set.
/// </summary>
public class CharInfo {
    public int id;
    public int posInArray;

    public bool alive = true;
    public int posOnBoard;

    public CharInfo(int tId, int tPosInArray) {
        id = tId;
        alive = true;

        posInArray = tPosInArray;
    }
}
