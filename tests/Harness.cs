using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using Microsoft.AspNetCore.Builder;
using Myapp.Helpers;
using Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Myapp.Tests
{
    /// <summary>
    /// The content server stand-in on 127.0.0.1, reached as the app's HTTP proxy, and the app
    /// started through the launcher's own setup on a fresh data folder.
    /// </summary>
    static class Harness
    {
        static readonly WebApplication server = StartServer();

        static WebApplication StartServer()
        {
            var app = ContentServer.Program.Create("http://127.0.0.1:0");
            app.StartAsync().GetAwaiter().GetResult();
            return app;
        }

        /// <summary>Points the app's HTTP proxy at the server, or at a closed local port as if it were stopped.</summary>
        public static void ServerUp(bool up)
        {
            HttpClient.DefaultProxy = new WebProxy(up ? server.Urls.First() : "http://127.0.0.1:" + ClosedPort());
        }

        static int ClosedPort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static string NewFolder() => Directory.CreateTempSubdirectory("myapp").FullName;

        /// <summary>Starts the app; the phone and its first screen come back.</summary>
        public static Phone Start(out string screen, string folder = null, bool serverUp = true, string deviceBrand = "generic")
        {
            ServerUp(serverUp);
            Settings.ShowAds = 0;
            var phone = Launcher.Program.Setup(folder ?? NewFolder(), deviceBrand, out var app);
            screen = phone.Show(app);
            return phone;
        }

        /// <summary>Types the commands in turn; the last screen comes back.</summary>
        public static string Type(this Phone phone, params string[] commands) => commands.Select(phone.Do).ToList().Last();

        /// <summary>From the first screen, opens an exam of a package, downloading its archive.</summary>
        public static string OpenExam(this Phone phone, int package, int exam)
        {
            return phone.Type("tap " + package, "tap " + exam, "Yes");
        }
    }
}
