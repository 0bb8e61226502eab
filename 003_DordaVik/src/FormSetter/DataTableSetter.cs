using System.Data;


namespace DordaVik.FormSetter
{
    class DataTableSetter
    {
        /// <summary>
        /// Returns a new, empty table on every call, so each caller owns its copy. Column names
        /// must match the grid's bound property names, and every column is string-typed, so numeric
        /// values arrive as text.
        /// </summary>
        public DataTable setDgvInterfaceDataTable()
        {
            DataTable dt = new DataTable();

            dt.Columns.Add(new DataColumn("HospitalDr", typeof(string)));
            dt.Columns.Add(new DataColumn("InterfaceID", typeof(string)));
            dt.Columns.Add(new DataColumn("InterfaceName", typeof(string)));
            dt.Columns.Add(new DataColumn("HospitalNO", typeof(string)));
            dt.Columns.Add(new DataColumn("HospitalLevel", typeof(string)));
            dt.Columns.Add(new DataColumn("CenterURL", typeof(string)));
            dt.Columns.Add(new DataColumn("CenterURL2", typeof(string)));
            dt.Columns.Add(new DataColumn("DLLName", typeof(string)));
            dt.Columns.Add(new DataColumn("AreaCode", typeof(string)));
            dt.Columns.Add(new DataColumn("UseFlag", typeof(string)));

            return dt;
        }
    }
}
