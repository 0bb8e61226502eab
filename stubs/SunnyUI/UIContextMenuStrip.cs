// Stand-in for Sunny.UI.UIContextMenuStrip (SunnyUI library): the WinForms ContextMenuStrip.
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIContextMenuStrip : ContextMenuStrip
    {
    }
}
