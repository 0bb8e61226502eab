// Stand-in for Sunny.UI.UILabel (SunnyUI library): the WinForms Label.
using System.Drawing;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UILabel : Label
    {
        public Rectangle ZoomScaleRect { get; set; }
    }
}
