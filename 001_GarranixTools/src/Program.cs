/*
 * Runs the main window inside a log scope that is disposed when the application exits. Any
 * exception escaping MainForm's message loop is caught and written to the log as an error instead
 * of ending the process unhandled.
 */
using System;
using System.Windows.Forms;
using System.Security.Principal;

using Garranix.Classes;

namespace Garranix.Tools
{
    static class Program
    {


        public static Version SQLVersion { get; set; }

        public static bool FirstRun = false;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // init log

            using (TORLADORLog log = TORLADORLog.InitLog())
            {
                try
                {
                    Application.EnableVisualStyles();
                    // This call must come before any window is created, or it throws.
                    Application.SetCompatibleTextRenderingDefault(false);

                    Application.Run(new MainForm());
                }
                catch (Exception e)
                {
                    TheLog.WriteLine(LogType.Error, "{0}", e);
                }
            }
        }

      
    }
}
