/*
 * Helpers that log each step through TheLog. RunConsoleProcess starts an executable without a
 * window, captures its output and error text, and throws on a failing exit code. RunScript
 * executes an SQL script held in the resources with named parameters. Background runs a delegate
 * on a worker thread while the Windows Forms message loop keeps running, and
 * IncreaseEventLogMemory raises three event log sizes to a minimum.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.Data.SqlClient;
using Garranix.Classes;

namespace Garranix.Tools
{
    public enum Status { Nothing, Running, Success, Failed };
    static class Tools
    {

        public delegate bool BackgroundProcess();
        public static void RunConsoleProcess(string sExecutable, string sArguments, out string output)
        {
            TheLog.WriteLine("RunConsoleProcess");
            TheLog.WriteLine("Executable: " + sExecutable);
            TheLog.WriteLine("Arguments: " + sArguments);
            ProcessStartInfo si = new ProcessStartInfo(sExecutable, sArguments);
            si.WindowStyle = ProcessWindowStyle.Minimized;
            si.CreateNoWindow = true;
            si.UseShellExecute = false;
            si.RedirectStandardOutput = true;
            si.RedirectStandardError = true;
            using Process proc = Process.Start(si);
            // Standard error is read asynchronously while standard output is read to the end, so a
            // child that fills one pipe cannot block while the other is being drained.
            var error = proc.StandardError.ReadToEndAsync();
            output = proc.StandardOutput.ReadToEnd();
            string str = error.Result;
            proc.WaitForExit();
            // Stays -1 if ExitCode cannot be read, which then counts as a failure below.
            int nExitCode = -1;
            try
            {
                nExitCode = proc.ExitCode;
                // This one exit code is treated the same as success.
                if (nExitCode == -2146234327)
                    nExitCode = 0;
            }
            catch (Exception ex)
            {
                TheLog.WriteLine("Warning: {0}",ex.Message);
            }
            TheLog.WriteLine("Exitcode: {0}",nExitCode);
            TheLog.WriteLine("Output: {0}", output);
            if (str.Length > 0) TheLog.WriteLine("Error: {0}",str);
            // A non-zero code throws with the code, the error text and the output in the message,
            // so exit code 1 gives a message starting with "1: ".
            if (nExitCode!= 0)
            {
                throw new Exception(string.Format("{0}: {1} {2}", nExitCode, str, output));
            }
        }

        /// <summary>
        /// Runs the resource script of that name on the connection, with the parameters given as
        /// pairs of name and value, and logs it.
        /// </summary>
        public static void RunScript(SqlConnection connection, string name, params string[] parameters)
        {
            TheLog.WriteLine("Running script {0}", name);
            using (SqlCommand command = new SqlCommand(Properties.Resources.ResourceManager.GetString(name), connection))
            {
                // Parameters come as name/value pairs, e.g. "@db", "Model", so the array needs an
                // even length.
                for (int i = 0; i < parameters.Length; i += 2)
                {
                    TheLog.WriteLine("{0} = {1}", parameters[i], parameters[i + 1]);
                    command.Parameters.AddWithValue(parameters[i], parameters[i + 1]);
                }
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Blocks the caller until start finishes on a new thread, calling Application.DoEvents
        /// every 10 ms so the form keeps painting and handling input, then returns start's result.
        /// </summary>
        public static bool Background(BackgroundProcess start)
        {
            bool ret = false;
            Thread oThread = new Thread(() =>
            {
                ret = start();
            });
            oThread.Start();
            while (oThread.IsAlive)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return ret;
        }

        public static void IncreaseEventLogMemory()
        {
            try
            {
                int sizeApp = TORLADOREventLogs.GetEventLogSize("Application");
                int sizeSec = TORLADOREventLogs.GetEventLogSize("Security");
                int sizeSys = TORLADOREventLogs.GetEventLogSize("System");
                TheLog.WriteLine("Application log size: <{0}>", sizeApp);
                TheLog.WriteLine("Security log size: <{0}>", sizeSec);
                TheLog.WriteLine("System log size: <{0}>", sizeSys);

                // Each log is raised only when its reported size is non-negative and below
                // 4992000; e.g. 1048576 becomes 4992000, while 20000000 is left as it is.
                if (sizeApp >= 0 && sizeApp < 4992000)
                {
                    TORLADOREventLogs.SetEventLogSize("Application", 4992000);
                    TheLog.WriteLine("Size of {0} log set to <{1}>", "Application", 4992000);
                }
                if (sizeSec >= 0 && sizeSec < 4992000)
                {
                    TORLADOREventLogs.SetEventLogSize("Security", 4992000);
                    TheLog.WriteLine("Size of {0} log set to <{1}>", "Security", 4992000);
                }
                if (sizeSys >= 0 && sizeSys < 4992000)
                {
                    TORLADOREventLogs.SetEventLogSize("System", 4992000);
                    TheLog.WriteLine("Size of {0} log set to <{1}>", "System", 4992000);
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged as an error and not rethrown, so callers carry on.
                TheLog.WriteLine(LogType.Error, "IncreaseEventLogMemory: " + ex.Message);
            }
        }
    }
}
