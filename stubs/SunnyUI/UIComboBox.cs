// Stand-in for Sunny.UI.UIComboBox (SunnyUI library): the WinForms ComboBox.
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIComboBox : ComboBox
    {
        public UIComboBox() { DropDownStyle = ComboBoxStyle.DropDownList; }
    }
}
