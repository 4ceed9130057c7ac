using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using DordaVik.Variables;
using Xunit;

namespace DordaVik.Tests
{
    /// <summary>
    /// Starts the stand-in HostServer on a free loopback port with a fresh database for the tests
    /// of one collection, and points the [HIS]/[INSU] settings and the center URL at it.
    /// </summary>
    public class HostServerFixture : IDisposable
    {
        public static readonly string Bin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ".."));
        public readonly string Url;
        private readonly Process server;

        public HostServerFixture()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            Url = "http://127.0.0.1:" + port;
            string db = Path.Combine(Path.GetTempPath(), "dordavik-test-" + port + ".db");
            server = Process.Start(new ProcessStartInfo("mono", "HostServer.exe " + port + " " + db)
            {
                WorkingDirectory = Path.Combine(Bin, "HostServer"),
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            server.StandardOutput.ReadLine();
            // Mono does not allow async reads after a sync read on the same stream: drain the rest on a thread.
            new Thread(() => server.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
            Use();
        }

        /// <summary>Points the global settings at this server (tests of other collections may have changed them).</summary>
        public void Use()
        {
            Global.curEvt.path = Bin;
            Global.hisConfig.url = Url + "/his";
            Global.insuConfig.url = Url + "/insu";
            Global.inf.centerURL = Url + "/center";
        }

        public void Dispose()
        {
            try { server.Kill(); } catch { }
        }
    }

    [CollectionDefinition("HostServer")]
    public class HostServerCollection : ICollectionFixture<HostServerFixture> { }
}
