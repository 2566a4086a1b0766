using System;
using System.IO;

namespace Garranix.Classes
{
    public enum LogType { Info, Error };

    /// <summary>
    /// Writes a line with the time and the type to the log that TORLADORLog opened; a message with
    /// no arguments is written as given.
    /// </summary>
    public static class TheLog
    {
        private static readonly object sync = new object();
        internal static TextWriter Writer;
        internal static bool Echo;

        public static void WriteLine(string format, params object[] args)
        {
            WriteLine(LogType.Info, format, args);
        }

        public static void WriteLine(LogType type, string format, params object[] args)
        {
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}: {2}", DateTime.Now, type, args.Length == 0 ? format : string.Format(format, args));
            lock (sync)
            {
                Writer?.WriteLine(line);
                if (Echo) Console.WriteLine(line);
            }
        }
    }

    /// <summary>
    /// Opens the log that TheLog writes to, in the folder and file given, by default the temp
    /// folder and the program's name + .log; echo writes each line to the console too.
    /// </summary>
    public sealed class TORLADORLog : IDisposable
    {
        public static TORLADORLog InitLog()
        {
            return InitLog(false, null, null);
        }

        public static TORLADORLog InitLog(bool echo, string folder, string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                fileName = Path.GetFileNameWithoutExtension(AppDomain.CurrentDomain.FriendlyName) + ".log";
            string path = Path.Combine(string.IsNullOrEmpty(folder) ? Path.GetTempPath() : folder, fileName);
            TheLog.Writer = new StreamWriter(new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite)) { AutoFlush = true };
            TheLog.Echo = echo;
            return new TORLADORLog();
        }

        public void Dispose()
        {
            TheLog.Echo = false;
            TheLog.Writer?.Dispose();
            TheLog.Writer = null;
        }
    }
}
