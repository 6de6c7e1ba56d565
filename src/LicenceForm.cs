/*
 * Licence dialog that fills in user name and company from LicenseLogic and shows this machine's
 * hardware code read-only. On OK it writes all five fields through XMLLicenseInfo. Loading, code
 * generation and storing each catch and log their own exceptions, so the dialog still opens or
 * closes with the affected fields blank. Ignore and Cancel close through their button results and
 * store nothing.
 */
using System;
using System.Windows.Forms;

using virtualsdt270.License;
using virtualsdt270.XML;

namespace virtualsdt270
{
	/// <summary>
	/// licence agreement and entry of the licence, shown when the licence check fails
	/// OK stores the entry, Ignore stores nothing, Cancel declines the agreement
	/// </summary>
	public class LicenceForm : System.Windows.Forms.Form
	{
		#region Windows Form Designer generated code
		private System.Windows.Forms.Label label_Agreement;
		private System.Windows.Forms.TextBox txt_Username;
		private System.Windows.Forms.TextBox txt_Company;
		private System.Windows.Forms.TextBox txt_HardwareCode;
		private System.Windows.Forms.TextBox txt_SerialNr;
		private System.Windows.Forms.TextBox txt_LicenceNr;
		private System.Windows.Forms.Button Btn_Ok;
		private System.Windows.Forms.Button Btn_Ignore;
		private System.Windows.Forms.Button Btn_Cancel;
		#endregion Windows Form Designer generated code

		/// <summary>
		/// fills in the stored user and this machine's hardware code
		/// </summary>
		public LicenceForm()
		{
			InitializeComponent();

			// These empty defaults stay in the boxes when LoadUserInfo throws.
			string username = "";
			string company = "";
			try
			{
				new LicenseLogic().LoadUserInfo(ref username, ref company);
			}
			catch (Exception e)
			{
				Log.Instance.LogMsg("Could not load user information: " + e.Message, Log.Level.Warning);
			}
			txt_Username.Text = username;
			txt_Company.Text = company;

			try
			{
				int hwc;
				// If this fails, the read-only box stays empty and OK then stores an empty
				// hardware code.
				new LicenseEncrypt().GenerateHardwareCode(out hwc);
				txt_HardwareCode.Text = hwc.ToString();
			}
			catch (Exception e)
			{
				Log.Instance.LogMsg("Could not generate the hardware code: " + e.Message, Log.Level.Error);
			}
		}

		/// <summary>
		/// stores what was entered in license.xml, so that the licence can be checked again
		/// </summary>
		/// <param name="sender">object sending an event</param>
		/// <param name="e">event arguments</param>
		private void Btn_Ok_Click(object sender, EventArgs e)
		{
			LicenseInfo li = new LicenseInfo();
			li.p_Username = txt_Username.Text;
			li.p_Company = txt_Company.Text;
			li.p_HardwareCode = txt_HardwareCode.Text;
			// The serial and licence numbers are trimmed; name and company are stored exactly as
			// typed.
			li.p_SerialNr = txt_SerialNr.Text.Trim();
			li.p_VirtualGARRALIA270LicenseNr = txt_LicenceNr.Text.Trim();
			try
			{
				XMLLicenseInfo xli = new XMLLicenseInfo();
				xli.OpenDocument();
				xli.StoreLicenceParameters(li);
				xli.StoreVirtualGARRALIA270LicenceParameters(li);
			}
			catch (Exception ex)
			{
				Log.Instance.LogMsg("Could not store the licence: " + ex.Message, Log.Level.Error);
			}
			// This is reached even when storing failed, so the caller sees OK either way. Btn_Ok
			// is created with DialogResult.None, so only this line closes the form.
			DialogResult = DialogResult.OK;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// The three helpers lay controls on a fixed grid. Labels go at x 12, shifted 3 pixels down
		/// to line up with the text box at x 110 on the same y; for example, y 55 puts the label at
		/// 58.
		/// </summary>
		private void AddLabel(string text, int y)
		{
			Label l = new Label();
			l.AutoSize = true;
			l.Location = new System.Drawing.Point(12, y + 3);
			l.Text = text;
			this.Controls.Add(l);
		}

		private TextBox AddTextBox(int y, int tabIndex)
		{
			TextBox t = new TextBox();
			t.Location = new System.Drawing.Point(110, y);
			t.Size = new System.Drawing.Size(200, 20);
			t.TabIndex = tabIndex;
			this.Controls.Add(t);
			return t;
		}

		private Button AddButton(string text, int x, DialogResult result, int tabIndex)
		{
			Button b = new Button();
			b.DialogResult = result;
			// Every button sits on row 200, below the last text box at 163.
			b.Location = new System.Drawing.Point(x, 200);
			b.Size = new System.Drawing.Size(75, 23);
			b.TabIndex = tabIndex;
			b.Text = text;
			this.Controls.Add(b);
			return b;
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.label_Agreement = new System.Windows.Forms.Label();
			this.label_Agreement.Location = new System.Drawing.Point(12, 9);
			this.label_Agreement.Size = new System.Drawing.Size(300, 40);
			this.label_Agreement.Text = "OK accepts the licence agreement and stores this licence; Cancel declines the agreement.";
			this.Controls.Add(this.label_Agreement);
			AddLabel("User name:", 55);
			this.txt_Username = AddTextBox(55, 0);
			AddLabel("Company:", 82);
			this.txt_Company = AddTextBox(82, 1);
			AddLabel("Hardware code:", 109);
			this.txt_HardwareCode = AddTextBox(109, 2);
			this.txt_HardwareCode.ReadOnly = true;
			AddLabel("Serial number:", 136);
			this.txt_SerialNr = AddTextBox(136, 3);
			AddLabel("Licence number:", 163);
			this.txt_LicenceNr = AddTextBox(163, 4);
			this.Btn_Ok = AddButton("OK", 73, System.Windows.Forms.DialogResult.None, 5);
			this.Btn_Ok.Click += new System.EventHandler(this.Btn_Ok_Click);
			this.Btn_Ignore = AddButton("Ignore", 154, System.Windows.Forms.DialogResult.Ignore, 6);
			this.Btn_Cancel = AddButton("Cancel", 235, System.Windows.Forms.DialogResult.Cancel, 7);
			// 
			// LicenceForm
			// 
			this.AcceptButton = this.Btn_Ok;
			this.CancelButton = this.Btn_Cancel;
			this.ClientSize = new System.Drawing.Size(322, 235);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LicenceForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Virtual GARRALIA270 licence";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion Windows Form Designer generated code
	}
}
