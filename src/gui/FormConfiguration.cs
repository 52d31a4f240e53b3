using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using torlara.libAudit.info;
using torlara.libCommon;

namespace torlara.standalone.gui
{
    class FormConfiguration : Form
    {
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblReminderCantEditConfig;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabInfoGetters;
        private System.Windows.Forms.TabPage tabRunnerOptions;
        private System.Windows.Forms.DataGridView dataGridInfoGetters;
        private System.Windows.Forms.BindingSource infoGettersBindingSource;
        private Label lblDescConfig;
        private Label lblDescResults;
        private LinkLabel lblConfig;
        private Label lblFileResults;
        private Label lblDescAutorun;
        private Label lblSilent;
        private Label lblAutorun;
        private Label lbloutput;
        private Label lblDescoutput;
        private Label lblDescSilent;
        private DataGridViewTextBoxColumn classNameDataGridViewTextBoxColumn;

        private IContainer components = null;

        public FormConfiguration()
        {
            InitializeComponent();

            setupTabInfoGettersConfig();
            setupTabRuntimeConfig();
        }

        private void setupTabInfoGettersConfig()
        {
            if (Program.runtimeConfig.infoGetters.Count == 0)
            { //default config, load them from defaults
                this.infoGettersBindingSource.DataSource = Program.runtimeConfig.defaultInfogetters;
                dataGridInfoGetters.Columns[0].DataPropertyName = "Name";
            }
            else
            {
                this.infoGettersBindingSource.DataSource = Program.runtimeConfig.infoGetters.DataSet;
                this.infoGettersBindingSource.DataMember = "infoGetters"; //Mono clears it when the designer's DataSource is a type
            }
            dataGridInfoGetters.Refresh();

        }

        private void setupTabRuntimeConfig()
        {
            if (string.IsNullOrEmpty(Program.runtimeConfig.fileConfig))
            {
                lblConfig.Text = "(none)";
                lblConfig.Enabled = false;
            }
            else
            {
                lblConfig.Text = Program.runtimeConfig.fileConfig;
            }

			lblAutorun.Text = Program.runtimeConfig.autorun.ToString();

			if( string.IsNullOrEmpty( Program.runtimeConfig.fileResults ) )
            {
                lblFileResults.Text = "(none)";
                lblFileResults.Enabled = false;
            }
            else
            {
                lblFileResults.Text = Program.runtimeConfig.fileResults;
            }

            lbloutput.Text = Program.runtimeConfig.runnerOptions.getCvarString("outputFormat","(none)");
        }

        private void lblConfig_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(this.lblConfig.Text);
        }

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormConfiguration));
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.lblReminderCantEditConfig = new System.Windows.Forms.Label();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabInfoGetters = new System.Windows.Forms.TabPage();
			this.dataGridInfoGetters = new System.Windows.Forms.DataGridView();
			this.classNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.infoGettersBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.tabRunnerOptions = new System.Windows.Forms.TabPage();
			this.lblDescSilent = new System.Windows.Forms.Label();
			this.lblDescoutput = new System.Windows.Forms.Label();
			this.lbloutput = new System.Windows.Forms.Label();
			this.lblAutorun = new System.Windows.Forms.Label();
			this.lblDescAutorun = new System.Windows.Forms.Label();
			this.lblSilent = new System.Windows.Forms.Label();
			this.lblFileResults = new System.Windows.Forms.Label();
			this.lblConfig = new System.Windows.Forms.LinkLabel();
			this.lblDescConfig = new System.Windows.Forms.Label();
			this.lblDescResults = new System.Windows.Forms.Label();
			this.tableLayoutPanel1.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabInfoGetters.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridInfoGetters)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.infoGettersBindingSource)).BeginInit();
			this.tabRunnerOptions.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.lblReminderCantEditConfig, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.tabControl1, 0, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(606, 403);
			this.tableLayoutPanel1.TabIndex = 5;
			// 
			// lblReminderCantEditConfig
			// 
			this.lblReminderCantEditConfig.AutoSize = true;
			this.lblReminderCantEditConfig.BackColor = System.Drawing.SystemColors.Info;
			this.lblReminderCantEditConfig.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblReminderCantEditConfig.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblReminderCantEditConfig.Location = new System.Drawing.Point(6, 370);
			this.lblReminderCantEditConfig.Margin = new System.Windows.Forms.Padding(6);
			this.lblReminderCantEditConfig.Name = "lblReminderCantEditConfig";
			this.lblReminderCantEditConfig.Padding = new System.Windows.Forms.Padding(6);
			this.lblReminderCantEditConfig.Size = new System.Drawing.Size(594, 27);
			this.lblReminderCantEditConfig.TabIndex = 6;
			this.lblReminderCantEditConfig.Text = "Note: The configuration can only be changed using a TorlaraConfigurator configuration" +
				" file.";
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabInfoGetters);
			this.tabControl1.Controls.Add(this.tabRunnerOptions);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(6, 6);
			this.tabControl1.Margin = new System.Windows.Forms.Padding(6);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(594, 352);
			this.tabControl1.TabIndex = 5;
			// 
			// tabInfoGetters
			// 
			this.tabInfoGetters.Controls.Add(this.dataGridInfoGetters);
			this.tabInfoGetters.Location = new System.Drawing.Point(4, 22);
			this.tabInfoGetters.Name = "tabInfoGetters";
			this.tabInfoGetters.Padding = new System.Windows.Forms.Padding(3);
			this.tabInfoGetters.Size = new System.Drawing.Size(586, 326);
			this.tabInfoGetters.TabIndex = 0;
			this.tabInfoGetters.Text = "Info Getters";
			this.tabInfoGetters.UseVisualStyleBackColor = true;
			// 
			// dataGridInfoGetters
			// 
			this.dataGridInfoGetters.AllowUserToAddRows = false;
			this.dataGridInfoGetters.AllowUserToDeleteRows = false;
			this.dataGridInfoGetters.AutoGenerateColumns = false;
			this.dataGridInfoGetters.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridInfoGetters.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.classNameDataGridViewTextBoxColumn});
			this.dataGridInfoGetters.DataSource = this.infoGettersBindingSource;
			this.dataGridInfoGetters.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridInfoGetters.Location = new System.Drawing.Point(3, 3);
			this.dataGridInfoGetters.MultiSelect = false;
			this.dataGridInfoGetters.Name = "dataGridInfoGetters";
			this.dataGridInfoGetters.ReadOnly = true;
			this.dataGridInfoGetters.Size = new System.Drawing.Size(580, 320);
			this.dataGridInfoGetters.TabIndex = 0;
			// 
			// classNameDataGridViewTextBoxColumn
			// 
			this.classNameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.classNameDataGridViewTextBoxColumn.DataPropertyName = "className";
			this.classNameDataGridViewTextBoxColumn.HeaderText = "IG Class Name";
			this.classNameDataGridViewTextBoxColumn.Name = "classNameDataGridViewTextBoxColumn";
			this.classNameDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// infoGettersBindingSource
			// 
			this.infoGettersBindingSource.DataMember = "infoGetters";
			this.infoGettersBindingSource.DataSource = typeof(torlara.libCommon.config);
			// 
			// tabRunnerOptions
			// 
			this.tabRunnerOptions.Controls.Add(this.lblDescSilent);
			this.tabRunnerOptions.Controls.Add(this.lblDescoutput);
			this.tabRunnerOptions.Controls.Add(this.lbloutput);
			this.tabRunnerOptions.Controls.Add(this.lblAutorun);
			this.tabRunnerOptions.Controls.Add(this.lblDescAutorun);
			this.tabRunnerOptions.Controls.Add(this.lblSilent);
			this.tabRunnerOptions.Controls.Add(this.lblFileResults);
			this.tabRunnerOptions.Controls.Add(this.lblConfig);
			this.tabRunnerOptions.Controls.Add(this.lblDescConfig);
			this.tabRunnerOptions.Controls.Add(this.lblDescResults);
			this.tabRunnerOptions.Location = new System.Drawing.Point(4, 22);
			this.tabRunnerOptions.Name = "tabRunnerOptions";
			this.tabRunnerOptions.Padding = new System.Windows.Forms.Padding(3);
			this.tabRunnerOptions.Size = new System.Drawing.Size(586, 326);
			this.tabRunnerOptions.TabIndex = 1;
			this.tabRunnerOptions.Text = "Runner Options";
			this.tabRunnerOptions.UseVisualStyleBackColor = true;
			// 
			// lblDescSilent
			// 
			this.lblDescSilent.AutoSize = true;
			this.lblDescSilent.Location = new System.Drawing.Point(9, 147);
			this.lblDescSilent.Name = "lblDescSilent";
			this.lblDescSilent.Size = new System.Drawing.Size(36, 13);
			this.lblDescSilent.TabIndex = 13;
			this.lblDescSilent.Text = "Silent:";
			// 
			// lblDescoutput
			// 
			this.lblDescoutput.AutoSize = true;
			this.lblDescoutput.Location = new System.Drawing.Point(9, 56);
			this.lblDescoutput.Name = "lblDescoutput";
			this.lblDescoutput.Size = new System.Drawing.Size(74, 13);
			this.lblDescoutput.TabIndex = 12;
			this.lblDescoutput.Text = "Output format:";
			// 
			// lbloutput
			// 
			this.lbloutput.AutoSize = true;
			this.lbloutput.Location = new System.Drawing.Point(114, 56);
			this.lbloutput.Name = "lbloutput";
			this.lbloutput.Size = new System.Drawing.Size(48, 13);
			this.lbloutput.TabIndex = 11;
			this.lbloutput.Text = "<format>";
			// 
			// lblAutorun
			// 
			this.lblAutorun.AutoSize = true;
			this.lblAutorun.Location = new System.Drawing.Point(115, 119);
			this.lblAutorun.Name = "lblAutorun";
			this.lblAutorun.Size = new System.Drawing.Size(55, 13);
			this.lblAutorun.TabIndex = 10;
			this.lblAutorun.Text = "<autorun>";
			// 
			// lblDescAutorun
			// 
			this.lblDescAutorun.AutoSize = true;
			this.lblDescAutorun.Location = new System.Drawing.Point(9, 119);
			this.lblDescAutorun.Name = "lblDescAutorun";
			this.lblDescAutorun.Size = new System.Drawing.Size(47, 13);
			this.lblDescAutorun.TabIndex = 9;
			this.lblDescAutorun.Text = "Autorun:";
			// 
			// lblSilent
			// 
			this.lblSilent.AutoSize = true;
			this.lblSilent.Location = new System.Drawing.Point(114, 147);
			this.lblSilent.Name = "lblSilent";
			this.lblSilent.Size = new System.Drawing.Size(200, 13);
			this.lblSilent.TabIndex = 8;
			this.lblSilent.Text = "False (or you would not see this window!)";
			// 
			// lblFileResults
			// 
			this.lblFileResults.AutoSize = true;
			this.lblFileResults.Location = new System.Drawing.Point(114, 34);
			this.lblFileResults.Name = "lblFileResults";
			this.lblFileResults.Size = new System.Drawing.Size(65, 13);
			this.lblFileResults.TabIndex = 7;
			this.lblFileResults.Text = "<file results>";
			// 
			// lblConfig
			// 
			this.lblConfig.AutoSize = true;
			this.lblConfig.Location = new System.Drawing.Point(115, 9);
			this.lblConfig.Name = "lblConfig";
			this.lblConfig.Size = new System.Drawing.Size(64, 13);
			this.lblConfig.TabIndex = 6;
			this.lblConfig.TabStop = true;
			this.lblConfig.Text = "<config file>";
			this.lblConfig.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblConfig_LinkClicked);
			// 
			// lblDescConfig
			// 
			this.lblDescConfig.AutoSize = true;
			this.lblDescConfig.Location = new System.Drawing.Point(9, 9);
			this.lblDescConfig.Margin = new System.Windows.Forms.Padding(6);
			this.lblDescConfig.Name = "lblDescConfig";
			this.lblDescConfig.Size = new System.Drawing.Size(59, 13);
			this.lblDescConfig.TabIndex = 4;
			this.lblDescConfig.Text = "Config File:";
			// 
			// lblDescResults
			// 
			this.lblDescResults.AutoSize = true;
			this.lblDescResults.Location = new System.Drawing.Point(9, 34);
			this.lblDescResults.Margin = new System.Windows.Forms.Padding(6);
			this.lblDescResults.Name = "lblDescResults";
			this.lblDescResults.Size = new System.Drawing.Size(61, 13);
			this.lblDescResults.TabIndex = 5;
			this.lblDescResults.Text = "Results file:";
			// 
			// FormConfiguration
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(606, 403);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormConfiguration";
			this.Text = "Configuration";
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.tabInfoGetters.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridInfoGetters)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.infoGettersBindingSource)).EndInit();
			this.tabRunnerOptions.ResumeLayout(false);
			this.tabRunnerOptions.PerformLayout();
			this.ResumeLayout(false);

        }
    }
}
