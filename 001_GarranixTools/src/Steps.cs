/*
 * Runs the set-up steps against SQL Server. ConnectToSQLServer opens or reuses the connection and
 * records the server version in Program.SQLVersion, which ConfigSQLServer reads, so the connect
 * must come first. The other steps send named resource scripts through RunScript or call netsh
 * through RunConsoleProcess.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Garranix.Classes;
using Garranix.Tools;
using Garranix.Tools.Properties;
using static Garranix.Tools.Tools;

namespace Garranix.InstallScript.Export
{
    public static class Steps
    {
        /// <summary>
        /// Opens a connection from the setting unless the one given is open; throws on failure.
        /// </summary>
        public static void ConnectToSQLServer(ref SqlConnection connection)
        {
            TheLog.WriteLine("ConnectToSQLServer");
            // An open connection is reused as given. Otherwise a new one built from the SQLServer
            // setting replaces it, and a failed Open leaves that unopened connection in the
            // caller's variable as the exception escapes.
            if (connection == null || connection.State != ConnectionState.Open)
            {
                connection = new SqlConnection(Settings.Default.SQLServer);
                connection.Open();
            }
            // A ServerVersion such as 10.50.1600 parses to Major 10, Minor 50, which is what
            // ConfigSQLServer checks.
            Program.SQLVersion = new Version(connection.ServerVersion);
            TheLog.WriteLine("Connected to {0}, version {1}", connection.DataSource, connection.ServerVersion);
        }

        public static void UpdateSQLSecurity(ref SqlConnection connection)
        {
            TheLog.WriteLine("UpdateSQLSecurity");
            RunScript(connection, nameof(Resources.CreateWindowsSQLUser), "@user", Environment.UserDomainName + "\\" + Environment.UserName);
        }

        public static void ConfigSQLServer(ref SqlConnection connection)
        {
            TheLog.WriteLine("ConfigSQLServer");
            RunScript(connection, nameof(Resources.SetUp_ServerMemory));
            RunScript(connection, nameof(Resources.EnableBackupCompression));
            RunScript(connection, nameof(Resources.ConfigTempDb));
            RunScript(connection, nameof(Resources.ConfigModelDb));
            // SQL Server 2008 R2 is version 10.50.
            if (Program.SQLVersion.Major == 10 && Program.SQLVersion.Minor == 50)
                RunScript(connection, nameof(Resources.Sql2k8R2Config));
        }

        public static void SetFireWallRules(ref SqlConnection connection)
        {
            TheLog.WriteLine("SetFireWallRules");
            string output;
            // The output is discarded; a failing netsh surfaces only as the exception
            // RunConsoleProcess throws, carrying the exit code and the output.
            RunConsoleProcess("netsh", "advfirewall firewall add rule name=\"SQL Server\" dir=in action=allow protocol=TCP localport=1433", out output);
        }
    }
}
