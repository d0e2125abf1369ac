// Runs the host's scenes and commands as a user would, and hands back the trace.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class Play
    {
        readonly StringWriter output = new StringWriter();
        readonly Host host;
        int read;
        static IList<string> keys;

        /// <summary>A fresh host with its own prefs file; before runs ahead of the scene load.</summary>
        public Play(string scene, Action before = null)
        {
            host = new Host(Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt"), output);
            before?.Invoke();
            host.Start(scene);
        }

        /// <summary>Runs the commands and returns the trace they printed.</summary>
        public string Do(string commands)
        {
            host.Run(commands);
            string all = output.ToString();
            string added = all.Substring(read);
            read = all.Length;
            return added;
        }

        public static string Run(string scene, string commands, Action before = null)
        {
            return new Play(scene, before).Do(commands);
        }

        /// <summary>The README's level: the first level passed with one star, then the menu.</summary>
        public const string PassedLevel = "wait 9.5\nput Football(Clone)#2 GroundTarget\nwait 10";

        /// <summary>
        /// A PlayerPrefs key as the game writes it, found by a part of its name among those a
        /// passed first level and the menu after it have written. Call it before the test's Play.
        /// </summary>
        public static string Key(string part)
        {
            if (keys == null)
            {
                Run("Level_1_1", PassedLevel);
                keys = PlayerPrefs.All.Keys.ToList();
            }
            return keys.Single(k => k.Contains(part));
        }

        /// <summary>The store SKUs that the menu scene's Payment or ShopPayment asks for.</summary>
        public static string[] Skus<T>() where T : Component
        {
            new Play("MainMenu_garnodex");
            var field = typeof(T).GetField("skus", BindingFlags.Instance | BindingFlags.NonPublic);
            return (string[])field.GetValue(UnityEngine.Object.FindObjectOfType<T>());
        }
    }
}
