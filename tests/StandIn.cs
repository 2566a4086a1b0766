/*
 * Starts stubs/sqlserver.py with port 0, the version to report and a temporary log path. It reads
 * the chosen port from the script's first output line and builds a connection string for it.
 * Received returns what the script logged, and Dispose kills the process.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Garranix.Tests
{
    /// <summary>The SQL Server stand-in of stubs/ on a free port, announcing the version given.</summary>
    sealed class StandIn : IDisposable
    {
        /// <summary>
        /// Walks up from the test binary's folder to the first folder that contains stubs.
        /// </summary>
        public static readonly string Root = FindRoot(AppDomain.CurrentDomain.BaseDirectory);
        private readonly string log = Path.GetTempFileName();
        private readonly Process process;
        public readonly string ConnectionString;

        public StandIn(string version)
        {
            process = Process.Start(new ProcessStartInfo("python3", $"{Root}/stubs/sqlserver.py 0 {version} {log}") { UseShellExecute = false, RedirectStandardOutput = true });
            ConnectionString = $"Data Source=(local),{process.StandardOutput.ReadLine()};User ID=sa;Password=x";
        }

        public string Received => File.ReadAllText(log);

        public void Dispose() => process.Kill();

        private static string FindRoot(string folder) =>
            Directory.Exists(folder + "/stubs") ? folder : FindRoot(Path.GetDirectoryName(folder.TrimEnd('/')));
    }
}
