// Stand-in for the school's portal web API (test/demo stub): answers each route from <data>/<route>.json cases; no built-in answers.
//
// Usage: dotnet run --project stubs/PortalApi -- [--urls http://127.0.0.1:5080] [--data stubs/PortalApi/sample]
// Binds only the given loopback http URL(s) (default http://127.0.0.1:5080); any other URL is refused.
// Standard output carries one JSON line per request; notes and errors go to standard error.

using System;
using System.Threading.Tasks;
using Microsoft.Extensions.Hosting;

namespace PortalApi
{
    internal static class Program
    {
        private static async Task<int> Main(string[] args)
        {
            string url = PortalServer.DefaultUrl;
            string data = "sample";
            for (var i = 0; i < args.Length; i++)
            {
                var arg = args[i];
                string value = null;
                var eq = arg.IndexOf('=');
                var name = eq > 0 ? arg.Substring(0, eq) : arg;
                if (eq > 0) value = arg.Substring(eq + 1);
                else if ((name == "--urls" || name == "--data") && i + 1 < args.Length) value = args[++i];

                switch (name)
                {
                    case "--urls" when value != null: url = value; break;
                    case "--data" when value != null: data = value; break;
                    case "-h":
                    case "--help":
                        Console.Error.WriteLine("usage: PortalApi [--urls http://127.0.0.1:5080] [--data FOLDER]");
                        return 0;
                    default:
                        Console.Error.WriteLine("PortalApi: unknown or incomplete argument '" + arg + "'");
                        return 2;
                }
            }

            Microsoft.AspNetCore.Builder.WebApplication app;
            try
            {
                PortalServer.CheckUrls(url);
                if (!System.IO.Directory.Exists(data))
                    Console.Error.WriteLine("PortalApi: note: data folder " + System.IO.Path.GetFullPath(data) + " does not exist (yet); every route answers 404 until it does.");
                app = PortalServer.Start(url, data);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("PortalApi: " + e.Message);
                return 2;
            }

            Console.Error.WriteLine("PortalApi: listening on " + string.Join(", ", app.Urls) + ", data " + System.IO.Path.GetFullPath(data));
            await app.WaitForShutdownAsync();
            await app.DisposeAsync();
            return 0;
        }
    }
}
