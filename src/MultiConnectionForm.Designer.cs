namespace virtualsdt270
{
    partial class MultiConnectionForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultiConnectionForm));
            this.txt_Name = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_IPAddress = new System.Windows.Forms.TextBox();
            this.btn_Add = new System.Windows.Forms.Button();
            this.listView_Targets = new System.Windows.Forms.ListView();
            this.columnGuid = new System.Windows.Forms.ColumnHeader();
            this.columnName = new System.Windows.Forms.ColumnHeader();
            this.columnDeviceAddress = new System.Windows.Forms.ColumnHeader();
            this.columnPCAddress = new System.Windows.Forms.ColumnHeader();
            this.columnStatus = new System.Windows.Forms.ColumnHeader();
            this.btn_Connect = new System.Windows.Forms.Button();
            this.btn_Disconnect = new System.Windows.Forms.Button();
            this.btn_Remove = new System.Windows.Forms.Button();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveTargetsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label3 = new System.Windows.Forms.Label();
            this.txt_PCAddress = new System.Windows.Forms.TextBox();
            this.btn_ConnectPC = new System.Windows.Forms.Button();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txt_Name
            // 
            this.txt_Name.Location = new System.Drawing.Point(78, 38);
            this.txt_Name.Name = "txt_Name";
            this.txt_Name.Size = new System.Drawing.Size(120, 20);
            this.txt_Name.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(34, 45);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Name:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 67);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Device IP:";
            // 
            // txt_IPAddress
            // 
            this.txt_IPAddress.Location = new System.Drawing.Point(78, 64);
            this.txt_IPAddress.Name = "txt_IPAddress";
            this.txt_IPAddress.Size = new System.Drawing.Size(120, 20);
            this.txt_IPAddress.TabIndex = 2;
            // 
            // btn_Add
            // 
            this.btn_Add.Location = new System.Drawing.Point(204, 87);
            this.btn_Add.Name = "btn_Add";
            this.btn_Add.Size = new System.Drawing.Size(75, 23);
            this.btn_Add.TabIndex = 4;
            this.btn_Add.Text = "Add";
            this.btn_Add.UseVisualStyleBackColor = true;
            this.btn_Add.Click += new System.EventHandler(this.btn_Add_Click);
            // 
            // listView_Targets
            // 
            this.listView_Targets.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnGuid,
            this.columnName,
            this.columnDeviceAddress,
            this.columnPCAddress,
            this.columnStatus});
            this.listView_Targets.FullRowSelect = true;
            this.listView_Targets.HideSelection = false;
            this.listView_Targets.Location = new System.Drawing.Point(37, 131);
            this.listView_Targets.Name = "listView_Targets";
            this.listView_Targets.Size = new System.Drawing.Size(361, 262);
            this.listView_Targets.TabIndex = 5;
            this.listView_Targets.UseCompatibleStateImageBehavior = false;
            this.listView_Targets.View = System.Windows.Forms.View.Details;
            this.listView_Targets.DoubleClick += new System.EventHandler(this.listView_Targets_DoubleClick);
            // 
            // columnGuid
            // 
            this.columnGuid.Text = "GUID";
            // 
            // columnName
            // 
            this.columnName.Text = "Name";
            // 
            // columnDeviceAddress
            // 
            this.columnDeviceAddress.Text = "Device";
            // 
            // columnPCAddress
            // 
            this.columnPCAddress.Text = "PC";
            // 
            // columnStatus
            // 
            this.columnStatus.Text = "Status";
            // 
            // btn_Connect
            // 
            this.btn_Connect.Location = new System.Drawing.Point(133, 411);
            this.btn_Connect.Name = "btn_Connect";
            this.btn_Connect.Size = new System.Drawing.Size(75, 23);
            this.btn_Connect.TabIndex = 6;
            this.btn_Connect.Text = "Connect";
            this.btn_Connect.UseVisualStyleBackColor = true;
            this.btn_Connect.Click += new System.EventHandler(this.btn_Connect_Click);
            // 
            // btn_Disconnect
            // 
            this.btn_Disconnect.Location = new System.Drawing.Point(228, 411);
            this.btn_Disconnect.Name = "btn_Disconnect";
            this.btn_Disconnect.Size = new System.Drawing.Size(75, 23);
            this.btn_Disconnect.TabIndex = 7;
            this.btn_Disconnect.Text = "Disconnect";
            this.btn_Disconnect.UseVisualStyleBackColor = true;
            this.btn_Disconnect.Click += new System.EventHandler(this.btn_Disconnect_Click);
            // 
            // btn_Remove
            // 
            this.btn_Remove.Location = new System.Drawing.Point(38, 411);
            this.btn_Remove.Name = "btn_Remove";
            this.btn_Remove.Size = new System.Drawing.Size(75, 23);
            this.btn_Remove.TabIndex = 8;
            this.btn_Remove.Text = "Remove";
            this.btn_Remove.UseVisualStyleBackColor = true;
            this.btn_Remove.Click += new System.EventHandler(this.btn_Remove_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(429, 24);
            this.menuStrip1.TabIndex = 9;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveTargetsToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // saveTargetsToolStripMenuItem
            // 
            this.saveTargetsToolStripMenuItem.Name = "saveTargetsToolStripMenuItem";
            this.saveTargetsToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
            this.saveTargetsToolStripMenuItem.Text = "Save targets";
            this.saveTargetsToolStripMenuItem.Click += new System.EventHandler(this.saveTargetsToolStripMenuItem_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(35, 92);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(37, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "PC IP:";
            // 
            // txt_PCAddress
            // 
            this.txt_PCAddress.Location = new System.Drawing.Point(78, 90);
            this.txt_PCAddress.Name = "txt_PCAddress";
            this.txt_PCAddress.Size = new System.Drawing.Size(120, 20);
            this.txt_PCAddress.TabIndex = 10;
            // 
            // btn_ConnectPC
            // 
            this.btn_ConnectPC.Location = new System.Drawing.Point(323, 411);
            this.btn_ConnectPC.Name = "btn_ConnectPC";
            this.btn_ConnectPC.Size = new System.Drawing.Size(75, 23);
            this.btn_ConnectPC.TabIndex = 12;
            this.btn_ConnectPC.Text = "PC";
            this.btn_ConnectPC.UseVisualStyleBackColor = true;
            this.btn_ConnectPC.Click += new System.EventHandler(this.btn_ConnectPC_Click);
            // 
            // MultiConnectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(429, 458);
            this.Controls.Add(this.btn_ConnectPC);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txt_PCAddress);
            this.Controls.Add(this.btn_Remove);
            this.Controls.Add(this.btn_Disconnect);
            this.Controls.Add(this.btn_Connect);
            this.Controls.Add(this.listView_Targets);
            this.Controls.Add(this.btn_Add);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txt_IPAddress);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txt_Name);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MultiConnectionForm";
            this.Text = "VirtualGARRALIA270 MultiConnect";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txt_Name;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txt_IPAddress;
        private System.Windows.Forms.Button btn_Add;
        private System.Windows.Forms.ListView listView_Targets;
        private System.Windows.Forms.ColumnHeader columnName;
        private System.Windows.Forms.ColumnHeader columnDeviceAddress;
        private System.Windows.Forms.ColumnHeader columnStatus;
        private System.Windows.Forms.Button btn_Connect;
        private System.Windows.Forms.ColumnHeader columnGuid;
        private System.Windows.Forms.Button btn_Disconnect;
        private System.Windows.Forms.Button btn_Remove;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveTargetsToolStripMenuItem;
        private System.Windows.Forms.ColumnHeader columnPCAddress;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txt_PCAddress;
        private System.Windows.Forms.Button btn_ConnectPC;
    }
}
