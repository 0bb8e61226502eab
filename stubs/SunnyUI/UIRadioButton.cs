// Stand-in for Sunny.UI.UIRadioButton (SunnyUI library): a WinForms RadioButton whose ValueChanged
// follows a change made by the user; setting Checked in code raises only CheckedChanged.
using System;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIRadioButton : RadioButton
    {
        public delegate void OnValueChanged(object sender, bool value);

        public event OnValueChanged ValueChanged;

        private bool setting;

        public new bool Checked
        {
            get { return base.Checked; }
            set { setting = true; base.Checked = value; setting = false; }
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            if (!setting) ValueChanged?.Invoke(this, base.Checked);
        }
    }
}
