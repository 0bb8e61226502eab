// Stand-in for Sunny.UI.UISplitContainer (SunnyUI library): the WinForms SplitContainer.
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UISplitContainer : SplitContainer
    {
    }
}
