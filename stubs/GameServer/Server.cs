// Stand-in for the game's server: the HTTP host on 127.0.0.1 (Kestrel), started by Main or in-process by tests.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace GameServer
{
    public sealed class Server : IDisposable
    {
        public WebApplication App { get; private set; }
        public Store Store { get; private set; }
        // The bound base address, e.g. "http://127.0.0.1:5080"; the client's API is Url + "/api/v1/".
        public string Url { get; private set; }
        bool stopped;

        // Port 0 takes a free port.
        public static Server Start(int port)
        {
            string data = Path.Combine(AppContext.BaseDirectory, "ServerData");
            // The empty builder reads no configuration files and watches none, so many servers can run in one test run.
            var builder = WebApplication.CreateEmptyBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.WebHost.UseKestrelCore().ConfigureKestrel(k => k.Listen(IPAddress.Loopback, port));
            builder.Services.AddRoutingCore();
            var server = new Server { Store = new Store(data), App = builder.Build() };
            Api.Map(server.App, server.Store, data);
            server.App.Start();
            server.Url = server.App.Urls.First();
            return server;
        }

        public void Stop()
        {
            if (stopped) return;
            stopped = true;
            App.StopAsync().GetAwaiter().GetResult();
            App.DisposeAsync().AsTask().GetAwaiter().GetResult();
        }

        public void Dispose() { Stop(); }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            var server = Server.Start(args.Length > 0 ? int.Parse(args[0]) : 5080);
            Console.WriteLine("Game server stand-in listening on " + server.Url + " (Ctrl+C stops it)");
            var stop = new ManualResetEventSlim();
            using (PosixSignalRegistration.Create(PosixSignal.SIGINT, c => { c.Cancel = true; stop.Set(); }))
            using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; stop.Set(); }))
                stop.Wait();
            server.Stop();
        }
    }
}
