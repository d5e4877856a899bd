/*
 * Prints debugging text to the console. With an empty path it writes the active scene's name,
 * every PlayerPrefs entry sorted by key in ordinal order, and an indented tree of the active
 * objects under each root. With a path it finds that one object and lists each of its components
 * with the fields declared along its class chain. Value turns each printed value into one short
 * string, recursing into collections.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Play
{
    /// <summary>dump: the active scene, PlayerPrefs and the active objects; dump PATH: that object's components.</summary>
    static class Dump
    {
        public static void Print(string path)
        {
            if (path.Length == 0)
            {
                Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
                Console.WriteLine("PlayerPrefs " + string.Join(" ", PlayerPrefs.values.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + "=" + Value(p.Value))));
                foreach (GameObject root in Engine.roots.ToList()) Tree(root.transform, 0);
                return;
            }
            GameObject go = GameObject.Find(path);
            if (go == null) { Console.WriteLine("no active object at " + path); return; }
            Console.WriteLine(path + " " + go.transform.position + " tag " + go.tag);
            foreach (Component c in go.GetComponents<Component>())
            {
                Console.WriteLine("  " + c.GetType().Name);
                // Walks from the component's own class up its bases, stopping at Component or at
                // any class from the core library, and reads only the fields each class declares,
                // so none prints twice. Auto-property backing fields are hidden for classes in
                // GameObject's assembly; elsewhere they print under the property's name, so
                // "<HP>k__BackingField" shows as "HP".
                for (Type t = c.GetType(); t != null && t.Assembly != typeof(object).Assembly && t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.Name.Contains("k__BackingField") || t.Assembly != typeof(GameObject).Assembly)
                            Console.WriteLine("    " + f.Name.Replace("<", "").Replace(">k__BackingField", "") + " = " + Value(f.GetValue(c)));
            }
        }

        static void Tree(Transform t, int depth)
        {
            // An inactive object hides its whole subtree, because its children are never visited.
            if (!t.gameObject.activeSelf) return;
            Console.WriteLine(new string(' ', depth * 2) + t.name + " " + t.position);
            foreach (Transform child in t.children.ToList()) Tree(child, depth + 1);
        }

        static string Value(object v)
        {
            switch (v)
            {
                case null: return "null";
                case UnityEngine.Object o: return o == null || o is Component { gameObject: null } ? "null" : o.name;
                // This case must come before IEnumerable, or a string would print as a list of its
                // characters.
                case string s: return "\"" + s + "\"";
                case float f: return f.ToString(CultureInfo.InvariantCulture);
                // Dictionaries are matched before IEnumerable so they print as key: value pairs;
                // like lists, they show only their first 20 entries.
                case IDictionary d: return "{" + string.Join(", ", d.Keys.Cast<object>().Take(20).Select(k => Value(k) + ": " + Value(d[k]))) + "}";
                case IEnumerable e: return "[" + string.Join(", ", e.Cast<object>().Take(20).Select(Value)) + "]";
                default: return Convert.ToString(v, CultureInfo.InvariantCulture);
            }
        }
    }
}
