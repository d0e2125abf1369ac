// The host program: plays Unity's part. It loads the scene named on the command line (default:
// the first of the build list) and runs the commands read from standard input.
using System;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var host = new Host("playerprefs.txt", Console.Out);
            host.Start(args.Length > 0 ? args[0] : null);
            host.Run(Console.In);
            return 0;
        }
    }
}
