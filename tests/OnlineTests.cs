using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ExitGames.Client.Photon;
using MiniJSON;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OnlineTests
{
    static RoomOptions Table(string table, byte max = 4)
    {
        var props = new Hashtable();
        if (table != null) props["Table"] = table;
        return new RoomOptions { MaxPlayers = max, CustomRoomProperties = props };
    }

    static List<string> StartOnline(params string[] pickMap)
    {
        var lines = Play.Do("click btnMultiplayer", "wait 0.1");
        lines.AddRange(Play.Do(pickMap));
        lines.AddRange(Play.Do("click btnPlay", "wait 3"));
        return lines;
    }

    static List<string> BackToMain()
    {
        return Play.Do("click pnlHud/btnSettings", "wait 0.1", "click btnBackToMain", "wait 3");
    }

    static int Players(string room)
    {
        return PhotonServer.Rooms.Single(r => r.Name == room).PlayerCount;
    }

    // N1: multiplayer from the menu creates the table's room, the local player plays a turn whose
    // state changes and soldier move go out as RPCs, and back to main leaves the room.
    [Fact]
    public void MultiplayerFromTheMenuPlaysATurnOverTheRoomAndLeaves()
    {
        Play.NewInstall();
        Play.Do("type InputField Ann");
        Assert.Contains("Log: Room created succesfully", StartOnline());

        GameController gc = GameController.instance;
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal("Ann's1", PhotonNetwork.room.Name);
        Player me = Assert.Single(gc.allPlayers);
        Assert.Same(me, gc.mePlayer);
        Assert.True(me.photonPlayer.IsLocal);
        Assert.All(me.soldiers, s => Assert.Equal(PosOnField.inHome, s.posOnField));
        // the master also runs the server's side: its player database holds it
        Assert.Equal("Ann", Assert.Single(Host.Find("Multiplayer").GetComponent<PlayerDatabase>().PlayerList).playerName);
        // listeners are told which enemy left
        Transform left = null, bob = new GameObject("Bob").transform;
        gc.enemyDisconnected += enemy => left = enemy;
        gc.PlayerLeaved(bob);
        Assert.Same(bob, left);

        gc.dice.diceReturnState = Dice.DiceReturnState.valuePredefined;
        gc.dice.predinedNumber = 6;
        List<string> shown = Play.Do("tap Dice", "wait 1", "tap Blue/BRB_archer", "wait 3", "show");
        Assert.Contains("  soldier blue Troops/Blue/BRB_archer(Clone) on Field30 (inField)", shown);
        Assert.Contains("  turn: blue (human) clickToSpinDice, die 6", shown);
        var sent = PhotonServer.RpcLog.Where(r => r.Room == "Ann's1" && r.Target == PhotonTargets.Others).ToList();
        Assert.Equal("clickToSpinDice diceSpining chooseCharacter inCharacterMove move:0,0,30 clickToSpinDice", string.Join(" ", sent.Select(r =>
            r.Method == "ChangeStateOverNetwork" ? ((MyState)r.Args[0]).ToString() : "move:" + string.Join(",", r.Args))));

        BackToMain();
        Assert.Equal(0, Application.loadedLevel);
        Assert.False(PhotonNetwork.inRoom);
        Assert.Empty(PhotonServer.Rooms);
        Play.NoExceptions();
    }

    // N1 rules: a table nobody plays gets a new room even while another table's room is held; after
    // leaving, the next game connects again and joins the room that now holds the chosen table.
    [Fact]
    public void EachTableFindsItsOwnRoomAndAJoinerAsksTheMasterForTheGame()
    {
        Play.NewInstall();
        Play.Do("type InputField Ann");
        StartOnline();
        PhotonServer.JoinRoomAs("Bob", "Ann's1");
        BackToMain();
        Assert.Equal(1, Players("Ann's1"));

        StartOnline("drag ScrollContainerMaps -400", "wait 1");
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal("Ann's2", PhotonNetwork.room.Name);
        Assert.Equal("2", PhotonNetwork.room.CustomProperties["Table"]);
        Assert.Equal(1, Players("Ann's1"));
        Assert.Single(GameController.instance.allPlayers);

        BackToMain();
        StartOnline("drag ScrollContainerMaps 400", "wait 1");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal("Ann's1", PhotonNetwork.room.Name);
        Assert.False(PhotonNetwork.isMasterClient);
        Assert.Equal(2, GameController.instance.allPlayers.Count);
        Assert.True(GameController.instance.mePlayer.photonPlayer.IsLocal);
        Assert.Contains(PhotonServer.RpcLog, r => r.Method == "GetCurrentDataFromServer" && r.Room == "Ann's1"
            && r.Target == PhotonTargets.MasterClient && r.Args[0] == PhotonNetwork.player);
        Play.NoExceptions();
    }

    // N2: LobbyNetwork connects on start and joins the first open room (a full one is passed over);
    // CreateRoom makes a room named from its text field, and a refused name is reported.
    [Fact]
    public void LobbyNetworkJoinsAnOpenRoomAndCreateRoomReportsARefusal()
    {
        Play.NewInstall();
        Host.Find("Multiplayer").SetActive(false); // a lobby scene holds only the lobby pieces
        PhotonServer.CreateRoomAs("Bob", "Bob's room", Table(null, 1));
        PhotonServer.CreateRoomAs("Cid", "Cid's room", Table(null));
        var lobby = new GameObject("Lobby");
        lobby.AddComponent<LobbyNetwork>();
        Play.Do("wait 0.2");
        Assert.Equal("Cid's room", PhotonNetwork.room.Name);
        Assert.Equal(2, Players("Cid's room"));

        Object.Destroy(lobby);
        PhotonNetwork.LeaveRoom();
        Play.Do("wait 0.1");
        var go = new GameObject("CreateRoom");
        Text roomName = go.AddComponent<Text>();
        CreateRoom create = go.AddComponent<CreateRoom>();
        typeof(CreateRoom).GetField("_roomName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(create, roomName);
        roomName.text = "Bob's room";
        create.OnClick_CreateRoom();
        Assert.Contains("Log: Create room failedA game with the specified id already exist.", Play.Do("wait 0.1"));
        Assert.False(PhotonNetwork.inRoom);

        roomName.text = "Ann's table";
        create.OnClick_CreateRoom();
        Assert.Contains("Log: Room created succesfully", Play.Do("wait 0.1"));
        Assert.Equal("Ann's table", PhotonNetwork.room.Name);
        Play.NoExceptions();
    }

    // N3: PlayerDatabase over the legacy network view: this peer as the server adds itself and an AI
    // player, queries them, counts kills, removes a disconnected peer; as a client it reads the
    // server's JSON player list in chunks, and again on a later update.
    [Fact]
    public void PlayerDatabaseKeepsThePlayersAndReadsTheServersListInChunks()
    {
        Play.NewInstall();
        Play.Do("type InputField Ann", "click btnSinglePlayer", "wait 0.1");
        PlayerDatabase db = Host.Find("Multiplayer").GetComponent<PlayerDatabase>();
        NetworkView view = db.GetComponent<NetworkView>();
        Network.InitializeServer(4, 25000, false);
        db.InitializeMeAsServer();
        db.InitializeMeAsServer();
        Helpers.NetViewID = "annView";
        db.UpdatePlayer();
        var bot = new GameObject("Bot", typeof(NetworkView));
        db.AIPlayer(GameController.instance, bot, "Bot", 1, "", 0, true, 4, true, false, "general");
        string botView = bot.GetComponent<NetworkView>().viewID.ToString();

        Assert.Equal(new[] { botView }, db.GetEnemyTeamPlayers("annView"));
        db.IncreseMyKills();
        Assert.Equal(1, db.GetMyKills());
        db.ResetAllKills();
        Assert.Equal(0, db.GetMyKills());
        Assert.Equal(new[] { "annView", botView }, db.GetAllDiscPlayers(Network.player));
        // a server whose decimal separator is a comma still sends the list
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try { db.SetAllData(); }
        finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
        Play.NoExceptions();
        view.RPC("RemovePlayerFromList", RPCMode.All, Network.player);
        Assert.Empty(db.PlayerList);

        Network.Disconnect();
        int received = 0;
        GameController.instance.onServerDataReceived += () => received++;
        string json = Json.Serialize(new Dictionary<string, object> {
            { "0", new Dictionary<string, object> { { "networkPlayer", "0" }, { "networkViewID", "hostView" }, { "playerName", "Host" },
                { "playerKills", "2" }, { "playerDead", "1" }, { "playerTeam", "1" }, { "playerScore", "0" }, { "isAI", "False" }, { "playerRank", "general" } } },
            { "1", new Dictionary<string, object> { { "networkPlayer", "0" }, { "networkViewID", "botView" }, { "playerName", "Bot" }, { "isAI", "True" } } },
            { "2", new Dictionary<string, object> { { "networkPlayer", "1" }, { "networkViewID", null }, { "playerName", "Cid" } } } });
        int third = json.Length / 3;
        view.RPC("ReturnDataToPlayer", RPCMode.All, Network.player, json.Substring(0, third), 3);
        view.RPC("ReturnDataToPlayer", RPCMode.All, Network.player, json.Substring(third, third), 2);
        Assert.Equal(0, received);
        view.RPC("ReturnDataToPlayer", RPCMode.All, Network.player, json.Substring(2 * third), 0);
        Assert.Equal(1, received);
        Assert.Equal(new[] { "Host", "Bot", "Cid" }, db.PlayerList.Select(p => p.playerName));
        Assert.Equal(2, db.FindCharacter("hostView").playerKills);

        view.RPC("ReturnDataToPlayer", RPCMode.All, Network.player, json.Replace("\"2\"", "\"3\""), 0);
        Assert.Equal(2, received);
        Assert.Equal(3, db.FindCharacter("hostView").playerKills);
        view.RPC("ReturnDataToPlayer", RPCMode.All, new NetworkPlayer(5), "{}", 0);
        Assert.Equal(2, received);
        Play.NoExceptions();
    }

    // N3 (a harmless mistake): asking for an online room while offline is refused with a notice.
    [Fact]
    public void CreateRoomGlobalIsRefusedOffline()
    {
        Play.NewInstall();
        Application.internetReachability = NetworkReachability.NotReachable;
        GameController.instance.CreateRoomGlobal();
        List<string> shown = Play.Do("wait 1", "show");
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Assert.Contains("  Canvas/LudoStandardView(Clone)/pnlGNotification/lblGNotificationText1: You must be connected to internet to play with other players", shown);
        Assert.Equal(Color.red, Host.Find("lblGNotificationText1").GetComponent<Text>().color);
        Assert.Equal("scene 0 Menu, panel pnlMain", shown[0]);
        Assert.False(PhotonNetwork.connected);
        Play.NoExceptions();
    }
}
