// Runs the host's scenes and commands as a user would, and hands back the trace.
using System;
using System.IO;
using Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class Play
    {
        readonly StringWriter output = new StringWriter();
        readonly Host host;
        int read;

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
    }
}
