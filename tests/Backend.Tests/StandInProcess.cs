/*
 * Runs a python script as a child process listening on a loopback port, waits until that port
 * accepts connections, and can point the process-wide default web proxy at it until disposed. The
 * constructor picks the port, starts the script from the directory found by walking up from the
 * build output, polls the port and swaps the proxy. Dispose puts the old proxy back and ends the
 * process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Backend.Tests
{
    /// <summary>
    /// A python stand-in of stubs/ (the draw sites' HTTP proxy, the SMTP receiver) as a child process on
    /// 127.0.0.1; with <see cref="Proxy"/> the grabbers' WebClient goes through it.
    /// </summary>
    internal sealed class StandInProcess : IDisposable
    {
        public static readonly string Root = FindRoot();
        public readonly int Port;
        private readonly Process process;
        private readonly IWebProxy oldProxy;

        private static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }

        /// <summary>
        /// Binding to port 0 lets the OS pick an unused port. The listener is stopped at once so
        /// the child can bind the same number.
        /// </summary>
        private static int FreePort()
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return port;
        }

        /// <param name="script">e.g. stubs/DrawSites/drawsites.py</param>
        /// <param name="port">0 = a free port</param>
        public StandInProcess(string script, int port = 0, string args = "", bool proxy = false)
        {
            Port = port == 0 ? FreePort() : port;
            process = Process.Start(new ProcessStartInfo("python3", script + " --port " + Port + " " + args)
            {
                WorkingDirectory = Root,
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            process.BeginOutputReadLine();
            // Makes up to 100 tries 100 ms apart, about ten seconds. If the port never answers,
            // construction still finishes without an error.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", Port)) break;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            // Saved even when no proxy is set, so Dispose can always restore it.
            oldProxy = WebRequest.DefaultWebProxy;
            if (proxy)
                WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + Port + "/");
        }

        public void Dispose()
        {
            WebRequest.DefaultWebProxy = oldProxy;
            if (!process.HasExited)
            {
                process.Kill();
                process.WaitForExit();
            }
        }
    }
}
