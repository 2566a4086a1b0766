using System;
using Microsoft.Win32;

namespace Garranix.Classes
{
    /// <summary>
    /// The size of a Windows event log: the DWORD value MaxSize (bytes) of its service key.
    /// </summary>
    public static class TORLADOREventLogs
    {
        private const string EventLogKey = @"SYSTEM\CurrentControlSet\Services\EventLog\";

        /// <summary>Returns the log's size, or -1 when its key or value is missing.</summary>
        public static int GetEventLogSize(string name)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(EventLogKey + name))
                return key == null ? -1 : Convert.ToInt32(key.GetValue("MaxSize", -1));
        }

        public static void SetEventLogSize(string name, int size)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(EventLogKey + name, true))
                key.SetValue("MaxSize", size, RegistryValueKind.DWord);
        }
    }
}
