// Stand-in for Sunny.UI.UIButton (SunnyUI library): the WinForms Button.
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIButton : Button
    {
    }
}
