// Stand-in for Photon PUN classic's client (PhotonNetwork): connects to the in-process server
// (PhotonServer), joins the lobby, creates/joins/leaves rooms, disconnects. Each operation's answer and each PUN
// callback arrives on a later frame, sent by name (by reflection, with PUN's argument shapes) to
// every active MonoBehaviour that has the method, through a hidden DontDestroyOnLoad object.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class PhotonNetwork
{
    private enum State { Disconnected, Connecting, OnMaster, InLobby, Busy, InRoom }

    private static State state = State.Disconnected;
    private static readonly PhotonPlayer local = new PhotonPlayer(true, -1, string.Empty);
    private static Room current;
    private static RoomInfo[] roomList = new RoomInfo[0];
    private static bool roomListPending;

    public static bool automaticallySyncScene { get; set; }
    public static string playerName { get { return local.NickName; } set { local.NickName = value; } }
    public static PhotonPlayer player { get { return local; } }
    public static bool connected { get { return state >= State.OnMaster; } }
    public static bool inRoom { get { return state == State.InRoom; } }
    public static Room room { get { return inRoom ? current : null; } }
    public static PhotonPlayer[] playerList { get { return inRoom ? current.players.ToArray() : new PhotonPlayer[0]; } }
    public static bool isMasterClient { get { return inRoom && current.Master == local; } }

    /// <summary>The rooms listed in the last room list update of the lobby.</summary>
    public static RoomInfo[] GetRoomList() { return roomList; }

    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (state != State.Disconnected)
        {
            Debug.LogWarning("ConnectUsingSettings() failed. Can only connect while in state 'Disconnected'. Current state: " + state);
            return false;
        }
        // gameVersion is ignored here, while PUN only matches clients of the same version. PUN,
        // with autoJoinLobby on by default, goes on into the lobby after connecting and calls
        // OnJoinedLobby. This stub stops on the master server and calls OnConnectedToMaster.
        state = State.Connecting;
        Later(ReachMaster);
        return true;
    }

    public static bool JoinLobby(TypedLobby typedLobby)
    {
        if (!Ready("JoinLobby")) return false;
        state = State.Busy;
        Later(() =>
        {
            state = State.InLobby;
            Send("OnJoinedLobby");
            RoomListChanged();
        });
        return true;
    }

    /// <summary>
    /// typedLobby is ignored here and in JoinLobby, so every room goes into one shared list,
    /// whereas PUN keeps rooms apart by the lobby they were created in.
    /// </summary>
    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!Ready("CreateRoom")) return false;
        State before = Busy();
        Later(() =>
        {
            short code; string message;
            Entered(PhotonServer.Create(local, roomName, roomOptions ?? new RoomOptions(), out code, out message),
                true, before, "OnPhotonCreateRoomFailed", code, message);
        });
        return true;
    }

    public static bool JoinRoom(string roomName)
    {
        if (!Ready("JoinRoom")) return false;
        State before = Busy();
        Later(() =>
        {
            short code; string message;
            Entered(PhotonServer.Join(local, roomName, out code, out message), false, before, "OnPhotonJoinRoomFailed", code, message);
        });
        return true;
    }

    /// <summary>Leaves the room: OnLeftRoom, then (back on the master server) OnConnectedToMaster.</summary>
    public static bool LeaveRoom(bool becomeInactive = true)
    {
        // becomeInactive is ignored here. In PUN it lets the player stay in the room as inactive
        // for as long as the room's player time to live allows.
        if (!inRoom)
        {
            Debug.LogWarning("PhotonNetwork.LeaveRoom() failed. Not in a room.");
            return false;
        }
        state = State.Busy;
        Later(() =>
        {
            PhotonServer.Leave(local);
            current = null;
            state = State.Connecting;
            Send("OnLeftRoom");
            Later(ReachMaster);
        });
        return true;
    }

    /// <summary>Disconnects, leaving the room if in one: OnLeftRoom (if it was), then OnDisconnectedFromPhoton.</summary>
    public static void Disconnect()
    {
        if (state == State.Disconnected) return;
        state = State.Busy;
        Later(() =>
        {
            bool left = PhotonServer.Leave(local);
            current = null;
            roomList = new RoomInfo[0];
            state = State.Disconnected;
            if (left) Send("OnLeftRoom");
            Send("OnDisconnectedFromPhoton");
        });
    }

    private static void ReachMaster()
    {
        if (state != State.Connecting) return;
        state = State.OnMaster;
        Send("OnConnectedToMaster");
    }

    private static bool Ready(string operation)
    {
        if (state == State.OnMaster || state == State.InLobby) return true;
        Debug.LogError(operation + " failed. Client is not on Master Server or not yet ready to call operations. Wait for callback: OnJoinedLobby or OnConnectedToMaster. State: " + state);
        return false;
    }

    private static State Busy()
    {
        State before = state;
        state = State.Busy;
        return before;
    }

    private static void Entered(Room joined, bool created, State before, string failCallback, short code, string message)
    {
        if (joined == null)
        {
            state = before;
            Send(failCallback, (object)new object[] { code, message });
            return;
        }
        current = joined;
        state = State.InRoom;
        if (created) Send("OnCreatedRoom");
        Send("OnJoinedRoom");
    }

    internal static void RoomListChanged()
    {
        if (state != State.InLobby || roomListPending) return;
        roomListPending = true;
        Later(() =>
        {
            roomListPending = false;
            if (state != State.InLobby) return;
            roomList = PhotonServer.Listed();
            Send("OnReceivedRoomListUpdate");
        });
    }

    internal static void ResetClient()
    {
        state = State.Disconnected;
        current = null;
        roomList = new RoomInfo[0];
        roomListPending = false;
        local.ID = -1;
        PhotonDispatcher.Clear();
    }

    /// <summary>Sends an RPC from this client: recorded by the server, run here if this client is a target.</summary>
    internal static void Rpc(PhotonView view, string method, PhotonTargets target, object[] args)
    {
        if (state < State.OnMaster)
        {
            Debug.LogError("Cannot send messages when not connected. Either connect to Photon OR use offline mode!");
            return;
        }
        if (!inRoom)
        {
            Debug.LogWarning("RPCs can only be sent in rooms. Call of \"" + method + "\" gets executed locally only, if at all.");
            return;
        }
        PhotonServer.Record(current, local, view.viewID, method, target, args);
        switch (target)
        {
            case PhotonTargets.All:
                view.Execute(method, args);
                break;
            case PhotonTargets.MasterClient:
                if (isMasterClient) view.Execute(method, args);
                break;
        }
    }

    internal static void Later(Action action) { PhotonDispatcher.Enqueue(action); }

    /// <summary>Calls the named PUN callback on every active MonoBehaviour that has it.</summary>
    internal static void Send(string callback, params object[] args)
    {
        foreach (MonoBehaviour behaviour in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            if (behaviour == null || !behaviour.isActiveAndEnabled) continue;
            MethodInfo method = FindMethod(behaviour.GetType(), callback, false);
            if (method == null) continue;
            int count = method.GetParameters().Length;
            if (count != 0 && count != args.Length) continue;
            EngineLoop.SafeInvoke(method, behaviour, count == 0 ? null : args);
        }
    }

    private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

    /// <summary>A method declared on the type or a base script, public or not (optionally only [PunRPC] ones).</summary>
    internal static MethodInfo FindMethod(Type type, string name, bool rpcOnly)
    {
        string key = type.FullName + "." + name + (rpcOnly ? "#rpc" : "");
        MethodInfo found;
        if (methods.TryGetValue(key, out found)) return found;
        for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
        {
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (m.Name == name && (!rpcOnly || m.IsDefined(typeof(PunRPC), true))) { found = m; break; }
            }
        }
        methods[key] = found;
        return found;
    }
}

/// <summary>The hidden object whose Update delivers PUN answers and callbacks one frame or more after they were queued.</summary>
internal class PhotonDispatcher : MonoBehaviour
{
    private static PhotonDispatcher instance;
    private static readonly List<KeyValuePair<int, Action>> queue = new List<KeyValuePair<int, Action>>();

    internal static void Enqueue(Action action)
    {
        if (instance == null)
        {
            GameObject go = new GameObject("PhotonMono");
            go.hideFlags = HideFlags.HideInHierarchy;
            DontDestroyOnLoad(go);
            instance = go.AddComponent<PhotonDispatcher>();
        }
        queue.Add(new KeyValuePair<int, Action>(Time.frameCount, action));
    }

    internal static void Clear() { queue.Clear(); }

    void Update()
    {
        // Due: everything not queued during this very frame (an entry from before a clock reset too).
        int due = 0;
        while (due < queue.Count && queue[due].Key != Time.frameCount) due++;
        if (due == 0) return;
        var actions = queue.GetRange(0, due);
        queue.RemoveRange(0, due);
        foreach (var entry in actions)
        {
            try { entry.Value(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }
}
