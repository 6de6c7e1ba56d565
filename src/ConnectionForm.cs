/*
 * Dialog that fills its address box from the stored connection settings. On OK it trims the entry,
 * writes it back through XMLDeviceConnection and exposes it through p_IPAddress. Cancel closes
 * through its button's DialogResult without storing anything, so p_IPAddress stays empty unless OK
 * was pressed.
 */
using System;
using System.Windows.Forms;

using virtualsdt270.XML;

namespace virtualsdt270
{
	/// <summary>
	/// asks for the address of the GARRALIA270 and remembers it in deviceConnection.xml
	/// </summary>
	public class ConnectionForm : System.Windows.Forms.Form
	{
		#region class attributes
		/// <summary>
		/// Set only by Btn_Ok_Click, so it stays the empty string after Cancel.
		/// </summary>
		private string m_IPAddress = "";
		#endregion class attributes

		#region Windows Form Designer generated code
		private System.Windows.Forms.Label label_IPAddress;
		private System.Windows.Forms.TextBox txt_IPAddress;
		private System.Windows.Forms.Button Btn_Ok;
		private System.Windows.Forms.Button Btn_Cancel;
		#endregion Windows Form Designer generated code

		/// <summary>
		/// shows the last address used
		/// </summary>
		public ConnectionForm()
		{
			InitializeComponent();
			string ip = "";
			new XMLDeviceConnection().LoadGARRALIA270IP(ref ip);
			txt_IPAddress.Text = ip;
		}

		/// <summary>
		/// takes the address and stores it for the next connect
		/// </summary>
		/// <param name="sender">object sending an event</param>
		/// <param name="e">event arguments</param>
		private void Btn_Ok_Click(object sender, EventArgs e)
		{
			// Only surrounding spaces are removed; an empty box stores and returns an empty
			// string.
			m_IPAddress = txt_IPAddress.Text.Trim();
			new XMLDeviceConnection().StoreGARRALIA270IP(m_IPAddress);
			// Btn_Ok has no DialogResult of its own, so this line is what closes the modal dialog.
			DialogResult = DialogResult.OK;
		}

		#region properties and getters/setters
		/// <summary>
		/// IP address of the GARRALIA270, set by OK
		/// </summary>
		public string p_IPAddress
		{
			get {return m_IPAddress;}
		}
		#endregion properties and getters/setters

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.label_IPAddress = new System.Windows.Forms.Label();
			this.txt_IPAddress = new System.Windows.Forms.TextBox();
			this.Btn_Ok = new System.Windows.Forms.Button();
			this.Btn_Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label_IPAddress
			// 
			this.label_IPAddress.AutoSize = true;
			this.label_IPAddress.Location = new System.Drawing.Point(12, 15);
			this.label_IPAddress.Name = "label_IPAddress";
			this.label_IPAddress.Text = "Device IP address:";
			// 
			// txt_IPAddress
			// 
			this.txt_IPAddress.Location = new System.Drawing.Point(115, 12);
			this.txt_IPAddress.Name = "txt_IPAddress";
			this.txt_IPAddress.Size = new System.Drawing.Size(120, 20);
			this.txt_IPAddress.TabIndex = 0;
			// 
			// Btn_Ok
			// 
			this.Btn_Ok.Location = new System.Drawing.Point(79, 45);
			this.Btn_Ok.Name = "Btn_Ok";
			this.Btn_Ok.Size = new System.Drawing.Size(75, 23);
			this.Btn_Ok.TabIndex = 1;
			this.Btn_Ok.Text = "OK";
			this.Btn_Ok.Click += new System.EventHandler(this.Btn_Ok_Click);
			// 
			// Btn_Cancel
			// 
			this.Btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Btn_Cancel.Location = new System.Drawing.Point(160, 45);
			this.Btn_Cancel.Name = "Btn_Cancel";
			this.Btn_Cancel.Size = new System.Drawing.Size(75, 23);
			this.Btn_Cancel.TabIndex = 2;
			this.Btn_Cancel.Text = "Cancel";
			// 
			// ConnectionForm
			// 
			this.AcceptButton = this.Btn_Ok;
			this.CancelButton = this.Btn_Cancel;
			this.ClientSize = new System.Drawing.Size(250, 80);
			this.Controls.Add(this.label_IPAddress);
			this.Controls.Add(this.txt_IPAddress);
			this.Controls.Add(this.Btn_Ok);
			this.Controls.Add(this.Btn_Cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConnectionForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Connect to GARRALIA270";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion Windows Form Designer generated code
	}
}
