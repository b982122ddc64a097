using System;

namespace AndroidHost
{
    public static class Program
    {
        /// <summary>
        /// Options: --data DIR (the app's data folder, default appdata/), --server URL (the fleet
        /// server's address), --play-services outdated (Play services that need an update).
        /// </summary>
        public static int Main(string[] args)
        {
            string data = "appdata", server = null;
            for (var i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--data")
                    data = args[i + 1];
                else if (args[i] == "--server")
                    server = args[i + 1];
                else if (args[i] == "--play-services")
                    AppContext.SetData("MelreNex.PlayServices", args[i + 1]);
            }
            var host = new Host(data, server, Console.Out);
            host.Start();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                if (!host.Execute(line))
                    break;
            }
            return 0;
        }
    }
}
