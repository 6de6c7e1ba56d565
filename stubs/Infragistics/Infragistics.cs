// Stand-in for the Infragistics Windows Forms labels that SplashForm's designer uses. That
// commercial library is not served by any registry, so this holds only the members the designer
// calls, built on WinForms' own Label.
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public enum ImageBackgroundOrigin
    {
        ControlBoundsBestFit
    }

    /// <summary>
    /// Look of a label: text colour, background image and horizontal text alignment.
    /// </summary>
    public class Appearance
    {
        public Color ForeColor { get; set; }
        public Image ImageBackground { get; set; }
        public ImageBackgroundOrigin ImageBackgroundOrigin { get; set; }
        public string TextHAlignAsString { get; set; }
    }
}

namespace Infragistics.Win.Misc
{
    public class UltraLabel : Label
    {
        private Infragistics.Win.Appearance m_appearance;

        public Infragistics.Win.Appearance Appearance
        {
            get { return m_appearance; }
            set
            {
                m_appearance = value;
                ForeColor = value.ForeColor;
                // The image is fitted into the label's own bounds.
                BackgroundImage = value.ImageBackground;
                BackgroundImageLayout = ImageLayout.Stretch;
                TextAlign = value.TextHAlignAsString == "Right" ? ContentAlignment.TopRight : ContentAlignment.TopLeft;
            }
        }
    }
}
