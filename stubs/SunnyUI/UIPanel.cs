// Stand-in for Sunny.UI.UIPanel (SunnyUI library): the WinForms Panel.
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIPanel : Panel
    {
    }
}
