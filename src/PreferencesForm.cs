using System;
using System.Windows.Forms;

namespace virtualsdt270
{
    /// <summary>
    /// Preferences window
    /// </summary>
    public partial class PreferencesForm : Form
    {
        public int bitmapselection;

        /// <summary>
        /// Constructor
        /// </summary>
        public PreferencesForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Method called when Ok button is clicked
        /// This will process the settings
        /// </summary>
        /// <param name="sender">Sender objecet</param>
        /// <param name="e">Event data</param>
        private void Btn_Ok_Click(object sender, EventArgs e)
        {
            // Maps the checked radio button to bitmapselection: Jpeg 0, Gif 1, Bmp 2. The value is
            // set only when Ok is clicked; until then it keeps the int default of 0, which matches
            // the Jpeg default.
            if (RBtn_Bmp.Checked == true)
            {
                bitmapselection = 2;
            }
            if (RBtn_Gif.Checked == true)
            {
                bitmapselection = 1;
            }
            if (RBtn_Jpeg.Checked == true)
            {
                bitmapselection = 0;
            }
        }
    }
}
