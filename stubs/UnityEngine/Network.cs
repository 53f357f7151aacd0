// Stand-in for Unity's legacy networking (Network, NetworkView, RPCs): one peer with no transport.
// It can make itself the server (InitializeServer) and has no connections. NetworkView.RPC with
// RPCMode.All/AllBuffered (or Server while this peer is the server) runs the [RPC] method on the
// scripts of the view's GameObject here; Others/OthersBuffered reach no one.
using System;
using System.Reflection;

namespace UnityEngine
{
    public enum RPCMode { Server = 0, Others = 1, All = 2, OthersBuffered = 5, AllBuffered = 6 }

    public enum NetworkConnectionError { NoError = 0, ConnectionFailed = 15, AlreadyConnectedToServer = 16 }

    public enum NetworkDisconnection { LostConnection = 20, Disconnected = 19 }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RPCAttribute : Attribute
    {
    }

    /// <summary>A peer: 0 is the server, -1 a peer that is not connected.</summary>
    public struct NetworkPlayer
    {
        private readonly int index;

        public NetworkPlayer(int index) { this.index = index; }

        public override string ToString() { return index.ToString(); }
        public override bool Equals(object other) { return other is NetworkPlayer && ((NetworkPlayer)other).index == index; }
        public override int GetHashCode() { return index; }
        public static bool operator ==(NetworkPlayer a, NetworkPlayer b) { return a.index == b.index; }
        public static bool operator !=(NetworkPlayer a, NetworkPlayer b) { return a.index != b.index; }
    }

    public struct NetworkViewID
    {
        private readonly int id;

        public NetworkViewID(int id) { this.id = id; }

        public static NetworkViewID unassigned { get { return new NetworkViewID(0); } }

        public override string ToString() { return "SceneID: " + id + " Level Prefix: 0"; }
        public override bool Equals(object other) { return other is NetworkViewID && ((NetworkViewID)other).id == id; }
        public override int GetHashCode() { return id; }
        public static bool operator ==(NetworkViewID a, NetworkViewID b) { return a.id == b.id; }
        public static bool operator !=(NetworkViewID a, NetworkViewID b) { return a.id != b.id; }
    }

    public struct NetworkMessageInfo
    {
        public NetworkPlayer sender;
        public double timestamp;
        public NetworkView networkView;
    }

    public static class Network
    {
        private static bool server;

        public static bool isServer { get { return server; } }
        public static NetworkPlayer player { get { return new NetworkPlayer(server ? 0 : -1); } }
        /// <summary>One peer: no one is ever connected to it.</summary>
        public static NetworkPlayer[] connections { get { return new NetworkPlayer[0]; } }
        public static int listenPort { get; private set; }

        /// <summary>
        /// Only records the port and marks this peer as the server: connections and useNat are
        /// ignored and no socket is opened, unlike Unity, which starts listening on that port.
        /// </summary>
        public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
        {
            if (server) return NetworkConnectionError.AlreadyConnectedToServer;
            server = true;
            Network.listenPort = listenPort;
            return NetworkConnectionError.NoError;
        }

        public static void Disconnect()
        {
            if (!server) return;
            server = false;
            listenPort = 0;
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (behaviour != null && behaviour.isActiveAndEnabled)
                    NetworkView.Call(behaviour, "OnDisconnectedFromServer", false, NetworkDisconnection.Disconnected);
            }
        }
    }

    public class NetworkView : Behaviour
    {
        private static int lastViewId;
        private NetworkViewID id;

        /// <summary>Scene views get the next free id when first asked, as the editor would assign one.</summary>
        public NetworkViewID viewID
        {
            get { if (id == NetworkViewID.unassigned) id = new NetworkViewID(++lastViewId); return id; }
            set { id = value; }
        }

        public void RPC(string name, RPCMode mode, params object[] args)
        {
            // AllBuffered runs just like All, and nothing is stored, unlike Unity, which keeps
            // buffered calls to replay to players who connect later.
            bool here = mode == RPCMode.All || mode == RPCMode.AllBuffered || (mode == RPCMode.Server && Network.isServer);
            if (!here) return;
            bool found = false;
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
            {
                if (behaviour != null) found |= Call(behaviour, name, true, args ?? new object[0]);
            }
            if (!found)
            {
                Debug.LogError("RPC call failed because the function '" + name + "' does not exist in any script attached to '" + gameObject.name + "'");
            }
        }

        /// <summary>Calls the named method (only [RPC] ones if rpcOnly) with the arguments converted to its
        /// parameters, plus a NetworkMessageInfo if it takes one last; returns whether the script has it.</summary>
        internal static bool Call(MonoBehaviour target, string name, bool rpcOnly, params object[] args)
        {
            MethodInfo method = null;
            for (Type t = target.GetType(); method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && (!rpcOnly || m.IsDefined(typeof(RPCAttribute), true))) { method = m; break; }
                }
            }
            if (method == null) return false;
            ParameterInfo[] parameters = method.GetParameters();
            int count = parameters.Length;
            bool withInfo = count == args.Length + 1 && parameters[count - 1].ParameterType == typeof(NetworkMessageInfo);
            if (rpcOnly && count != args.Length && !withInfo)
            {
                Debug.LogError("RPC '" + name + "' takes " + count + " parameters but got " + args.Length);
                return true;
            }
            if (!rpcOnly && count > args.Length) return true; // a message handler that wants more than is sent is skipped
            object[] call = new object[count];
            for (int i = 0; i < count; i++)
            {
                // The timestamp here is Time.time, unlike Unity, which stamps the message with the
                // network clock.
                call[i] = i < args.Length ? Convert(args[i], parameters[i].ParameterType)
                    : new NetworkMessageInfo { sender = Network.player, timestamp = Time.time, networkView = target.GetComponent<NetworkView>() };
            }
            EngineLoop.SafeInvoke(method, target, call);
            return true;
        }

        private static object Convert(object value, Type type)
        {
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value) || !(value is IConvertible)) return value;
            try { return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture); }
            catch (Exception) { return value; }
        }
    }
}
