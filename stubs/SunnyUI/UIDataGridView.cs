// Stand-in for Sunny.UI.UIDataGridView (SunnyUI library): the WinForms DataGridView.
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIDataGridView : DataGridView
    {
    }
}
