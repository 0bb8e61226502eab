// Stand-in for Sunny.UI.UIGroupBox (SunnyUI library): the WinForms GroupBox.
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIGroupBox : GroupBox
    {
    }
}
