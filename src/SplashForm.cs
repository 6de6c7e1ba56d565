using System;
using System.Windows.Forms;
using System.Reflection;

namespace virtualsdt270 {
    /// <summary>
    /// Summary description for SplashForm.
    /// </summary>
    public partial class SplashForm : System.Windows.Forms.Form {
        #region Constructor
        /// <summary>
        /// Initializer
        /// </summary>
        public SplashForm() {
            InitializeComponent();
            this.lbl_SplashVersion.Text = String.Format ("Version {0}", AssemblyVersion);
        }
        #endregion

        #region Displaying Text
        /// <summary>
        /// Display some text on the splash screen.
        /// </summary>
        /// <param name="txt">Text to display</param>

        public void DisplayText (string txt) {
            // Update paints the label at once, so the text shows even while the UI thread is busy
            // and not pumping messages.
            this.lbl_SplashText.Text = txt;
            this.Update ();
        }

        public void DisplayLicence (string txt) {
            this.lbl_SplashLicence.Text = txt;
            this.Update ();
        }

        public string AssemblyVersion {
            get {
                // Version of the assembly containing this form, in four-part form such as 1.0.0.0.
                return Assembly.GetExecutingAssembly ().GetName ().Version.ToString ();
            }
        }
        #endregion
    }
}
