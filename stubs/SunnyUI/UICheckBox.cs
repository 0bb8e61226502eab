// Stand-in for Sunny.UI.UICheckBox (SunnyUI library): a WinForms CheckBox raising ValueChanged(sender, checked)
// whenever Checked changes.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UICheckBox : CheckBox
    {
        public delegate void OnValueChanged(object sender, bool value);

        public event OnValueChanged ValueChanged;

        public Rectangle ZoomScaleRect { get; set; }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            ValueChanged?.Invoke(this, Checked);
        }
    }
}
