// Stand-in for PTControl.AfterSelectorEventArgs (PTControl is not served): carries the chosen grid row.
using System;

namespace PTControl
{
    public delegate void AfterSelectorEventHandler(object sender, AfterSelectorEventArgs e);

    public class AfterSelectorEventArgs : EventArgs
    {
        public AfterSelectorEventArgs(object value)
        {
            Value = value;
        }

        /// <summary>The DataGridViewRow chosen; its DataBoundItem is the DataRowView.</summary>
        public object Value { get; private set; }
    }
}
