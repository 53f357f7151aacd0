// Stand-in for Photon PUN classic's PhotonView: identifies a networked object and sends RPCs, which
// run the [PunRPC] methods of the scripts on its GameObject when this client is among the targets.
using System;
using System.Reflection;
using UnityEngine;

public class PhotonView : MonoBehaviour
{
    private static int lastSceneViewId;
    private int id;

    /// <summary>Scene views get the next free id when first asked, as the editor would assign one.</summary>
    public int viewID
    {
        get { if (id == 0) id = ++lastSceneViewId; return id; }
        set { id = value; }
    }

    public static PhotonView Get(Component component) { return component.GetComponent<PhotonView>(); }

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        PhotonNetwork.Rpc(this, methodName, target, parameters ?? new object[0]);
    }

    /// <summary>Runs the [PunRPC] method on every script of this GameObject that has it.</summary>
    internal void Execute(string method, object[] args)
    {
        bool found = false;
        foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
        {
            if (behaviour == null) continue;
            MethodInfo info = PhotonNetwork.FindMethod(behaviour.GetType(), method, true);
            if (info == null) continue;
            found = true;
            ParameterInfo[] parameters = info.GetParameters();
            if (parameters.Length != args.Length)
            {
                Debug.LogError("PhotonView with ID " + viewID + " has no method \"" + method + "\" that takes " + args.Length + " argument(s).");
                continue;
            }
            object[] call = new object[args.Length];
            for (int i = 0; i < args.Length; i++) call[i] = Convert(args[i], parameters[i].ParameterType);
            EngineLoop.SafeInvoke(info, behaviour, call);
        }
        if (!found)
        {
            Debug.LogError("PhotonView with ID " + viewID + " has no method \"" + method + "\" marked with the [PunRPC](C#) or @PunRPC(JS) property! Args: " + args.Length);
        }
    }

    private static object Convert(object value, Type type)
    {
        if (value == null || type.IsInstanceOfType(value) || !(value is IConvertible)) return value;
        try { return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture); }
        catch (Exception) { return value; }
    }
}
