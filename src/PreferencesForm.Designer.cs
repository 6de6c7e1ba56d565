namespace virtualsdt270
{
    partial class PreferencesForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreferencesForm));
            this.Btn_Ok = new System.Windows.Forms.Button();
            this.RBtn_Jpeg = new System.Windows.Forms.RadioButton();
            this.RBtn_Gif = new System.Windows.Forms.RadioButton();
            this.RBtn_Bmp = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Btn_Ok
            // 
            this.Btn_Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Btn_Ok.Location = new System.Drawing.Point(324, 12);
            this.Btn_Ok.Name = "Btn_Ok";
            this.Btn_Ok.Size = new System.Drawing.Size(75, 23);
            this.Btn_Ok.TabIndex = 0;
            this.Btn_Ok.Text = "Ok";
            this.Btn_Ok.UseVisualStyleBackColor = true;
            this.Btn_Ok.Click += new System.EventHandler(this.Btn_Ok_Click);
            // 
            // RBtn_Jpeg
            // 
            this.RBtn_Jpeg.AutoSize = true;
            this.RBtn_Jpeg.Checked = true;
            this.RBtn_Jpeg.Location = new System.Drawing.Point(15, 21);
            this.RBtn_Jpeg.Name = "RBtn_Jpeg";
            this.RBtn_Jpeg.Size = new System.Drawing.Size(48, 17);
            this.RBtn_Jpeg.TabIndex = 1;
            this.RBtn_Jpeg.TabStop = true;
            this.RBtn_Jpeg.Text = "Jpeg";
            this.RBtn_Jpeg.UseVisualStyleBackColor = true;
            // 
            // RBtn_Gif
            // 
            this.RBtn_Gif.AutoSize = true;
            this.RBtn_Gif.Location = new System.Drawing.Point(15, 44);
            this.RBtn_Gif.Name = "RBtn_Gif";
            this.RBtn_Gif.Size = new System.Drawing.Size(38, 17);
            this.RBtn_Gif.TabIndex = 2;
            this.RBtn_Gif.Text = "Gif";
            this.RBtn_Gif.UseVisualStyleBackColor = true;
            // 
            // RBtn_Bmp
            // 
            this.RBtn_Bmp.AutoSize = true;
            this.RBtn_Bmp.Location = new System.Drawing.Point(15, 67);
            this.RBtn_Bmp.Name = "RBtn_Bmp";
            this.RBtn_Bmp.Size = new System.Drawing.Size(46, 17);
            this.RBtn_Bmp.TabIndex = 3;
            this.RBtn_Bmp.Text = "Bmp";
            this.RBtn_Bmp.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.RBtn_Jpeg);
            this.groupBox1.Controls.Add(this.RBtn_Bmp);
            this.groupBox1.Controls.Add(this.RBtn_Gif);
            this.groupBox1.Location = new System.Drawing.Point(21, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(114, 95);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Screenshot Format";
            // 
            // PreferencesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(411, 217);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.Btn_Ok);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PreferencesForm";
            this.Text = "Preferences";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button Btn_Ok;
        private System.Windows.Forms.RadioButton RBtn_Jpeg;
        private System.Windows.Forms.RadioButton RBtn_Gif;
        private System.Windows.Forms.RadioButton RBtn_Bmp;
        private System.Windows.Forms.GroupBox groupBox1;
    }
}
