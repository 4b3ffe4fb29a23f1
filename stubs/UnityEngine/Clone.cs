// Stand-in for the Unity engine (UnityEngine): Instantiate's deep copy of an object tree (fields copied as the
// engine serializes them, references into the copied tree re-pointed) and the blank wiring of placeholder prefabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (srcRoot == null)
            {
                Object copy = original.CloneRaw();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneTree(srcRoot, null, map, pairs);
            root.name = srcRoot.name + "(Clone)";
            foreach (var p in pairs) CopyFields(p.Key, p.Value, map);

            Transform rt = root.m_Transform;
            if (parent != null)
            {
                rt.SetParent(parent, false);
            }
            else
            {
                rt.localPosition = place ? position : srcRoot.m_Transform.position;
                rt.localRotation = place ? rotation : srcRoot.m_Transform.rotation;
            }
            if (parent != null && place) { rt.position = position; rt.rotation = rotation; }

            // The copy joins the scene: register it, then run Awake/OnEnable as activation does. A prefab copied
            // while blank wiring is being made (by a blank script's Awake) gets its own wiring in full.
            foreach (Transform t in rt.SelfAndDescendants())
            {
                GameObject g = t.m_GameObject;
                g.m_IsAsset = false;
                Scene.Register(g);
                foreach (MonoBehaviour mb in g.m_Components.OfType<MonoBehaviour>()) Scene.RegisterBehaviour(mb);
            }
            int fillDepth = s_FillDepth;
            s_FillDepth = 0;
            try { Scene.RefreshActive(root); } finally { s_FillDepth = fillDepth; }

            Object result;
            return map.TryGetValue(original, out result) ? result : root;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject go = new GameObject(src.name, true);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.m_Placeholder = src.m_Placeholder;
            go.layer = src.layer;
            go.tag = src.tag;
            go.hideFlags = src.hideFlags;
            map[src] = go;
            Transform st = src.m_Transform, dt = go.m_Transform;
            map[st] = dt;
            dt.localPosition = st.localPosition;
            dt.localRotation = st.localRotation;
            dt.localScale = st.localScale;
            if (parent != null) { dt.m_Parent = parent; parent.m_Children.Add(dt); }
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.m_GameObject = go;
                nc.m_PrefabNulls = c.m_PrefabNulls;
                Behaviour b = c as Behaviour;
                if (b != null) ((Behaviour)nc).m_Enabled = b.m_Enabled;
                go.m_Components.Add(nc);
                map[c] = nc;
                pairs.Add(new KeyValuePair<Component, Component>(c, nc));
            }
            foreach (Transform child in st.m_Children.ToList())
                if (!child.m_Destroyed) CloneTree(child.m_GameObject, dt, map, pairs);
            return go;
        }

        static bool IsStandIn(Type t)
        {
            string an = t.Assembly.GetName().Name;
            return t.Assembly == typeof(Object).Assembly || an == "NGUI" || an == "Plugins";
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool standIn = IsStandIn(t);
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (!IsCopied(f, standIn)) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
                }
            }
        }

        static bool HasSerializeField(FieldInfo f) { return f.IsDefined(typeof(SerializeField), true); }

        // The fields the engine serializes: public or [SerializeField], not [NonSerialized], of a type it stores.
        // The stand-ins (engine, NGUI, plug-ins) keep their settable state in private fields, as the real ones keep
        // it in serialized fields: for their types, private fields holding plain data (strings, numbers, enums,
        // the engine's structs, object references; not bools, which are mostly run-time flags) count too.
        static bool IsCopied(FieldInfo f, bool standIn)
        {
            if (f.IsStatic || f.IsLiteral || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            Type t = f.FieldType;
            if (!IsSerializableType(t)) return false;
            if (f.IsPublic || HasSerializeField(f)) return true;
            if (!standIn) return false;
            return t == typeof(string) || t.IsEnum || (t.IsPrimitive && t != typeof(bool)) || typeof(Object).IsAssignableFrom(t)
                || (t.IsValueType && t.Assembly == typeof(Object).Assembly);
        }

        static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsPointer) return false;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSerializableType(t.GetElementType());
            if (t.IsGenericType)
                return t.GetGenericTypeDefinition() == typeof(List<>) && IsSerializableType(t.GetGenericArguments()[0]);
            if (t.Assembly == typeof(Object).Assembly) return t.IsValueType || t == typeof(AnimationCurve) || t.IsDefined(typeof(SerializableAttribute), false);
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            if (t.IsAbstract || t.IsInterface) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            Object o = v as Object;
            if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (t.Assembly == typeof(Object).Assembly && t.IsValueType) return v;
            if (depth > 7) return null;
            if (t.IsArray)
            {
                Array a = (Array)v;
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) list.Add(CopyValue(e, map, depth + 1));
                return list;
            }
            if (v is AnimationCurve curve) return new AnimationCurve(curve.keys);
            if (!IsSerializableType(t)) return v;
            object copy = t.IsValueType || t.GetConstructor(Type.EmptyTypes) == null ? RuntimeHelpers.GetUninitializedObject(t) : Activator.CreateInstance(t, true);
            for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                foreach (FieldInfo f in bt.GetFields(Fields))
                    if (IsCopied(f, false)) f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
            return copy;
        }

        // Placeholder prefabs: before Awake, null fields that the engine would serialize get the prefab's wiring with
        // blank art: a blank child for a GameObject or Component field, empty lists and arrays, "" for strings.
        static int s_FillDepth;

        internal static void FillPrefabWiring(MonoBehaviour mb)
        {
            // Blank scripts made for the wiring get their own wiring in turn; six levels are enough.
            if (s_FillDepth >= 6) return;
            s_FillDepth++;
            try { Fill(mb); } finally { s_FillDepth--; }
        }

        static void Fill(MonoBehaviour mb)
        {
            for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                if (IsStandIn(t)) continue;
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    // A field of the script's own type links another of its kind at run time (a battle's taunting
                    // avatar): a prefab holds no copy of itself, so it stays empty, as a prefab data null leaves one.
                    if (!IsCopied(f, false) || f.GetValue(mb) != null || (mb.m_PrefabNulls != null && mb.m_PrefabNulls.Contains(f.Name))
                        || f.FieldType == t) continue;
                    object value = BlankValue(mb, f);
                    if (value != null) f.SetValue(mb, value);
                }
            }
        }

        static object BlankValue(MonoBehaviour mb, FieldInfo f)
        {
            Type ft = f.FieldType;
            if (ft == typeof(string)) return "";
            if (ft.IsArray) return Array.CreateInstance(ft.GetElementType(), 0);
            if (ft.IsGenericType) return Activator.CreateInstance(ft);
            if (ft == typeof(GameObject) || (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract))
            {
                Transform child = mb.transform.FindRaw(f.Name);
                // A game script's field named as its type (showTheSociety: ShowTheSociety) is that part of
                // the prefab: the one object of that name carrying the script, which every script of the
                // prefab naming it shares (the card, the record and the options all show the one view).
                bool shared = child == null && typeof(MonoBehaviour).IsAssignableFrom(ft) && !IsStandIn(ft) && string.Equals(f.Name, ft.Name, StringComparison.OrdinalIgnoreCase);
                if (shared)
                {
                    Transform root = mb.transform;
                    while (root.parent != null && root.parent.gameObject.m_Placeholder) root = root.parent;
                    child = FindScripted(root, f.Name, ft);
                }
                if (child == null)
                {
                    GameObject g = new GameObject(f.Name, mb.gameObject.m_IsAsset);
                    g.m_Placeholder = true;
                    g.m_Transform.SetParent(mb.transform, false);
                    child = g.m_Transform;
                }
                if (ft == typeof(GameObject)) return child.gameObject;
                // A script that the prefab already holds there has its wiring now, as the engine sets every
                // serialized field before any Awake (the panel's OnEnable may use it before its own Awake).
                Component c = child.gameObject.GetOrMake(ft);
                if (c is MonoBehaviour sub && !sub.m_Awoken && sub.gameObject.m_Placeholder) FillPrefabWiring(sub);
                return c;
            }
            return null;
        }

        static Transform FindScripted(Transform t, string name, Type script)
        {
            if (!t.m_Destroyed && (string.Equals(t.name, name, StringComparison.OrdinalIgnoreCase) || string.Equals(t.name, name + "(Clone)", StringComparison.OrdinalIgnoreCase)) && t.gameObject.GetComponentRaw(script) != null) return t;
            foreach (Transform c in t.m_Children)
            {
                Transform found = FindScripted(c, name, script);
                if (found != null) return found;
            }
            return null;
        }
    }
}
