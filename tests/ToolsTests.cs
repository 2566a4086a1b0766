/*
 * Checks shared helpers directly: the log line layout, the Replace overload that takes a
 * StringComparison, the exception RunConsoleProcess throws on failure, and the event log sizes
 * ConfigureComputer raises in registry keys the test creates and removes.
 */
using System;
using System.IO;
using Garranix.Classes;
using Garranix.Tools;
using Microsoft.Win32;
using Xunit;
using static Garranix.Tools.Tools;

namespace Garranix.Tests
{
    public class ToolsTests
    {
        [Fact]
        public void LogWritesPlainMessagesAsGivenAndFormattedOnesWithTheirType()
        {
            string name = Guid.NewGuid() + ".log";
            using (TORLADORLog.InitLog(false, null, name))
            {
                // Braces with no arguments would make string.Format throw, so the message must be
                // written as given.
                TheLog.WriteLine("{not a format}");
                TheLog.WriteLine(LogType.Error, "failed: {0}", 42);
            }
            // The file is read only after the using block has disposed the writer.
            string[] lines = File.ReadAllLines(Path.GetTempPath() + name);
            Assert.EndsWith(" {not a format}", lines[0]);
            Assert.EndsWith(" Error: failed: 42", lines[1]);
        }

        [Fact]
        public void ReplaceDoesNotOverlapHonoursTheComparisonAndIgnoresAnEmptyPattern()
        {
            // Matches are taken left to right without overlap: aaa holds one aa, leaving ba.
            Assert.Equal("ba", "aaa".Replace("aa", "b", StringComparison.Ordinal));
            Assert.Equal("x-y", "xABy".Replace("ab", "-", StringComparison.OrdinalIgnoreCase));
            Assert.Equal("abc", "abc".Replace("", "-", StringComparison.Ordinal));
        }

        [Fact]
        public void RunConsoleProcessThrowsWithTheExitCodeAndOutput()
        {
            string output = null;
            Exception ex = Assert.Throws<Exception>(() => RunConsoleProcess("sh", "-c \"echo out; exit 3\"", out output));
            Assert.Equal("3:  out\n", ex.Message);
            Assert.Equal("out\n", output);
            // A large stderr output with exit code 0 must return without throwing.
            RunConsoleProcess("sh", "-c \"head -c 99999 /dev/zero >&2\"", out output);
        }

        [Fact]
        public void ConfigureComputerRaisesSmallEventLogsKeepsLargeOnesAndSkipsMissingOnes()
        {
            RegistryKey eventLog = Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Services\EventLog");
            // Passing false means a missing Application key is no error; the three keys cover a
            // missing size, a large one and a small one.
            eventLog.DeleteSubKeyTree("Application", false);
            eventLog.CreateSubKey("Security").SetValue("MaxSize", 9000000);
            eventLog.CreateSubKey("System").SetValue("MaxSize", 1024);
            try
            {
                TORLADORToolsInner.ConfigureComputer(false);
                Assert.Equal(-1, TORLADOREventLogs.GetEventLogSize("Application"));
                Assert.Equal(9000000, TORLADOREventLogs.GetEventLogSize("Security"));
                Assert.Equal(4992000, TORLADOREventLogs.GetEventLogSize("System"));
            }
            finally
            {
                eventLog.DeleteSubKeyTree("Security");
                eventLog.DeleteSubKeyTree("System");
            }
        }
    }
}
