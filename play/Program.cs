using System;
using System.IO;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Game.Tests")]

namespace Play
{
    /// <summary>dotnet run --project play -- [--seed N] [SCRIPT]: the script from a file, else standard input.</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int seed = 0;
            string file = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--seed" && i + 1 < args.Length) seed = int.Parse(args[++i]);
                else file = args[i];
            }
            string script = file != null ? File.ReadAllText(file) : Console.In.ReadToEnd();
            Runner.Start(seed);
            Runner.Run(script);
            return 0;
        }
    }
}
