// Stand-in for the Photon cloud server: rooms, their players and a record of every RPC relayed,
// all in process. Besides serving the local client (PhotonNetwork), it lets a test act as other
// clients: CreateRoomAs / JoinRoomAs, read Rooms and RpcLog, and Reset.
using System.Collections.Generic;
using System.Linq;

public static class PhotonServer
{
    public class RpcRecord
    {
        public string Room;
        public string Sender;   // the sender's NickName
        public int ViewID;
        public string Method;
        public PhotonTargets Target;
        public object[] Args;

        public override string ToString()
        {
            return string.Format("{0} -> {1} [{2}] view {3} in '{4}'", Sender, Method, Target, ViewID, Room);
        }
    }

    // Photon's error codes for failed room operations.
    internal const short GameIdAlreadyExists = 32766, GameFull = 32765, GameClosed = 32764,
        GameDoesNotExist = 32758;

    private static readonly List<Room> rooms = new List<Room>();
    private static readonly Dictionary<string, PhotonPlayer> remotes = new Dictionary<string, PhotonPlayer>();
    private static readonly Dictionary<PhotonPlayer, Room> whereIs = new Dictionary<PhotonPlayer, Room>();

    /// <summary>Every RPC relayed in any room, in order.</summary>
    public static readonly List<RpcRecord> RpcLog = new List<RpcRecord>();

    /// <summary>All rooms on the server, hidden and closed ones too.</summary>
    public static IList<Room> Rooms { get { return rooms.AsReadOnly(); } }

    /// <summary>Another client, named nickName, creates a room and stays in it.</summary>
    public static bool CreateRoomAs(string nickName, string roomName, RoomOptions options)
    {
        short code; string message;
        return Create(Remote(nickName), roomName, options ?? new RoomOptions(), out code, out message) != null;
    }

    /// <summary>Another client, named nickName, joins an existing room.</summary>
    public static bool JoinRoomAs(string nickName, string roomName)
    {
        short code; string message;
        return Join(Remote(nickName), roomName, out code, out message) != null;
    }

    /// <summary>Empties the server and puts the local client back to disconnected.</summary>
    public static void Reset()
    {
        rooms.Clear();
        remotes.Clear();
        whereIs.Clear();
        RpcLog.Clear();
        PhotonNetwork.ResetClient();
    }

    private static PhotonPlayer Remote(string nickName)
    {
        PhotonPlayer player;
        if (!remotes.TryGetValue(nickName, out player))
        {
            player = new PhotonPlayer(false, -1, nickName);
            remotes[nickName] = player;
        }
        return player;
    }

    internal static Room Find(string roomName) { return rooms.FirstOrDefault(r => r.Name == roomName); }

    /// <summary>What the lobby lists: visible, open rooms, as snapshots.</summary>
    internal static RoomInfo[] Listed()
    {
        return rooms.Where(r => r.IsVisible && r.IsOpen).Select(r => new RoomInfo(r)).ToArray();
    }

    internal static Room Create(PhotonPlayer player, string roomName, RoomOptions options, out short code, out string message)
    {
        code = 0; message = null;
        if (string.IsNullOrEmpty(roomName)) roomName = System.Guid.NewGuid().ToString();
        if (whereIs.ContainsKey(player)) Leave(player);
        if (Find(roomName) != null)
        {
            code = GameIdAlreadyExists; message = "A game with the specified id already exist.";
            return null;
        }
        Room room = new Room(roomName, options);
        rooms.Add(room);
        Enter(player, room);
        return room;
    }

    internal static Room Join(PhotonPlayer player, string roomName, out short code, out string message)
    {
        code = 0; message = null;
        Room room = Find(roomName);
        if (room == null) { code = GameDoesNotExist; message = "Game does not exist"; return null; }
        if (!room.IsOpen) { code = GameClosed; message = "Game closed"; return null; }
        if (room.MaxPlayers > 0 && room.PlayerCount >= room.MaxPlayers) { code = GameFull; message = "Game full"; return null; }
        if (whereIs.ContainsKey(player)) Leave(player);
        Enter(player, room);
        return room;
    }

    private static void Enter(PhotonPlayer player, Room room)
    {
        room.Add(player);
        whereIs[player] = room;
        if (!player.IsLocal && PhotonNetwork.room == room)
        {
            PhotonNetwork.Later(() => PhotonNetwork.Send("OnPhotonPlayerConnected", player));
        }
        RoomListChanged();
    }

    internal static bool Leave(PhotonPlayer player)
    {
        Room room;
        if (!whereIs.TryGetValue(player, out room)) return false;
        PhotonPlayer oldMaster = room.Master;
        room.Remove(player);
        whereIs.Remove(player);
        if (room.PlayerCount == 0) rooms.Remove(room);
        if (!player.IsLocal && PhotonNetwork.room == room)
        {
            PhotonPlayer newMaster = room.Master;
            PhotonNetwork.Later(() => PhotonNetwork.Send("OnPhotonPlayerDisconnected", player));
            if (oldMaster == player && newMaster != null)
            {
                PhotonNetwork.Later(() => PhotonNetwork.Send("OnMasterClientSwitched", newMaster));
            }
        }
        if (player.IsLocal) player.ID = -1;
        RoomListChanged();
        return true;
    }

    internal static void Record(Room room, PhotonPlayer sender, int viewID, string method, PhotonTargets target, object[] args)
    {
        RpcLog.Add(new RpcRecord { Room = room.Name, Sender = sender.NickName, ViewID = viewID, Method = method, Target = target, Args = args });
    }

    /// <summary>Lobby members get a fresh room list whenever a room changes.</summary>
    internal static void RoomListChanged() { PhotonNetwork.RoomListChanged(); }
}
