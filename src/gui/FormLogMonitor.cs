/*
 * Shows log messages in a list window. It registers with Logger as a listener when constructed and
 * unregisters when closed. Each message arrives on the logging thread and is handed to the list's
 * UI thread. The list is trimmed as it grows, and the user can pause intake, clear the list or
 * write it to a .log file.
 */
using System;
using System.IO;
using System.Windows.Forms;

using torlara.libAudit;

namespace torlara.standalone.gui
{
    // a log monitor window with a list that always scrolls down
    internal class FormLogMonitor : Form, Logger.Listener
    {
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem clearToolStripMenuItem;
        private ToolStripMenuItem pauseToolStripMenuItem;
        private ToolStripMenuItem saveOutputToTextFileToolStripMenuItem;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblMessages;
        private ListBox lstLogMessages;
        private Button btnSaveAs;
        /// <summary>
        /// When true, onLoggerMessage drops incoming messages without queuing them, so anything
        /// logged while paused never appears.
        /// </summary>
        private bool pausedFromNewMessages = false;

        public FormLogMonitor(FormMain wm)
        {
            InitializeComponent();
            Icon = wm.Icon;
            // Registering here makes messages arrive as soon as the window exists; OnClosed
            // removes the registration so a closed window is no longer called.
            Logger.addListener(this);

            // Saving is allowed only when the allowLogSave option is true; otherwise the button
            // stays visible but disabled.
            if (!Program.runtimeConfig.runnerOptions.getCvarBoolean("allowLogSave"))
            {
                btnSaveAs.Enabled = false;
            }
        }

        public void onLoggerMessage(string m)
        {
            // Messages are discarded while paused or before the list's window handle exists,
            // because Invoke needs a created handle.
            if (pausedFromNewMessages || !lstLogMessages.IsHandleCreated)
            {
                return;
            }
            // Invoke runs addMessage on the thread that owns the list and blocks the logging
            // thread until it has finished.
            lstLogMessages.Invoke(
                (MethodInvoker)delegate()
                {
                    addMessage(m);
                }
            );
        }

        public void addMessage(string m)
        {
            lstLogMessages.Items.Add(m);
            // Once the list passes 200 entries, 75 are removed starting at index 1, so entry 0
            // stays; for example, 201 entries drop to 126.
            if (lstLogMessages.Items.Count > 200)
            {
                for (int i = 0; i < 75; i++)
                {
                    lstLogMessages.Items.RemoveAt(1);
                }
            }
            refreshMessagesCount();
        }

        private void refreshMessagesCount()
        {
            lblMessages.Text = "Messages: " + lstLogMessages.Items.Count;
            // Selecting the last index keeps the newest message in view; after Clear the count is
            // 0, so the index becomes -1, which clears the selection.
            lstLogMessages.SelectedIndex = lstLogMessages.Items.Count - 1;
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            Logger.removeListener(this);
        }

        private void clearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            lstLogMessages.Items.Clear();
            refreshMessagesCount();
        }

        private void pauseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (pausedFromNewMessages)
            {
                pausedFromNewMessages = false;
                pauseToolStripMenuItem.Text = "Pause";
            }
            else
            {
                pausedFromNewMessages = true;
                pauseToolStripMenuItem.Text = "Unpause";
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            if (this.Visible)
            {
                Logger.debug("Logging window opened.");
            }
        }

        private void btnSaveAs_Click(object sender, EventArgs e)
        {
            SaveFileDialog s = new SaveFileDialog();
            s.Filter = "Log Files (*.log)|*.log";
            s.Title = "Where do you want to save the log file?";
            s.FileName = Util.getHostname() + " - TORLARA Logs - " + Util.getDate();
            if (s.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            StreamWriter sw;
            // Both branches create the file empty, so an existing file picked in the dialog is
            // overwritten.
            if (!File.Exists(s.FileName))
            {
                sw = File.CreateText(s.FileName);
            }
            else
            {
                sw = new StreamWriter(File.Create(s.FileName));
            }

            // This box is modal, so writing starts only after the user dismisses it.
            MessageBox.Show(this,
                "Your logs are being saved (" + lstLogMessages.Items.Count + " lines) to file, please wait...",
                "Saving logs", MessageBoxButtons.OK, MessageBoxIcon.Information);

            // Items are read back as strings; addMessage only ever adds strings.
            foreach (string l in lstLogMessages.Items)
            {
                sw.WriteLine(l);
            }
            sw.Flush();
            sw.Close();

            MessageBox.Show(this,
                "Your logs have been saved.",
                "Saving logs", MessageBoxButtons.OK, MessageBoxIcon.Information);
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
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pauseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveOutputToTextFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblMessages = new System.Windows.Forms.Label();
            this.lstLogMessages = new System.Windows.Forms.ListBox();
            this.btnSaveAs = new System.Windows.Forms.Button();
            this.contextMenuStrip1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clearToolStripMenuItem,
            this.pauseToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(106, 48);
            // 
            // clearToolStripMenuItem
            // 
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.Size = new System.Drawing.Size(105, 22);
            this.clearToolStripMenuItem.Text = "Clear";
            this.clearToolStripMenuItem.Click += new System.EventHandler(this.clearToolStripMenuItem_Click);
            // 
            // pauseToolStripMenuItem
            // 
            this.pauseToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveOutputToTextFileToolStripMenuItem});
            this.pauseToolStripMenuItem.Name = "pauseToolStripMenuItem";
            this.pauseToolStripMenuItem.Size = new System.Drawing.Size(105, 22);
            this.pauseToolStripMenuItem.Text = "Pause";
            this.pauseToolStripMenuItem.Click += new System.EventHandler(this.pauseToolStripMenuItem_Click);
            // 
            // saveOutputToTextFileToolStripMenuItem
            // 
            this.saveOutputToTextFileToolStripMenuItem.Name = "saveOutputToTextFileToolStripMenuItem";
            this.saveOutputToTextFileToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.saveOutputToTextFileToolStripMenuItem.Text = "Save output to text file";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.lblMessages, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lstLogMessages, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnSaveAs, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(722, 173);
            this.tableLayoutPanel1.TabIndex = 5;
            // 
            // lblMessages
            // 
            this.lblMessages.AutoSize = true;
            this.lblMessages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMessages.Location = new System.Drawing.Point(3, 143);
            this.lblMessages.Name = "lblMessages";
            this.lblMessages.Size = new System.Drawing.Size(67, 30);
            this.lblMessages.TabIndex = 11;
            this.lblMessages.Text = "Messages: 0";
            this.lblMessages.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lstLogMessages
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.lstLogMessages, 2);
            this.lstLogMessages.ContextMenuStrip = this.contextMenuStrip1;
            this.lstLogMessages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstLogMessages.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstLogMessages.FormattingEnabled = true;
            this.lstLogMessages.ItemHeight = 14;
            this.lstLogMessages.Location = new System.Drawing.Point(3, 3);
            this.lstLogMessages.Name = "lstLogMessages";
            this.lstLogMessages.Size = new System.Drawing.Size(716, 137);
            this.lstLogMessages.TabIndex = 10;
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.AutoSize = true;
            this.btnSaveAs.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSaveAs.Location = new System.Drawing.Point(609, 146);
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.Size = new System.Drawing.Size(110, 24);
            this.btnSaveAs.TabIndex = 12;
            this.btnSaveAs.Text = "Save as";
            this.btnSaveAs.UseVisualStyleBackColor = true;
            this.btnSaveAs.Click += new System.EventHandler(this.btnSaveAs_Click);
            // 
            // FormLogMonitor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(722, 173);
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimumSize = new System.Drawing.Size(730, 200);
            this.Name = "FormLogMonitor";
            this.Text = "Log Monitor";
            this.contextMenuStrip1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
