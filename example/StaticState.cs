// A new run of the program starts with the game's static fields as they were at launch (Unity
// gives each run a fresh domain): the first host records them, later hosts put them back.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Example
{
    static class StaticState
    {
        static List<KeyValuePair<FieldInfo, object>> initial;

        public static void Restore()
        {
            var assembly = typeof(SelectManager).Assembly;
            if (initial == null)
            {
                initial = assembly.GetTypes()
                    .Where(t => !t.IsGenericTypeDefinition && !(t.Namespace ?? "").StartsWith("UnityEngine"))
                    .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    .Where(f => !f.IsLiteral && !f.IsInitOnly)
                    .Select(f => new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))))
                    .ToList();
                return;
            }
            foreach (var pair in initial) pair.Key.SetValue(null, Copy(pair.Value));
        }

        static object Copy(object value)
        {
            if (value is Array array) return array.Clone();
            return value;
        }
    }
}
