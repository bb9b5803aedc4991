// Stand-in for the Unity engine: Instantiate's copy of an object and its children. Fields that
// point inside the copied hierarchy point at the copy's parts, other object references stay, and
// [Serializable] class fields, lists and arrays are copied deep, so clones never share stats.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        static readonly object Keep = new object();

        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return (T)CopyAsset(original);

            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position ?? source.transform.position;
            copy.transform.localRotation = rotation ?? source.transform.rotation;
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToArray())
                CopyFields(pair.Key, pair.Value, pair.Key.GetType(), typeof(Component), map);

            var tree = copy.Tree().ToArray();
            foreach (var g in tree) Engine.Register(g);
            foreach (var g in tree)
                foreach (var c in g.components.ToArray()) Engine.Added(c);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, false) { tag = source.tag, layer = source.layer };
            copy.SetActiveSilently(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null)
            {
                copy.transform.SetParent(parent, false);
                copy.transform.localPosition = source.transform.localPosition;
                copy.transform.localRotation = source.transform.localRotation;
            }
            copy.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var made = (Component)Activator.CreateInstance(c.GetType(), true);
                made.Attach(copy);
                copy.components.Add(made);
                map[c] = made;
            }
            foreach (Transform child in source.transform.children.ToArray()) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static Object CopyAsset(Object original)
        {
            var made = (Object)Activator.CreateInstance(original.GetType(), true);
            CopyFields(original, made, original.GetType(), typeof(object), new Dictionary<Object, Object>());
            made.name = original.name + "(Clone)";
            return made;
        }

        /// <summary>Copies the instance fields declared from type down to (not including) stop.</summary>
        static void CopyFields(object from, object to, Type type, Type stop, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != null && t != stop; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Copies private fields too; Unity's Instantiate copies only serialized
                    // fields, so a private field without [SerializeField] starts at its default in
                    // the clone.
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    object value = Copy(f.GetValue(from), map);
                    if (value != Keep) f.SetValue(to, value);
                }
        }

        static object Copy(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                // A null stays null; Unity's serializer gives a null field of a [Serializable]
                // class a new default instance.
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out var mapped) ? mapped : o;
                case string _:
                // Delegates keep their reference; Unity does not serialize plain delegate fields,
                // so its clone would not get them.
                case Delegate _:
                    return value;
                case Array array:
                    var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) copy.SetValue(Copy(array.GetValue(i), map), i);
                    return copy;
            }
            Type type = value.GetType();
            if (type.IsValueType) return value;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value) list.Add(Copy(item, map));
                return list;
            }
            if ((type.IsSerializable || value is StateMachineBehaviour) && type.Assembly != typeof(object).Assembly)
            {
                object made = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, made, type, typeof(object), map);
                return made;
            }
            return Keep;
        }
    }
}
