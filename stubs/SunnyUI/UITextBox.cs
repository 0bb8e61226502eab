// Stand-in for Sunny.UI.UITextBox (SunnyUI library): the WinForms TextBox.
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UITextBox : TextBox
    {
    }
}
