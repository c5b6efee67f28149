using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace BMS.Tests.Support
{
    /// <summary>
    /// Runs the BMS device stand-in (stubs/bms_device.py) on the given port names for one test and
    /// keeps what it logs (each line it receives or sends) in Lines.
    /// </summary>
    public sealed class DeviceStandIn : IDisposable
    {
        /// <summary>The repository root: the parent of the test assembly's folder out/.</summary>
        public static readonly string RepoRoot =
            Path.GetDirectoryName(Path.GetDirectoryName(Path.GetFullPath(typeof(DeviceStandIn).Assembly.Location)));

        private readonly Process _process;
        private readonly List<string> _lines = new List<string>();

        public DeviceStandIn(params string[] ports)
        {
            var args = "-u " + Path.Combine(RepoRoot, "stubs", "bms_device.py") + string.Concat(ports.Select(p => " --port " + p));
            _process = new Process
            {
                StartInfo = new ProcessStartInfo("python3", args)
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                },
            };
            var ready = new ManualResetEventSlim();
            _process.OutputDataReceived += (s, e) =>
            {
                if (e.Data == null) return;
                lock (_lines) _lines.Add(e.Data);
                if (e.Data == "ready") ready.Set();
            };
            _process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (_lines) _lines.Add(e.Data); };
            _process.Start();
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();
            if (!ready.Wait(10000))
            {
                Dispose();
                throw new InvalidOperationException("device stand-in not ready: " + string.Join("\n", Lines));
            }
        }

        public string[] Lines { get { lock (_lines) return _lines.ToArray(); } }

        /// <summary>What the device logged as received on a port (text, or bytes as "01 64 ..."); each enumeration reads the log anew.</summary>
        public IEnumerable<string> Received(string port)
        {
            foreach (string line in Lines)
                if (line.Contains(port + " <- ")) yield return line.Substring(line.IndexOf(" <- ") + 4);
        }

        public void Dispose()
        {
            try
            {
                if (!_process.HasExited)
                {
                    // SIGTERM lets the stand-in remove its /dev links
                    using (var kill = Process.Start("kill", "-TERM " + _process.Id)) kill.WaitForExit();
                    if (!_process.WaitForExit(3000)) _process.Kill();
                }
            }
            catch (InvalidOperationException) { }
            _process.Dispose();
        }
    }
}
