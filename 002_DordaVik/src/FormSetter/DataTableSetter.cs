/*
 * Builds the empty layout of the interface table: ten string columns, in the order they are added,
 * and no rows.
 */
using System.Data;
using System.Security.Cryptography;

namespace DordaVik.FormSetter
{
    internal class DataTableSetter
    {
        #region 生成中心接口Datatable
        /// <summary>
        /// 生成中心接口Datatable
        /// </summary>
        /// <returns></returns>
        public DataTable setDgvInterfaceDataTable()
        {
            // Every column is typed string, so rows added later must supply text or DBNull for
            // each field, including the level and the flag.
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
        #endregion
    }
}
