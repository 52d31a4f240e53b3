/*
 * Main window that starts an audit, either from the Start button or at construction when autorun
 * is set. A start first resolves the results file. It then builds an AuditRunner with a
 * FormProgress and info getters from configuration, and runs it on a background thread. The Start
 * button stays disabled until onAuditFinished or requestCancel turns it back on, and closing is
 * refused while that thread is alive. A right-click menu opens the log monitor, configuration and
 * about windows, with entries enabled by runtime options.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;
using System.Drawing;

using torlara.libAudit;
using torlara.libAudit.output;

namespace torlara.standalone.gui
{
    internal class FormMain : Form
    {
        /// <summary>
        /// Thread running the current audit; OnClosing checks whether it is still alive.
        /// </summary>
        private Thread runnerMonitorThread;
        private AuditRunner runner;

        /// <summary>
        /// Both dialogs are created once with the form and reused on every open; ShowDialog blocks
        /// until they close.
        /// </summary>
        private readonly FormAbout wndAbout = new FormAbout();
        private readonly FormConfiguration wndConfiguration = new FormConfiguration();
        /// <summary>
        /// Created on first use, and again whenever the previous window has been disposed.
        /// </summary>
        private FormLogMonitor wndLogMonitor;

        private ContextMenuStrip menuAdvancedOptions;
        private ToolStripMenuItem mniOutput;
        private ToolStripMenuItem mniConfiguration;
        private ToolStripMenuItem mniAbout;
        private Button btnStartAudit;
        private Label lblStart;

        public FormMain()
        {
            InitializeComponent();
            this.Text = this.Text + " v" + Application.ProductVersion;

            // With autorun, the audit starts inside the constructor, before the labels and menu
            // are set up and before the form is shown.
            if (Program.runtimeConfig.autorun)
            {
                startRunner();
            }

            // A header item is placed above the three entries the designer adds.
            menuAdvancedOptions.Items.Insert(0, new ToolStripLabel("Advanced options menu"));
            setupLabels();
            setupAdvancedOptionsMenuItems();
        }

        private void setupLabels()
        {
            if (isResultsFileSpecified())
            {
                // The shown path is the configured one with its variables resolved by
                // AuditResultOutputter.
                lblStart.Text = "The file will be saved to: "												
                    + AuditResultOutputter.resolveVariablesInPath(Program.runtimeConfig.fileResults)
                    + " and will take a few minutes to complete. ";
            }
            else
            {
                lblStart.Text =
                     "Click start audit, you will be prompted where to save the file. The scan will take a few minutes to complete.";
            }
        }

        private void setupAdvancedOptionsMenuItems()
        {
            if (Program.runtimeConfig.runnerOptions.getCvarBoolean("allowLogWindow"))
            {
                mniOutput.Enabled = true;
            }
            else
            {
                mniOutput.Enabled = false;
            }

            // This check passes true as the fallback value, unlike the log window check.
            if (Program.runtimeConfig.runnerOptions.getCvarBoolean("allowConfigWindow", true))
            {
                mniConfiguration.Enabled = true;
            }
            else
            {
                mniConfiguration.Enabled = false;
            }

        }

        private bool isResultsFileSpecified()
        {
            return !string.IsNullOrEmpty(Program.runtimeConfig.fileResults);
        }

        private void btnStartAudit_click(object sender, EventArgs e)
        {
            if (isResultsFileSpecified())
            {
                startRunner();
                return;
            }

            // Prompt for a file name if one didn't come in on the command line.
            SaveFileDialog s = new SaveFileDialog();
            s.Title = "Where do you want to save the results?";
            s.FileName = Util.getHostname() + " - Build Audit - " + Util.getDate();
            s.Filter = AuditResultOutputter.factory(Program.runtimeConfig.outputFormat).getFilter();
            if (s.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // Storing the chosen path in the shared runtime configuration makes
            // isResultsFileSpecified true from now on, so later starts reuse it without asking.
            Program.runtimeConfig.fileResults = s.FileName;
            startRunner();
        }

        private void startRunner()
        {
            Logger.normal("Starting new runner.");
            FormProgress formProgress = new FormProgress(this);
            runner = new AuditRunner(formProgress);
            // Each configured row names an info getter class to add to the runner.
            foreach (torlara.libCommon.config.infoGettersRow row in Program.runtimeConfig.infoGetters)
            {
                runner.addInfoGettersFromConfiguration(row.className);
            }
            // If configuration added no info getters, the default set is used instead.
            if (runner.getInfoGetterCount() == 0)
            {
                runner.addInfoGetters(Program.runtimeConfig.defaultInfogetters);
            }

            // The thread runs the whole audit; if a cancel was requested, it notifies the progress
            // form after run returns.
            runnerMonitorThread = new Thread(delegate()
                {
                    runner.run();
                    if (runner.isCancelRequested())
                    {
                        formProgress.fireCancelled();
                    }
                });
            runnerMonitorThread.Name = "Runnermonitor";
            runnerMonitorThread.Start();
            // Disabling the button keeps a second runner from starting while this one runs.
            btnStartAudit.Enabled = false;
        }

        public void requestCancel()
        {
            // This only asks the runner to stop; the thread may still be alive, so OnClosing can
            // still refuse to close until it ends.
            runner.requestCancel();
            btnStartAudit.Enabled = true;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            if (runnerMonitorThread != null && runnerMonitorThread.IsAlive)
            {
                System.Windows.Forms.MessageBox.Show("The build audit is still running, \n"
                    + "please wait until it is complete before closing this window.",
                    "Cannot close the application at this time."
                    , MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Setting Cancel keeps the window open.
                e.Cancel = true;
            }
            else
            {
                Logger.debug("Env.Exit in WindowMain");
                // Environment.Exit ends the whole process with code 0, including other windows and
                // foreground threads.
                Environment.Exit(0);
            }
        }

        public void onAuditFinished()
        {
            btnStartAudit.Enabled = true;
        }

        private void mniLogMonitor_Click(object sender, EventArgs e)
        {
            if (wndLogMonitor == null || wndLogMonitor.IsDisposed)
            {
                wndLogMonitor = new FormLogMonitor(this);
            }
            // An already visible window is left as it is and is not brought to the front.
            if (!wndLogMonitor.Visible)
            {
                wndLogMonitor.Show(this);
                wndLogMonitor.Focus();
            }
        }

        private void mniAbout_Click(object sender, EventArgs e)
        {
            wndAbout.ShowDialog();
        }

        private void mniConfiguration_Click(object sender, EventArgs e)
        {
            wndConfiguration.ShowDialog(this);
            wndConfiguration.Focus();
        }

        /// <summary>
        /// Menu item painted as a title bar: a white background, a gray band starting 2 pixels from
        /// the left, and bold white text centered over it.
        /// </summary>
        private class ToolStripLabel : ToolStripMenuItem
        {
            private Font titleFont;
            private StringFormat format;

            public ToolStripLabel(string title)
            {
                this.Text = title;
                // The bold font is derived from the item's own font, so it follows the menu's
                // size.
                titleFont = new Font(this.Font, FontStyle.Bold);
                format = new StringFormat();
                format.Alignment = StringAlignment.Center;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                Graphics g = e.Graphics;
                g.Clear(Color.White);
                g.FillRectangle(Brushes.Gray, 2, 0, this.Width - 3, this.Height);
                // With Center alignment, x = Width / 2 is the middle of the text, and y subtracts
                // half the font height to center it vertically; for example, a height of 22 and a
                // font height of 14 give y = 4.
                g.DrawString("Advanced options menu", titleFont, Brushes.White,
                    this.Width / 2,
                    this.Height / 2 - titleFont.GetHeight() / 2,
                    format);
            }
        }

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.menuAdvancedOptions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mniOutput = new System.Windows.Forms.ToolStripMenuItem();
            this.mniConfiguration = new System.Windows.Forms.ToolStripMenuItem();
            this.mniAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.btnStartAudit = new System.Windows.Forms.Button();
            this.lblStart = new System.Windows.Forms.Label();
            this.menuAdvancedOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuAdvancedOptions
            // 
            this.menuAdvancedOptions.Items.AddRange(new ToolStripItem[] {
            this.mniOutput,
            this.mniConfiguration,
            this.mniAbout});
            this.menuAdvancedOptions.Name = "menuAdvancedOptions";
            this.menuAdvancedOptions.Size = new System.Drawing.Size(149, 70);
            // 
            // mniOutput
            // 
            this.mniOutput.Name = "mniOutput";
            this.mniOutput.Size = new System.Drawing.Size(148, 22);
            this.mniOutput.Text = "Log monitor";
            this.mniOutput.Click += new System.EventHandler(this.mniLogMonitor_Click);
            // 
            // mniConfiguration
            // 
            this.mniConfiguration.Name = "mniConfiguration";
            this.mniConfiguration.Size = new System.Drawing.Size(148, 22);
            this.mniConfiguration.Text = "Configuration";
            this.mniConfiguration.Click += new System.EventHandler(this.mniConfiguration_Click);
            // 
            // mniAbout
            // 
            this.mniAbout.Name = "mniAbout";
            this.mniAbout.Size = new System.Drawing.Size(148, 22);
            this.mniAbout.Text = "About";
            this.mniAbout.Click += new System.EventHandler(this.mniAbout_Click);
            // 
            // btnStartAudit
            // 
            this.btnStartAudit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStartAudit.Location = new System.Drawing.Point(371, 122);
            this.btnStartAudit.Name = "btnStartAudit";
            this.btnStartAudit.Size = new System.Drawing.Size(101, 28);
            this.btnStartAudit.TabIndex = 7;
            this.btnStartAudit.Text = "Start audit";
            this.btnStartAudit.UseVisualStyleBackColor = true;
            this.btnStartAudit.Click += new System.EventHandler(this.btnStartAudit_click);
            // 
            // lblStart
            // 
            this.lblStart.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblStart.Location = new System.Drawing.Point(0, 0);
            this.lblStart.Name = "lblStart";
            this.lblStart.Padding = new System.Windows.Forms.Padding(6);
            this.lblStart.Size = new System.Drawing.Size(484, 145);
            this.lblStart.TabIndex = 6;
            this.lblStart.Text = "<TORLARA general description>\r\n";
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.HighlightText;
            this.ClientSize = new System.Drawing.Size(484, 162);
            this.ContextMenuStrip = this.menuAdvancedOptions;
            this.Controls.Add(this.btnStartAudit);
            this.Controls.Add(this.lblStart);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(500, 200);
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Windows Build Audit";
            this.menuAdvancedOptions.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
