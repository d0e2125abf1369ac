// Runs the host's scenes and commands as a user would, and hands back the trace.
using System;
using System.IO;
using Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public static class Play
    {
        /// <summary>A fresh host with its own prefs file: loads the scene and runs the commands.</summary>
        public static string Run(string scene, string commands, Action before = null)
        {
            var output = new StringWriter();
            var host = new Host(Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt"), output);
            before?.Invoke();
            host.Start(scene);
            host.Run(commands);
            return output.ToString();
        }
    }
}
