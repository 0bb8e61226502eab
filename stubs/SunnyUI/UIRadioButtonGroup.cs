// Stand-in for Sunny.UI.UIRadioButtonGroup (SunnyUI library): a group box showing one radio button
// per item. ValueChanged follows the user's choice; setting SelectedIndex in code raises nothing.
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIRadioButtonGroup : UIGroupBox
    {
        public delegate void OnValueChanged(object sender, int index, string text);

        public event OnValueChanged ValueChanged;

        public ItemCollection Items { get; }

        private readonly FlowLayoutPanel flow = new FlowLayoutPanel { Dock = DockStyle.Fill };
        private int selectedIndex = -1;
        private bool setting;

        public UIRadioButtonGroup()
        {
            Items = new ItemCollection(this);
            Controls.Add(flow);
        }

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                selectedIndex = value;
                setting = true;
                for (int i = 0; i < flow.Controls.Count; i++) ((RadioButton)flow.Controls[i]).Checked = i == value;
                setting = false;
            }
        }

        private void Rebuild()
        {
            flow.Controls.Clear();
            for (int i = 0; i < Items.Count; i++)
            {
                var rb = new RadioButton { Text = Items[i].ToString(), AutoSize = true, Checked = i == selectedIndex };
                int index = i;
                rb.CheckedChanged += (s, e) =>
                {
                    if (!rb.Checked || setting) return;
                    selectedIndex = index;
                    ValueChanged?.Invoke(this, index, rb.Text);
                };
                flow.Controls.Add(rb);
            }
        }

        public class ItemCollection : Collection<object>
        {
            private readonly UIRadioButtonGroup owner;

            internal ItemCollection(UIRadioButtonGroup owner) { this.owner = owner; }

            public void AddRange(object[] items)
            {
                foreach (var item in items) Items.Add(item);
                owner.Rebuild();
            }

            protected override void InsertItem(int index, object item) { base.InsertItem(index, item); owner.Rebuild(); }
            protected override void RemoveItem(int index) { base.RemoveItem(index); owner.Rebuild(); }
            protected override void SetItem(int index, object item) { base.SetItem(index, item); owner.Rebuild(); }
            protected override void ClearItems() { base.ClearItems(); owner.Rebuild(); }
        }
    }
}
