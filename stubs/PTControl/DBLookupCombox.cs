// Stand-in for PTControl.DBLookupCombox (PTControl is not served): a ComboBox over the rows of a DataTable.
// The grid holds the sDisplayField columns; typing filters the rows on the sKeyWords columns (RowFilterVisible);
// choosing an item sets Value (the sValueMember column) and raises AfterSelector with the grid row.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace PTControl
{
    public class DBLookupCombox : ComboBox
    {
        private DataView view;

        public DBLookupCombox()
        {
            TextBox = new TextBox();
            DataGridView = new DataGridView { AutoGenerateColumns = false, AllowUserToAddRows = false, ReadOnly = true, BindingContext = new BindingContext() };
        }

        public event AfterSelectorEventHandler AfterSelector;

        public string sDisplayField { get; set; }
        public string sDisplayMember { get; set; }
        public string sKeyWords { get; set; }
        public string sValueMember { get; set; }
        public string NullValue { get; set; }
        public string SeparatorChar { get; set; }
        public bool RowFilterVisible { get; set; }
        public bool PopupGridAutoSize { get; set; }
        public object Value { get; set; }
        public TextBox TextBox { get; private set; }
        public DataGridView DataGridView { get; private set; }

        /// <summary>The DataTable the rows come from.</summary>
        public new object DataSource
        {
            get { return view?.Table; }
            set
            {
                DataTable table = value as DataTable;
                view = table == null ? null : new DataView(table);
                DataGridView.Columns.Clear();
                if (table != null)
                {
                    string[] fields = string.IsNullOrEmpty(sDisplayField) ? table.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray() : sDisplayField.Split(',');
                    foreach (string name in fields)
                        DataGridView.Columns.Add(new DataGridViewTextBoxColumn { Name = name, HeaderText = name, DataPropertyName = name });
                }
                DataGridView.DataSource = view;
                FillItems();
            }
        }

        protected override void OnDropDown(EventArgs e)
        {
            FillItems();
            base.OnDropDown(e);
        }

        protected override void OnTextUpdate(EventArgs e)
        {
            base.OnTextUpdate(e);
            if (!RowFilterVisible || view == null) return;
            string text = Text.Replace("'", "''").Replace("[", "[[]").Replace("%", "[%]").Replace("*", "[*]");
            string[] keys = (sKeyWords ?? "").Split(',').Where(k => view.Table.Columns.Contains(k)).ToArray();
            view.RowFilter = text.Length == 0 || keys.Length == 0 ? "" : string.Join(" OR ", keys.Select(k => "Convert([" + k + "], 'System.String') LIKE '%" + text + "%'"));
            string typed = Text;
            FillItems();
            Text = typed;
            SelectionStart = typed.Length;
        }

        protected override void OnSelectionChangeCommitted(EventArgs e)
        {
            base.OnSelectionChangeCommitted(e);
            int index = SelectedIndex;
            if (view == null || index < 0 || index >= DataGridView.Rows.Count) return;
            DataRowView row = view[index];
            Value = !string.IsNullOrEmpty(sValueMember) && view.Table.Columns.Contains(sValueMember) ? row[sValueMember] : (object)Items[index].ToString();
            AfterSelector?.Invoke(this, new AfterSelectorEventArgs(DataGridView.Rows[index]));
        }

        /// <summary>One item per row: the grid column named sDisplayMember, else the field values joined by SeparatorChar.</summary>
        private void FillItems()
        {
            Items.Clear();
            if (view == null) return;
            DataGridViewColumn shown = DataGridView.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Name == sDisplayMember && view.Table.Columns.Contains(c.DataPropertyName));
            foreach (DataRowView row in view)
            {
                Items.Add(shown != null ? row[shown.DataPropertyName].ToString()
                    : string.Join(SeparatorChar ?? "|", DataGridView.Columns.Cast<DataGridViewColumn>().Where(c => view.Table.Columns.Contains(c.DataPropertyName)).Select(c => row[c.DataPropertyName].ToString())));
            }
        }
    }
}
