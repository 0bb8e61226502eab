// Stand-in for Sunny.UI.UIProcessBar (SunnyUI library): the WinForms ProgressBar.
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIProcessBar : ProgressBar
    {
    }
}
