// Stand-in for Sunny.UI.UIGroupBox (SunnyUI library): the WinForms GroupBox.
using System.Drawing;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIGroupBox : GroupBox
    {
        public ContentAlignment TextAlignment { get; set; }
        public Rectangle ZoomScaleRect { get; set; }
    }
}
