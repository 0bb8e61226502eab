// Stand-in for Sunny.UI.UIDataGridView (SunnyUI library): the WinForms DataGridView.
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
    }
}
