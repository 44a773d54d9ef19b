/*
 * Helpers for locating the repository and running servers on loopback: a root path derived from
 * this file's compile-time location, a free TCP port, and a synchronous start for a web
 * application.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using Microsoft.AspNetCore.Builder;

namespace Altelor.Tests.Core
{
    static class Loopback
    {
        public static string RepoRoot { get; } = FindRoot();

        /// <summary>
        /// The compiler supplies this file's path; the repository root is three levels above the
        /// directory holding it.
        /// </summary>
        static string FindRoot([CallerFilePath] string here = null) => Path.GetFullPath(Path.Combine(Path.GetDirectoryName(here), "..", "..", ".."));

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Starts a stand-in built on a free loopback port and returns its base address.</summary>
        public static string Start(Func<string, WebApplication> build, out WebApplication app)
        {
            app = build("http://127.0.0.1:0");
            app.StartAsync().GetAwaiter().GetResult();
            // After start, the address list holds the port the server actually bound rather than
            // 0.
            return app.Urls.First();
        }
    }
}
