// Stand-in for Sunny.UI.UITextBox (SunnyUI library): the WinForms TextBox.
using System.Drawing;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UITextBox : TextBox
    {
        public bool ShowText { get; set; }
        public Rectangle ZoomScaleRect { get; set; }

        public ContentAlignment TextAlignment
        {
            get { return TextAlign == HorizontalAlignment.Center ? ContentAlignment.MiddleCenter : TextAlign == HorizontalAlignment.Right ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft; }
            set { TextAlign = value.ToString().EndsWith("Center") ? HorizontalAlignment.Center : value.ToString().EndsWith("Right") ? HorizontalAlignment.Right : HorizontalAlignment.Left; }
        }
    }
}
