// Stand-in for the Unity engine: Instantiate's deep copy. Clones a GameObject hierarchy, copies each
// component's fields (lists/arrays element-wise, [Serializable] classes deep, UnityEvent persistent listeners),
// remaps references into the original hierarchy to their clones; also clones plain assets. And the defaults
// the engine's serializer gives a new component (no null lists, arrays, strings, events, serializable classes).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? pos, Quaternion? rot)
        {
            if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject root = original as GameObject ?? (original as Component)?.gameObject;
            if (root == null) return CloneAsset(original);
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            Vector3 wp = root.transform.position; Quaternion wr = root.transform.rotation;
            GameObject clone;
            EngineLoop.BeginDefer();
            try
            {
                clone = CloneTree(root, map);
                foreach (var kv in new List<KeyValuePair<Object, Object>>(map))
                    if (kv.Key is Component oc) CopyFields(oc, kv.Value, map, 0);
                clone.name = root.name + "(Clone)";
                Transform t = clone.transform;
                if (parent != null) t.SetParent(parent, false);
                if (pos.HasValue) { t.position = pos.Value; t.rotation = rot.Value; }
                else if (parent == null || worldSpace) { t.position = wp; t.rotation = wr; }
            }
            finally { EngineLoop.EndDefer(); }
            return original is Component c ? map[c] : clone;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, src.transform.GetType(), false);
            g.tag = src.tag; g.layer = src.layer; g.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = g; map[src.transform] = g.transform;
            EngineLoop.Register(g);
            foreach (Component comp in src.m_Components)
            {
                if (comp is Transform || comp.m_Destroyed) continue;
                Component c = g.AddRaw(comp.GetType());
                if (comp is Behaviour b) ((Behaviour)c).m_Enabled = b.m_Enabled;
                map[comp] = c;
            }
            EngineLoop.Refresh(g);
            foreach (Transform child in src.transform.m_Children)
            {
                GameObject cg = CloneTree(child.gameObject, map);
                cg.transform.m_Parent = g.transform;
                g.transform.m_Children.Add(cg.transform);
            }
            return g;
        }

        static Object CloneAsset(Object original)
        {
            Object c;
            if (original is Material m) c = new Material(m);
            else
            {
                Type t = original.GetType();
                c = (Object)(t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t));
                CopyFields(original, c, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance) { { original, c } }, 0);
            }
            c.name = original.name + "(Clone)";
            if (c is ScriptableObject) { EngineLoop.Call(c, "Awake"); EngineLoop.Call(c, "OnEnable"); }
            return c;
        }

        static bool IsEngineBase(Type t) => t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || t == typeof(object);

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = src.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    // Private fields without SerializeField and readonly fields are copied too;
                    // Unity's Instantiate copies only serialized fields and leaves the others as
                    // the new object's constructor and initializers set them.
                    if (f.IsNotSerialized || f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (TryCopy(f.GetValue(src), map, depth, out object v)) f.SetValue(dst, v);
                }
        }

        static bool TryCopy(object value, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = value;
            if (value == null) return true;
            if (value is Object o) { if (map.TryGetValue(o, out Object mo)) result = mo; return true; }
            Type t = value.GetType();
            if (value is Delegate) { result = null; return false; }
            if (t.IsValueType || value is string) return true;
            if (value is UnityEventBase e) { result = e.CloneFor(x => x != null && map.TryGetValue(x, out Object r) ? r : x); return true; }
            // Past seven levels of nesting the value is not copied and the clone keeps its own;
            // Unity's serializer goes down ten levels before it stops.
            if (depth > 7) return false;
            if (value is Array a)
            {
                // A multidimensional array is shared element-for-element through a shallow Clone
                // here, whereas Unity does not serialize such arrays, so its clone would not copy
                // them at all.
                if (a.Rank != 1) { result = a.Clone(); return true; }
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) if (TryCopy(a.GetValue(i), map, depth + 1, out object v)) na.SetValue(v, i);
                result = na; return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                Type et = t.GetGenericArguments()[0];
                foreach (object item in (IList)value)
                    nl.Add(TryCopy(item, map, depth + 1, out object v) ? v : (et.IsValueType ? Activator.CreateInstance(et) : null));
                result = nl; return true;
            }
            if (IsUserSerializable(t))
            {
                object n = RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(value, n, map, depth + 1);
                result = n; return true;
            }
            return false;
        }

        static bool IsUserSerializable(Type t) =>
            (t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsAbstract && t.Assembly != typeof(object).Assembly
            && !(t.Namespace ?? "").StartsWith("System") && !typeof(Object).IsAssignableFrom(t);

        /// <summary>New components get what the engine's serializer would give their serialized fields: no nulls.</summary>
        internal static void InitSerializedDefaults(object obj, int depth = 0)
        {
            for (Type t = obj.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    if (f.GetValue(obj) != null) continue;
                    Type ft = f.FieldType;
                    object v = null;
                    if (ft == typeof(string)) v = "";
                    else if (ft.IsArray && ft.GetArrayRank() == 1) v = Array.CreateInstance(ft.GetElementType(), 0);
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(ft);
                    else if (typeof(UnityEventBase).IsAssignableFrom(ft) && !ft.IsAbstract) v = Activator.CreateInstance(ft, true);
                    else if (depth < 3 && IsUserSerializable(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
                    {
                        v = Activator.CreateInstance(ft);
                        InitSerializedDefaults(v, depth + 1);
                    }
                    if (v != null) f.SetValue(obj, v);
                }
        }
    }
}
