// Stand-in for Photon PUN classic: its plain types (Hashtable, PunBehaviour, PunRPC, PhotonTargets,
// PhotonPlayer, RoomInfo, Room, RoomOptions, TypedLobby). Rooms and players live in the in-process
// server (PhotonServer); the client side is PhotonNetwork.
using System;
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    /// <summary>Photon's Hashtable: a dictionary whose indexer returns null for a missing key.</summary>
    public class Hashtable : Dictionary<object, object>
    {
        public new object this[object key]
        {
            get { object value; TryGetValue(key, out value); return value; }
            set { base[key] = value; }
        }
    }
}

namespace Photon
{
    /// <summary>Base class for scripts that take PUN callbacks (callbacks are found by name).</summary>
    public class PunBehaviour : UnityEngine.MonoBehaviour
    {
    }
}

/// <summary>Marks a method that PhotonView.RPC may call.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
}

public enum PhotonTargets { All, Others, MasterClient }

[Serializable]
public class PhotonPlayer
{
    public PhotonPlayer(bool isLocal, int id, string nickName)
    {
        IsLocal = isLocal;
        ID = id;
        NickName = nickName;
    }

    /// <summary>Actor number in the current room (-1 outside a room).</summary>
    public int ID { get; internal set; }
    public string NickName { get; set; }
    public bool IsLocal { get; private set; }

    public override string ToString() { return string.Format("#{0:00} '{1}'", ID, NickName); }
}

public class TypedLobby
{
    public static readonly TypedLobby Default = new TypedLobby();
    public string Name = string.Empty;
}

public class RoomOptions
{
    private bool visible = true;
    private bool open = true;

    public bool IsVisible { get { return visible; } set { visible = value; } }
    public bool isVisible { get { return visible; } set { visible = value; } }
    public bool IsOpen { get { return open; } set { open = value; } }
    public bool isOpen { get { return open; } set { open = value; } }
    /// <summary>0 means no limit.</summary>
    public byte MaxPlayers;
    public ExitGames.Client.Photon.Hashtable CustomRoomProperties;
}

/// <summary>A room as listed in the lobby: a snapshot taken when the list was sent.</summary>
public class RoomInfo
{
    protected bool open;
    protected bool visible;
    protected int playerCount;

    protected RoomInfo(string name, RoomOptions options)
        : this(name, options.IsOpen, options.IsVisible, 0, options.MaxPlayers, options.CustomRoomProperties) { }

    internal RoomInfo(RoomInfo source)
        : this(source.Name, source.open, source.visible, source.playerCount, source.MaxPlayers, source.CustomProperties) { }

    private RoomInfo(string name, bool open, bool visible, int playerCount, byte maxPlayers, ExitGames.Client.Photon.Hashtable properties)
    {
        Name = name;
        this.open = open;
        this.visible = visible;
        this.playerCount = playerCount;
        MaxPlayers = maxPlayers;
        CustomProperties = new ExitGames.Client.Photon.Hashtable();
        if (properties != null) foreach (var pair in properties) CustomProperties[pair.Key] = pair.Value;
    }

    public string Name { get; private set; }
    public byte MaxPlayers { get; private set; }
    public int PlayerCount { get { return playerCount; } }
    public bool IsOpen { get { return open; } }
    public bool IsVisible { get { return visible; } }
    public ExitGames.Client.Photon.Hashtable CustomProperties { get; private set; }

    public override string ToString()
    {
        return string.Format("Room: '{0}' {1},{2} {3}/{4}", Name, visible ? "visible" : "hidden",
            open ? "open" : "closed", playerCount, MaxPlayers);
    }
}

/// <summary>A live room on the server; the client's PhotonNetwork.room is this object.</summary>
public class Room : RoomInfo
{
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    internal int lastActorNumber;

    internal Room(string name, RoomOptions options) : base(name, options) { }

    public new bool IsOpen
    {
        get { return open; }
        set { open = value; PhotonServer.RoomListChanged(); }
    }

    public new bool IsVisible
    {
        get { return visible; }
        set { visible = value; PhotonServer.RoomListChanged(); }
    }

    /// <summary>The player with the lowest actor number is the master client.</summary>
    internal PhotonPlayer Master
    {
        get
        {
            PhotonPlayer master = null;
            foreach (var p in players) if (master == null || p.ID < master.ID) master = p;
            return master;
        }
    }

    internal void Add(PhotonPlayer player)
    {
        player.ID = ++lastActorNumber;
        players.Add(player);
        playerCount = players.Count;
    }

    internal void Remove(PhotonPlayer player)
    {
        players.Remove(player);
        playerCount = players.Count;
    }
}
