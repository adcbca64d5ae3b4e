/*
 * Starts a Python stub HTTPS server once for the "stub" collection and waits until it prints a
 * line beginning "listening". It then runs cert-sync --user on the stub's certificate. Every line
 * the server prints is kept in a locked list that WaitForLine searches. The assembly attribute
 * turns off parallel runs, so tests share the one server and the static settings in turn. Dispose
 * kills the process if it is still running.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DesktopCardService.Tests
{
    /// <summary>Runs stubs/koala-server.py on a test port and keeps what it prints.</summary>
    public sealed class StubServer : IDisposable
    {
        public const int Port = 18443;
        public static readonly string Url = "https://localhost:" + Port;

        readonly Process process;
        /// <summary>
        /// The output-event thread writes this list and WaitForLine reads it, so both lock it.
        /// </summary>
        readonly List<string> lines = new List<string>();

        public StubServer()
        {
            string stubs = FindStubs();
            process = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(stubs, "koala-server.py") + "\" " + Port)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            var listening = new ManualResetEventSlim();
            process.OutputDataReceived += (sender, e) =>
            {
                // A null line marks the end of the output stream.
                if (e.Data == null) return;
                lock (lines) lines.Add(e.Data);
                if (e.Data.StartsWith("listening")) listening.Set();
            };
            process.BeginOutputReadLine();
            // If the server has not reported within 60 seconds, this assertion throws from the
            // fixture constructor and the collection's tests fail.
            Assert.True(listening.Wait(60000), "the stub server did not start");
            Process.Start(new ProcessStartInfo("cert-sync", "--user \"" + Path.Combine(stubs, "koala-data", "server.crt") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            }).WaitForExit();
        }

        /// <summary>The first line the server printed that contains text, waiting a while for it.</summary>
        public string WaitForLine(string text)
        {
            // 100 tries at 100 ms each wait about ten seconds before returning null.
            for (int i = 0; i < 100; i++)
            {
                lock (lines)
                {
                    string line = lines.FirstOrDefault(l => l.Contains(text));
                    if (line != null) return line;
                }
                Thread.Sleep(100);
            }
            return null;
        }

        static string FindStubs()
        {
            // Walks up from the test's base directory to the root, so the stubs folder is found at
            // any depth of build output.
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string stubs = Path.Combine(dir.FullName, "stubs");
                if (File.Exists(Path.Combine(stubs, "koala-server.py"))) return stubs;
            }
            throw new DirectoryNotFoundException("stubs/koala-server.py");
        }

        public void Dispose()
        {
            if (!process.HasExited) process.Kill();
        }
    }

    [CollectionDefinition("stub")]
    public class StubCollection : ICollectionFixture<StubServer>
    {
    }
}
