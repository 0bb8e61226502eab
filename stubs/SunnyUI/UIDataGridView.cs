// Stand-in for Sunny.UI.UIDataGridView (SunnyUI library): the WinForms DataGridView.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIDataGridView : DataGridView
    {
        /// <summary>Index of the first selected row, or of the current row; -1 when there is none.</summary>
        public int SelectedIndex
        {
            get { return SelectedRows.Count > 0 ? SelectedRows[0].Index : CurrentRow?.Index ?? -1; }
        }

        /// <summary>Mono's grid, clearing its columns, leaves a cell whose row or column it has already dropped.</summary>
        protected override void OnCellLeave(DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < Rows.Count && e.ColumnIndex < Columns.Count) base.OnCellLeave(e);
        }

        /// <summary>Mono's grid, once an open editor has lost focus to another control, is no longer focused by a click
        /// on a cell, and the keys typed next reach no control: the click focuses it, as on Windows.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!ContainsFocus) Focus();
            base.OnMouseDown(e);
        }

        /// <summary>Mono's grid keeps its horizontal scroll when its columns are cleared, and the columns added next are
        /// bound and drawn from a first column they don't have: the clear scrolls back to the first column.</summary>
        protected override DataGridViewColumnCollection CreateColumnsInstance()
        {
            return new ColumnCollection(this);
        }

        private class ColumnCollection : DataGridViewColumnCollection
        {
            public ColumnCollection(DataGridView grid) : base(grid) { }

            public override void Clear()
            {
                DataGridView grid = DataGridView;
                if (grid.CurrentCell != null && grid.HorizontalScrollingOffset > 0) grid.CurrentCell = grid[0, grid.CurrentCell.RowIndex];
                base.Clear();
            }
        }

        /// <summary>Mono's combo cells over a DataSource neither show the DisplayMember nor store the ValueMember of
        /// the item picked: such columns get a cell that does both.</summary>
        protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
        {
            var column = e.Column as DataGridViewComboBoxColumn;
            if (column != null && column.DataSource != null)
                column.CellTemplate = new LookupCell { DataSource = column.DataSource, DisplayMember = column.DisplayMember, ValueMember = column.ValueMember };
            base.OnColumnAdded(e);
        }

        private class LookupCell : DataGridViewComboBoxCell
        {
            // the `to` member of the item whose `from` member equals value, or null
            private object Lookup(string from, object value, string to)
            {
                foreach (object item in Items)
                {
                    PropertyDescriptorCollection members = TypeDescriptor.GetProperties(item);
                    if (Equals(members[from]?.GetValue(item)?.ToString(), value?.ToString())) return members[to]?.GetValue(item);
                }
                return null;
            }

            public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
            {
                base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
                var combo = (ComboBox)DataGridView.EditingControl;
                combo.SelectedIndex = combo.FindStringExact(initialFormattedValue?.ToString());
            }

            public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
            {
                return Lookup(DisplayMember, formattedValue, ValueMember) ?? DBNull.Value;
            }

            protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
            {
                return Lookup(ValueMember, value, DisplayMember) ?? "";
            }
        }
    }
}
