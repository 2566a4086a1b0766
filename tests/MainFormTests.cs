/*
 * Drives MainForm end to end. It sets the SQLServer setting, checks only the named rows, clicks
 * Start and reads each row's Status from the icon Tags. The database is either a StandIn process
 * or an unreachable port.
 */
using System.Linq;
using System.Windows.Forms;
using Garranix.Tools;
using Garranix.Tools.Properties;
using Xunit;

namespace Garranix.Tests
{
    public class MainFormTests
    {
        /// <summary>Checks the tasks named, clicks Start and returns each row's status.</summary>
        private static Status[] Start(string connectionString, params string[] tasks)
        {
            Settings.Default["SQLServer"] = connectionString;
            using (var form = new MainForm())
            {
                // PerformClick raises Click only when the button can be selected, and that needs
                // the form shown.
                form.Show();
                foreach (CheckBox box in form.Controls.OfType<CheckBox>())
                    box.Checked = tasks.Contains(box.Text);
                form.Controls.OfType<Button>().Single().PerformClick();
                return form.Controls.OfType<PictureBox>().Select(icon => (Status)icon.Tag).ToArray();
            }
        }

        [Fact]
        public void StartRunsTheCheckedTasksAgainstTheServer()
        {
            using (var server = new StandIn("10.50.1600"))
            {
                Status[] statuses = Start(server.ConnectionString, "Report server", "Schedule maintenance");
                Assert.Equal("Nothing Nothing Success Success Nothing Nothing Nothing Nothing Nothing", string.Join(" ", statuses));
                Assert.Contains(Resources.ConfigReportServer, server.Received);
                // The text sent to the server holds the script followed by a declaration of
                // @command, and a later assignment of Resources.ACA to that parameter.
                Assert.Contains(Resources.SheduleMaintenance + "\n@command nvarchar(", server.Received);
                Assert.Contains("@command = " + Resources.ACA, server.Received);
            }
        }

        [Fact]
        public void StartFailsTheDatabaseTasksAndRunsTheOthersWithoutTheServer()
        {
            // Port 1 with a one-second timeout makes the connect fail quickly; the database row
            // then fails while Event logs still succeeds.
            Status[] statuses = Start("Data Source=(local),1;User ID=sa;Password=x;Connect Timeout=1", "Report server", "Event logs");
            Assert.Equal(Status.Failed, statuses[2]);
            Assert.Equal(Status.Success, statuses[8]);
        }
    }
}
