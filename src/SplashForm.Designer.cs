namespace virtualsdt270 {
    partial class SplashForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.lbl_SplashText = new Infragistics.Win.Misc.UltraLabel();
            this.lbl_SplashLicence = new Infragistics.Win.Misc.UltraLabel();
            this.lbl_SplashVersion = new Infragistics.Win.Misc.UltraLabel();
            this.SuspendLayout();
            // 
            // lbl_SplashText
            // 
            appearance1.ForeColor = System.Drawing.Color.White;
            appearance1.ImageBackground = global::virtualsdt270.Properties.Resources.VirtualGARRALIA270Splash;
            appearance1.ImageBackgroundOrigin = Infragistics.Win.ImageBackgroundOrigin.ControlBoundsBestFit;
            this.lbl_SplashText.Appearance = appearance1;
            this.lbl_SplashText.Location = new System.Drawing.Point(27, 430);
            this.lbl_SplashText.Name = "lbl_SplashText";
            this.lbl_SplashText.Size = new System.Drawing.Size(200, 15);
            this.lbl_SplashText.TabIndex = 0;
            this.lbl_SplashText.Text = "SplashText";
            // 
            // lbl_SplashLicence
            // 
            appearance2.ForeColor = System.Drawing.Color.White;
            appearance2.ImageBackground = global::virtualsdt270.Properties.Resources.VirtualGARRALIA270Splash;
            appearance2.ImageBackgroundOrigin = Infragistics.Win.ImageBackgroundOrigin.ControlBoundsBestFit;
            this.lbl_SplashLicence.Appearance = appearance2;
            this.lbl_SplashLicence.Location = new System.Drawing.Point(27, 409);
            this.lbl_SplashLicence.Name = "lbl_SplashLicence";
            this.lbl_SplashLicence.Size = new System.Drawing.Size(315, 15);
            this.lbl_SplashLicence.TabIndex = 1;
            // 
            // lbl_SplashVersion
            // 
            appearance3.ForeColor = System.Drawing.Color.White;
            appearance3.ImageBackground = global::virtualsdt270.Properties.Resources.VirtualGARRALIA270Splash;
            appearance3.ImageBackgroundOrigin = Infragistics.Win.ImageBackgroundOrigin.ControlBoundsBestFit;
            appearance3.TextHAlignAsString = "Right";
            this.lbl_SplashVersion.Appearance = appearance3;
            this.lbl_SplashVersion.Location = new System.Drawing.Point(466, 430);
            this.lbl_SplashVersion.Name = "lbl_SplashVersion";
            this.lbl_SplashVersion.Size = new System.Drawing.Size(150, 15);
            this.lbl_SplashVersion.TabIndex = 2;
            // 
            // SplashForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::virtualsdt270.Properties.Resources.VirtualGARRALIA270Splash;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(640, 451);
            this.Controls.Add(this.lbl_SplashVersion);
            this.Controls.Add(this.lbl_SplashLicence);
            this.Controls.Add(this.lbl_SplashText);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SplashForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SplashForm";
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.Misc.UltraLabel lbl_SplashText;
        private Infragistics.Win.Misc.UltraLabel lbl_SplashLicence;
        private Infragistics.Win.Misc.UltraLabel lbl_SplashVersion;

    }
}
