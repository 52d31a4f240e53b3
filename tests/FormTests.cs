using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using torlara.libAudit;
using torlara.standalone;
using torlara.standalone.gui;
using Xunit;

namespace torlara.tests
{
    // the windows, under Xvfb
    public class FormTests
    {
        static FormTests()
        {
            Program.runtimeConfig.loadDefaultConfiguration();
        }

        private static T find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        [Fact]
        public void aCancelledAuditEndsWithCloseEnabledAndWritesNoReport()
        {
            string report = Helpers.newTempDir() + "/report.xml";
            Program.runtimeConfig.fileResults = report;
            FormMain main = new FormMain();
            main.Show();
            Button start = find<Button>(main, "btnStartAudit");
            start.PerformClick();
            main.requestCancel(); // the runner waits on the progress window until this thread pumps its messages

            FormProgress progress = Application.OpenForms.OfType<FormProgress>().Last();
            Button close = find<Button>(progress, "btnFinished");
            for (int i = 0; i < 1000 && !close.Enabled; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }

            Assert.True(close.Enabled);
            Assert.False(find<Button>(progress, "btnCancel").Enabled);
            Assert.True(start.Enabled);
            Assert.False(File.Exists(report));
            close.PerformClick();
            Assert.True(progress.IsDisposed);
            main.Hide();
        }

        [Fact]
        public void aPausedLogMonitorAddsNoMessages()
        {
            FormLogMonitor monitor = new FormLogMonitor(new FormMain());
            monitor.Show();
            ListBox messages = find<ListBox>(monitor, "lstLogMessages");
            Logger.normal("before the pause");
            int count = messages.Items.Count;
            Assert.EndsWith("[NORMAL] before the pause", (string)messages.Items[count - 1]);

            messages.ContextMenuStrip.Items["pauseToolStripMenuItem"].PerformClick();
            Logger.normal("while paused");
            Assert.Equal(count, messages.Items.Count);
            monitor.Close();
        }

        [Fact]
        public void aLogMonitorWithoutAWindowLetsTheCallerLog()
        {
            FormLogMonitor monitor = new FormLogMonitor(new FormMain());
            Logger.normal("before the window is made");
            monitor.Show();
            monitor.Dispose();
            Logger.normal("after the window is gone");
        }

        [Fact]
        public void allowConfigWindowFalseDisablesTheConfigurationMenuItem()
        {
            Program.runtimeConfig.runnerOptions.setCvar("allowConfigWindow", false);
            try
            {
                ContextMenuStrip menu = new FormMain().ContextMenuStrip;
                Assert.False(menu.Items["mniConfiguration"].Enabled);
                Assert.True(menu.Items["mniOutput"].Enabled);
            }
            finally
            {
                Program.runtimeConfig.runnerOptions.setCvar("allowConfigWindow", true);
            }
        }

        [Fact]
        public void configurationWindowListsTheDefaultsElseTheConfiguredInfoGetters()
        {
            FormConfiguration defaults = new FormConfiguration();
            defaults.Show();
            DataGridView grid = find<DataGridView>(defaults, "dataGridInfoGetters");
            Assert.Equal(10, grid.Rows.Count);
            Assert.Equal("Bios", grid.Rows[0].Cells[0].Value);
            defaults.Close();

            Program.runtimeConfig.infoGetters.Rows.Add("IgPgpLicense");
            try
            {
                FormConfiguration configured = new FormConfiguration();
                configured.Show();
                grid = find<DataGridView>(configured, "dataGridInfoGetters");
                Assert.Equal(1, grid.Rows.Count);
                Assert.Equal("IgPgpLicense", grid.Rows[0].Cells[0].Value);
                configured.Close();
            }
            finally
            {
                Program.runtimeConfig.infoGetters.Clear();
            }
        }
    }
}
