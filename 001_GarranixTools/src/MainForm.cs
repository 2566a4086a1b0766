/*
 * Builds a window with one check box and one status icon per entry of rows. Start connects through
 * Steps.ConnectToSQLServer into the shared connection field, then runs each checked row's action
 * with that connection, in row order. Each action goes through Try, and the bool that
 * Tools.Background returns sets the row's icon to Success or Failed. Unchecked rows keep Nothing.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using Garranix.Classes;
using Garranix.InstallScript.Export;
using Garranix.Tools.Properties;

namespace Garranix.Tools
{
    /// <summary>
    /// A row per set-up task with a check box and a status icon; Start connects, then runs the
    /// checked tasks.
    /// </summary>
    public class MainForm : Form
    {
        private readonly CheckBox[] boxes;
        private readonly PictureBox[] icons;
        private SqlConnection connection;
        /// <summary>
        /// Row order fixes the index each check box and icon get, so tests find Report server at
        /// index 2 and Event logs at 8. Each lambda passes its own parameter by ref, so a
        /// reassignment inside a step never reaches the field.
        /// </summary>
        private readonly (string Text, bool Checked, Action<SqlConnection> Run)[] rows =
        {
            ("SQL security", true, c => Steps.UpdateSQLSecurity(ref c)),
            ("SQL Server configuration", true, c => Steps.ConfigSQLServer(ref c)),
            ("Report server", false, c => Tools.RunScript(c, nameof(Resources.ConfigReportServer))),
            ("Schedule maintenance", false, c => Tools.RunScript(c, nameof(Resources.SheduleMaintenance), "@command", Resources.ACA)),
            ("Remove maintenance", false, c => Tools.RunScript(c, nameof(Resources.removeMaintenance))),
            ("Schedule VSS maintenance", false, c => Tools.RunScript(c, nameof(Resources.SheduleVSSMaintenance), "@command", Resources.VSS)),
            ("Remove VSS maintenance", false, c => Tools.RunScript(c, nameof(Resources.removeVssMaintenance))),
            ("Firewall rules", true, c => Steps.SetFireWallRules(ref c)),
            ("Event logs", true, c => TORLADORToolsInner.ConfigureComputer(false)),
        };

        public MainForm()
        {
            Text = "Garranix Tools";
            // The height grows 26 pixels per row: nine rows give 50 + 9 * 26 = 284, which leaves
            // room for the Start button placed at y = 16 + 234 = 250.
            ClientSize = new Size(280, 50 + rows.Length * 26);
            boxes = new CheckBox[rows.Length];
            icons = new PictureBox[rows.Length];
            for (int i = 0; i < rows.Length; i++)
            {
                boxes[i] = new CheckBox { Text = rows[i].Text, Checked = rows[i].Checked, Location = new Point(12, 12 + i * 26), Width = 220 };
                icons[i] = new PictureBox { Location = new Point(250, 16 + i * 26), Size = new Size(16, 16) };
                Controls.Add(boxes[i]);
                Controls.Add(icons[i]);
                SetStatus(i, Status.Nothing);
            }
            Button start = new Button { Text = "Start", Location = new Point(12, 16 + rows.Length * 26) };
            start.Click += (sender, e) => { start.Enabled = false; Run(); start.Enabled = true; };
            Controls.Add(start);
        }

        private void Run()
        {
            // A failed connection is only logged: the database rows then fail, the others run.
            Tools.Background(() => Try("Connect", () => Steps.ConnectToSQLServer(ref connection)));
            for (int i = 0; i < boxes.Length; i++)
            {
                if (!boxes[i].Checked)
                    continue;
                // Copies i so each lambda captures its own row: a for-loop variable is one
                // variable shared by all iterations, and a lambda run later would see its final
                // value.
                int row = i;
                SetStatus(row, Status.Running);
                SetStatus(row, Tools.Background(() => Try(boxes[row].Text, () => rows[row].Run(connection))) ? Status.Success : Status.Failed);
            }
        }

        /// <summary>
        /// Logs the task name, then runs it. An exception is logged as an Error with only its
        /// message and reported as false, never rethrown, so the loop goes on to the next row.
        /// </summary>
        private static bool Try(string name, Action action)
        {
            try
            {
                TheLog.WriteLine("Task: {0}", name);
                action();
                return true;
            }
            catch (Exception ex)
            {
                TheLog.WriteLine(LogType.Error, "{0}: {1}", name, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Tag keeps the Status so it can be read back from the control; Nothing clears the image.
        /// </summary>
        private void SetStatus(int row, Status status)
        {
            icons[row].Tag = status;
            icons[row].Image = status == Status.Running ? Resources.icon_busy
                : status == Status.Success ? Resources.icon_success
                : status == Status.Failed ? Resources.icon_failed : null;
        }
    }
}
