// Stand-in for Sunny.UI.UIButton (SunnyUI library): the WinForms Button.
using System.Drawing;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIButton : Button
    {
        public Font TipsFont { get; set; }
        public Rectangle ZoomScaleRect { get; set; }
    }
}
