using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace torlara.standalone.gui
{
    class FormAbout : Form
    {
        private static readonly bool IsBuildDebug = true;

        private Label lblProductVersion;
        private PictureBox picProductIcon;
        private Label lblProductTitle;
        private IContainer components = null;

        public FormAbout()
        {
            InitializeComponent();
            this.lblProductVersion.Text ="Version: " + Application.ProductVersion + " (" + getVersionReleaseType() + " - " + getVersionStability() + ")";
        }

        private string getVersionStability() {
        	Version v = new Version(Application.ProductVersion);
        	return (v.Minor % 2) == 1 ? "UNSTABLE" : "STABLE";
        }
        
        private string getVersionReleaseType() {
            return IsBuildDebug ? "DEBUG" : "RELEASE";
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
			this.lblProductVersion = new System.Windows.Forms.Label();
			this.picProductIcon = new System.Windows.Forms.PictureBox();
			this.lblProductTitle = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.picProductIcon)).BeginInit();
			this.SuspendLayout();
			// 
			// lblProductVersion
			// 
			this.lblProductVersion.AutoSize = true;
			this.lblProductVersion.Location = new System.Drawing.Point(68, 46);
			this.lblProductVersion.Name = "lblProductVersion";
			this.lblProductVersion.Size = new System.Drawing.Size(104, 13);
			this.lblProductVersion.TabIndex = 4;
			this.lblProductVersion.Text = "Version: <see code>";
			// 
			// picProductIcon
			// 
			this.picProductIcon.Image = global::torlara.standalone.Properties.Resources.torlara;
			this.picProductIcon.Location = new System.Drawing.Point(12, 9);
			this.picProductIcon.Name = "picProductIcon";
			this.picProductIcon.Size = new System.Drawing.Size(50, 50);
			this.picProductIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.picProductIcon.TabIndex = 5;
			this.picProductIcon.TabStop = false;
			// 
			// lblProductTitle
			// 
			this.lblProductTitle.AutoSize = true;
			this.lblProductTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblProductTitle.Location = new System.Drawing.Point(68, 9);
			this.lblProductTitle.Name = "lblProductTitle";
			this.lblProductTitle.Size = new System.Drawing.Size(225, 13);
			this.lblProductTitle.TabIndex = 6;
			this.lblProductTitle.Text = "Windows Build Audit (TorlaraStandalone)";
			// 
			// FormAbout
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(313, 71);
			this.Controls.Add(this.lblProductTitle);
			this.Controls.Add(this.picProductIcon);
			this.Controls.Add(this.lblProductVersion);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormAbout";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "About";
			((System.ComponentModel.ISupportInitialize)(this.picProductIcon)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }
    }
}
