/*
 * Runs the console program and the Steps methods against a StandIn process. It checks what reached
 * the server, the netsh.log written by the netsh found first on PATH in stubs, and the program's
 * own log. One case uses an unreachable port to show that the database steps are skipped while the
 * event log step still runs.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Garranix.InstallScript.Export;
using Garranix.Tools.Properties;
using Xunit;

namespace Garranix.Tests
{
    public class StepsTests
    {
        /// <summary>Runs a copy of the console program's bin folder; returns the copy's path.</summary>
        private static string RunConsoleProgram(string connectionString)
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName + "/";
            // Mirrors the test's own bin path under 002_GarranixTools. With Root /r and base
            // /r/tests/bin/Debug/, the substring from Root.Length + 6 skips /tests and gives
            // /r/002_GarranixTools/bin/Debug/.
            foreach (string file in Directory.GetFiles(StandIn.Root + "/002_GarranixTools" + AppDomain.CurrentDomain.BaseDirectory.Substring(StandIn.Root.Length + 6)))
                File.Copy(file, folder + Path.GetFileName(file));
            string config = folder + "GarranixToolsConsole.exe.config";
            // Every <value> element on a line gets the connection string, so the copied program
            // connects to the given server.
            File.WriteAllText(config, Regex.Replace(File.ReadAllText(config), "<value>.*</value>", "<value>" + connectionString + "</value>"));
            var start = new ProcessStartInfo("mono", folder + "GarranixToolsConsole.exe") { UseShellExecute = false };
            start.EnvironmentVariables["PATH"] = StandIn.Root + "/stubs:" + start.EnvironmentVariables["PATH"];
            // TMPDIR points the default temp folder at the copy, so GarranixToolsConsole.log is
            // written into it.
            start.EnvironmentVariables["TMPDIR"] = folder;
            Process.Start(start).WaitForExit();
            return folder;
        }

        [Fact]
        public void ConsoleProgramRunsEveryStepAgainstTheServer()
        {
            using (var server = new StandIn("10.50.1600"))
            {
                string folder = RunConsoleProgram(server.ConnectionString), log = File.ReadAllText(folder + "GarranixToolsConsole.log");
                int at = 0;
                // Each search starts where the previous script was found, so the scripts must
                // arrive in this order.
                foreach (string script in new[] { Resources.CreateWindowsSQLUser, Resources.SetUp_ServerMemory, Resources.EnableBackupCompression, Resources.ConfigTempDb, Resources.ConfigModelDb, Resources.Sql2k8R2Config })
                    Assert.True((at = server.Received.IndexOf(script, at, StringComparison.Ordinal)) >= 0, script);
                Assert.Contains("@user = " + Environment.UserDomainName + "\\" + Environment.UserName + "\n", server.Received);
                Assert.Contains("add rule name=SQL Server dir=in action=allow protocol=TCP localport=1433", File.ReadAllText(folder + "netsh.log"));
                foreach (string step in new[] { "UpdateSQLSecurity", "ConfigSQLServer", "SetFireWallRules", "Application log size" })
                    Assert.Contains(step, log);
            }
        }

        [Fact]
        public void ConsoleProgramSkipsTheDatabaseStepsWhenTheServerIsUnreachable()
        {
            string log = File.ReadAllText(RunConsoleProgram("Data Source=(local),1;User ID=sa;Password=x;Connect Timeout=1") + "GarranixToolsConsole.log");
            Assert.Contains("SqlException", log);
            Assert.DoesNotContain("UpdateSQLSecurity", log);
            Assert.Contains("Application log size", log);
        }

        [Fact]
        public void Sql2k8R2ConfigIsNotSentToAnotherVersion()
        {
            using (var server = new StandIn("11.0.2100"))
            using (var connection = new SqlConnection(server.ConnectionString))
            {
                connection.Open();
                // A using variable can't be passed by ref, so a copy is passed instead. Because it
                // is already open, ConnectToSQLServer reuses it and only records version 11.
                SqlConnection given = connection;
                Steps.ConnectToSQLServer(ref given);
                Steps.ConfigSQLServer(ref given);
                Assert.Contains(Resources.ConfigModelDb, server.Received);
                Assert.DoesNotContain(Resources.Sql2k8R2Config, server.Received);
            }
        }
    }
}
