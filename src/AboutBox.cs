/*
 * Modal about dialog with a fixed product label and picture, plus two labels filled in at
 * construction: the executing assembly's version and the licensee string from LicenseLogic. The OK
 * button closes it with DialogResult.OK.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

using virtualsdt270.License;

namespace virtualsdt270
{
	/// <summary>
	/// shows the program name, its version and the licensee
	/// </summary>
	public class AboutBox : System.Windows.Forms.Form
	{
		#region Windows Form Designer generated code
		private System.Windows.Forms.PictureBox PictureBox_About;
		private System.Windows.Forms.Label label_Product;
		private System.Windows.Forms.Label label_Version;
		private System.Windows.Forms.Label label_Licence;
		private System.Windows.Forms.Button Btn_Ok;
		#endregion Windows Form Designer generated code

		public AboutBox()
		{
			// InitializeComponent must run first, because the two labels set below are null until
			// it creates them.
			InitializeComponent();
			// the version as SplashForm shows it
			label_Version.Text = String.Format("Version {0}", Assembly.GetExecutingAssembly().GetName().Version);
			label_Licence.Text = "Licensed to: " + new LicenseLogic().LoadUserLicenceString();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.PictureBox_About = new System.Windows.Forms.PictureBox();
			this.label_Product = new System.Windows.Forms.Label();
			this.label_Version = new System.Windows.Forms.Label();
			this.label_Licence = new System.Windows.Forms.Label();
			this.Btn_Ok = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox_About)).BeginInit();
			this.SuspendLayout();
			// 
			// PictureBox_About
			// 
			this.PictureBox_About.Image = global::virtualsdt270.Properties.Resources.AboutGARRALIA;
			this.PictureBox_About.Location = new System.Drawing.Point(12, 12);
			this.PictureBox_About.Name = "PictureBox_About";
			this.PictureBox_About.Size = new System.Drawing.Size(120, 120);
			this.PictureBox_About.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.PictureBox_About.TabStop = false;
			// 
			// label_Product
			// 
			this.label_Product.AutoSize = true;
			this.label_Product.Location = new System.Drawing.Point(145, 20);
			this.label_Product.Name = "label_Product";
			this.label_Product.Text = "Virtual GARRALIA270";
			// 
			// label_Version
			// 
			this.label_Version.AutoSize = true;
			this.label_Version.Location = new System.Drawing.Point(145, 45);
			this.label_Version.Name = "label_Version";
			// 
			// label_Licence
			// 
			this.label_Licence.AutoSize = true;
			this.label_Licence.Location = new System.Drawing.Point(145, 70);
			this.label_Licence.Name = "label_Licence";
			// 
			// Btn_Ok
			// 
			this.Btn_Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Btn_Ok.Location = new System.Drawing.Point(257, 109);
			this.Btn_Ok.Name = "Btn_Ok";
			this.Btn_Ok.Size = new System.Drawing.Size(75, 23);
			this.Btn_Ok.TabIndex = 0;
			this.Btn_Ok.Text = "OK";
			// 
			// AboutBox
			// 
			this.AcceptButton = this.Btn_Ok;
			this.ClientSize = new System.Drawing.Size(344, 144);
			this.Controls.Add(this.PictureBox_About);
			this.Controls.Add(this.label_Product);
			this.Controls.Add(this.label_Version);
			this.Controls.Add(this.label_Licence);
			this.Controls.Add(this.Btn_Ok);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutBox";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About Virtual GARRALIA270";
			((System.ComponentModel.ISupportInitialize)(this.PictureBox_About)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion Windows Form Designer generated code
	}
}
