/*
 * Shows audit progress and serves as the runner's listener. The runner calls back from its own
 * thread, so every control change goes through Invoke, while the task counters are written on the
 * calling thread. With no owning FormMain and autorun set, it starts its own runner on a new
 * thread. Otherwise FormMain drives the audit and receives cancel requests and the finished
 * notice. On completion it saves results, shows a link to the file, swaps Cancel for Close and
 * flashes the taskbar.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using torlara.libAudit;
using torlara.libAudit.output;

namespace torlara.standalone.gui
{
    class FormProgress : Form, AuditRunner.Listener
    {
        // Flash the taskbar button until the window comes to the foreground.
        private const int FLASHW_TRAY = 0x2;
        private const int FLASHW_TIMERNOFG = 0xC;

        [DllImport("user32.dll")]
        static extern int FlashWindowEx(ref FLASHWINFO pwfi);
        internal struct FLASHWINFO
        {
            public UInt32 cbSize;
            public IntPtr hwnd;
            public Int32 dwFlags;
            public UInt32 uCount;
            public Int32 dwTimeout;
        }

        /// <summary>
        /// dwTimeout stays zero, which makes Windows use the default cursor blink rate as the flash
        /// rate.
        /// </summary>
        public void flash()
        {
            FLASHWINFO fInfo;

            fInfo = new FLASHWINFO();

            // Windows requires cbSize to equal the marshaled size of the structure.
            fInfo.cbSize = Convert.ToUInt32(Marshal.SizeOf(typeof(FLASHWINFO)));
            fInfo.hwnd = Handle;
            fInfo.dwFlags = FLASHW_TRAY | FLASHW_TIMERNOFG;
            // The maximum count keeps it flashing; with FLASHW_TIMERNOFG it stops once the window
            // reaches the foreground.
            fInfo.uCount = UInt32.MaxValue;

            FlashWindowEx(ref fInfo);
        }

        /// <summary>
        /// The runner's task total and finished tasks, read by updateProgress and the cancel
        /// checks.
        /// </summary>
        int tasksTotal;
        int tasksCompleted;
        string currentTask = "???";

        #region AuditRunner.Listener Members

        /// <summary>
        /// Without an owning FormMain, nothing could carry out a cancel, so the button is turned
        /// off. tasksTotal is set only after the Invoke returns.
        /// </summary>
        public void fireStart(int count)
        {
            Invoke((MethodInvoker)
                   delegate
                    {
                        if (formMain == null)
                        {
                            btnCancel.Enabled = false;
                        }

                        lblDesc.Text = "Started";
                    }
                );
            tasksTotal = count;
        }

        /// <summary>
        /// The link shows the path after resolveVariablesInPath, while the outputter is given the
        /// raw configured path.
        /// </summary>
        public void fireCompleted(AuditRunner theRunner)
        {
            Invoke((MethodInvoker)
                   delegate
                       {
                           AuditResultOutputter op = AuditResultOutputter.factory(Program.runtimeConfig.outputFormat);

                           lblResultsFile.Text = AuditResultOutputter.resolveVariablesInPath(Program.runtimeConfig.fileResults);
                           lblResultsFile.Visible = true;

                           op.setFilename(Program.runtimeConfig.fileResults);
                           op.setMainGroup(theRunner.getMainResultsGroup());
                           op.save();

                           DisplayCompletedResult();
                       }
                );
        }


        /// <summary>
        /// Shared by completion and cancellation and must run on the UI thread, so both callers
        /// wrap it in Invoke. The message is cut to 80 characters: a 120-character message shows
        /// its first 80, and shorter ones are left unchanged.
        /// </summary>
        void DisplayCompletedResult()
        {
            if( formMain != null )
            {
                formMain.onAuditFinished();
            }

            string m = Program.runtimeConfig.runnerOptions.getCvarString( "messageProgressOnComplete" );
            m = m.Substring( 0, Math.Min( 80, m.Length ) );

            lblDesc.Text = m;

            btnFinished.Enabled = true;
            btnCancel.Enabled = false;

            // Filled to 100 whatever the counters say, so a cancelled run also shows a full bar.
            proTasks.Value = 100;

            flash();
        }

        /// <summary>
        /// Runs on the runner's thread; only the label and bar updates are marshaled, inside
        /// updateProgress.
        /// </summary>
        public void fireTaskStarted(string s)
        {
            Logger.debug("fireTaskStarted; " + s);

            currentTask = s;
            updateProgress();
        }

        public void fireTaskCompleted()
        {
            Logger.debug("fireTaskCompleted ");

            tasksCompleted++;
            updateProgress();
        }

        public void fireException(Exception e)
        {
            Invoke((MethodInvoker)
                   delegate
                       {
                           Logger.exceptionsHaveOcoured = true;
                           Logger.exception(e);

                           lblDesc.Text =
                               "There was an exception while generating the report.\n\n" +
                               "If you know how, try generating the report again with the console window enabled. Otherwise, please contact support for further assistance.\n\n"
                               + e;
                       }
                );
        }

        public void fireExceptionImpl(string m)
        {
            Close();
            MessageBox.Show(null, m, "Runner Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion

        FormMain formMain;

        /// <summary>
        /// Show creates the window handle before any runner exists, which Invoke in the callbacks
        /// needs. The else branch takes the owner's icon.
        /// </summary>
        internal FormProgress(FormMain formMain)
        {
            InitializeComponent();
            Show();

            this.formMain = formMain;

            if (this.formMain == null && Program.runtimeConfig.autorun)
            {
                startOwnRunner();
            }
            else
            {
                Icon = this.formMain.Icon;
            }
        }

        #region UI updates

        /// <summary>
        /// Entry point for the owner to finish the window after a cancel, marshaled onto the UI
        /// thread.
        /// </summary>
        internal void fireCancelled()
        {
            Invoke((MethodInvoker) delegate
                {
                    DisplayCompletedResult();
                }
            );
        }

        /// <summary>
        /// Text and bar are set by two separate Invoke calls. The bar value truncates: with 3 of 8
        /// tasks done, 37.5 becomes 37.
        /// </summary>
        void updateProgress()
        {
            Invoke((MethodInvoker) 
                            delegate
                           {
                               lblDesc.Text = "Running: " + currentTask + ", " + tasksCompleted + " of " + tasksTotal + " tasks complete.";
                           } 
            );

            double percentage = (double)tasksCompleted / tasksTotal * 100;

            Invoke((MethodInvoker) delegate
                                   {
                                       proTasks.Value = (int)percentage;
                                   }
            );
        }

        void setProgressPercentImpl(double v)
        {
            Logger.normal("Progress: " + v);
            proTasks.Value = (int)v;
        }
        #endregion
        #region CLOSEING / BUTTONS / KILL / ABORT / CANCEL

        private void btnFinished_Click(object sender, EventArgs e)
        {
            Logger.debug("Progress window closed");
            Close();

            if (formMain != null)
            {
                formMain.Focus();
            }
        }

        /// <summary>
        /// The checks apply only once tasksTotal is known. With 5 tasks, 4 or 5 completed is
        /// refused and 3 asks for confirmation. The cancel itself is only passed to FormMain, so
        /// without an owner nothing is requested.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (tasksTotal > 0)
            {
                if (tasksCompleted+1 == tasksTotal || tasksTotal == tasksCompleted)
                {
                    MessageBox.Show("Sorry, you cannot cancel the build audit as it is on it's last task or very near completion.",
                                    "Cancellation not possible.", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                DialogResult result = MessageBox.Show("It is advised that you do not cancel the build audit while it is running.\n\n" +
                                                      "If you proceed, the build audit will cancel AFTER the current task has completed.\n\n" +
                                                      "Are you sure you want to cancel the build audit?",
                                                      "Confirm cancelation warning",
                                                      MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.No)
                {
                    return;
                }
            }

            if (formMain != null)
            {
                formMain.requestCancel();
            }
        }

        /// <summary>
        /// While Cancel is enabled, closing runs the cancel flow and keeps the window open. After
        /// completion Cancel is disabled, so the close goes ahead.
        /// </summary>
        private void FormProgress_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (btnCancel.Enabled)
            {
                btnCancel_Click(sender, e);
                e.Cancel = true;
            }
        }
        #endregion
        private void LblResultsFileLinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
        {
            // Opens the resolved results path with the shell's default handler.
            Process.Start(lblResultsFile.Text);
        }
        /// <summary>
        /// Adds getters the same way SilentApplication does, passing this form as the listener to
        /// the runner's constructor. The run goes on a new thread so the constructor returns and
        /// Application.Run can start the message loop that the Invoke calls need.
        /// </summary>
        void startOwnRunner()
        {
            AuditResultOutputter op = new AuditResultOutputterXmlFile();
            op.setFilename(Program.runtimeConfig.fileResults);

            AuditRunner runner = new AuditRunner(this);
            foreach (torlara.libCommon.config.infoGettersRow infoGetter in Program.runtimeConfig.infoGetters)
            {
                runner.addInfoGettersFromConfiguration(infoGetter.className);
            }
            if (runner.getInfoGetterCount() == 0)
            {
                runner.addInfoGetters(Program.runtimeConfig.defaultInfogetters);
            }

            Thread t = new Thread(runner.run);
            t.Start();
        }

        #region Designer

        private IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblDesc;
        private ProgressBar proTasks;
        private Button btnFinished;
        private Button btnCancel;
        private LinkLabel lblResultsFile;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a three-column, four-row table: the description spans the top, with the results
        /// link, progress bar and the Cancel and Close buttons below it.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormProgress));
            tableLayoutPanel1 = new TableLayoutPanel();
            lblDesc = new Label();
            proTasks = new ProgressBar();
            btnFinished = new Button();
            btnCancel = new Button();
            lblResultsFile = new LinkLabel();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            //
            // tableLayoutPanel1
            //
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            tableLayoutPanel1.Controls.Add(lblDesc, 0, 0);
            tableLayoutPanel1.Controls.Add(proTasks, 0, 2);
            tableLayoutPanel1.Controls.Add(btnFinished, 3, 3);
            tableLayoutPanel1.Controls.Add(btnCancel, 1, 3);
            tableLayoutPanel1.Controls.Add(lblResultsFile, 0, 1);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.Padding = new Padding(6);
            tableLayoutPanel1.RowCount = 4;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            tableLayoutPanel1.Size = new Size(360, 125);
            tableLayoutPanel1.TabIndex = 6;
            //
            // lblDesc
            //
            lblDesc.AutoSize = true;
            tableLayoutPanel1.SetColumnSpan(lblDesc, 99);
            lblDesc.Dock = DockStyle.Top;
            lblDesc.Location = new Point(6, 6);
            lblDesc.Margin = new Padding(0);
            lblDesc.Name = "lblDesc";
            lblDesc.Size = new Size(348, 13);
            lblDesc.TabIndex = 2;
            lblDesc.Text = "[desc]";
            //
            // proTasks
            //
            proTasks.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tableLayoutPanel1.SetColumnSpan(proTasks, 99);
            proTasks.Location = new Point(9, 59);
            proTasks.MaximumSize = new Size(0, 30);
            proTasks.Name = "proTasks";
            proTasks.Size = new Size(342, 30);
            proTasks.TabIndex = 3;
            proTasks.UseWaitCursor = true;
            //
            // btnFinished
            //
            btnFinished.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnFinished.Enabled = false;
            btnFinished.Location = new Point(252, 95);
            btnFinished.Name = "btnFinished";
            btnFinished.Size = new Size(99, 21);
            btnFinished.TabIndex = 10;
            btnFinished.Text = "Close";
            btnFinished.UseVisualStyleBackColor = true;
            btnFinished.Click += btnFinished_Click;
            //
            // btnCancel
            //
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Location = new Point(148, 95);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(98, 21);
            btnCancel.TabIndex = 9;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;
            //
            // lblResultsFile
            //
            tableLayoutPanel1.SetColumnSpan(lblResultsFile, 99);
            lblResultsFile.Dock = DockStyle.Fill;
            lblResultsFile.Location = new Point(9, 31);
            lblResultsFile.Name = "lblResultsFile";
            lblResultsFile.Size = new Size(342, 25);
            lblResultsFile.TabIndex = 11;
            lblResultsFile.TabStop = true;
            lblResultsFile.Text = "<results file>";
            lblResultsFile.Visible = false;
            lblResultsFile.LinkClicked += LblResultsFileLinkClicked;
            //
            // FormProgress
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(360, 125);
            Controls.Add(tableLayoutPanel1);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormProgress";
            Text = "Progress";
            FormClosing += FormProgress_FormClosing;
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
