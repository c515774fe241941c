/*
 * Runs ConnectServer.exe under mono as a child process on a loopback port and kills it on Dispose.
 * The port comes from binding a TcpListener to port 0 and reading the port the system assigned.
 * The listener is then released, and the port is passed with the folder, login and password as the
 * program's four arguments.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Tests
{
    /// <summary>Runs the Connect server stand-in (stubs/ConnectServer) on a free loopback port.</summary>
    public class ConnectServerProcess : IDisposable
    {
        private readonly Process _process;

        public string Url { get; private set; }

        public ConnectServerProcess(string folder, string login, string password)
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConnectServer.exe");
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\" \"" + folder + "\" " + port + " " + login + " " + password);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            _process = Process.Start(start);
            // Blocks until the server prints its first line, so no request is sent before its
            // listener has started.
            _process.StandardOutput.ReadLine();
            Url = "http://127.0.0.1:" + port + "/";
        }

        public void Dispose()
        {
            _process.Kill();
            _process.WaitForExit();
        }
    }
}
