/*
 * Builds an empty DataTable with the ten string fields of a hospital interface record.
 * ComboxSetter uses it as the table to fall back on when the interface query returns no rows.
 */
using System.Data;

namespace DirectoryDownload.FormSetter
{
    class DataTableSetter
    {
        /// <summary>
        /// 设置医院接口对照配置管理 DataGridView数据格式
        /// </summary>
        public DataTable setDgvInterfaceDataTable()
        {
            DataTable dt = new DataTable();
            // These column names match the DataPropertyName values used by
            // GridViewSetter.SetHeaderTextOfInterfaceMaintain and the InterfaceName field that
            // ComboxSetter displays, so renaming one means renaming the others.
            dt.Columns.Add(new DataColumn("HospitalDr", typeof(string)));
            dt.Columns.Add(new DataColumn("InterfaceNO", typeof(string)));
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
