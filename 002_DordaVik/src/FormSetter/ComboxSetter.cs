/*
 * Fills a Sunny.UI combo box with the interface list that mIS.getInterface returns as JSON. The
 * list is converted through Newtonsoft.Json into a DataTable before binding.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Business;
using DordaVik.Helper;
using Sunny.UI;
using System.Data;
using System.Security.Cryptography;

namespace DordaVik.FormSetter
{
    /// <summary>
    /// Combox设置类
    /// </summary>
    class ComboxSetter
    {
        DordaVik.Helper.InvokeHelper invoker = new DordaVik.Helper.InvokeHelper();
        HisIrisServices hIS = new HisIrisServices();
        MIIrisServices mIS = new MIIrisServices();
        #region 中心接口选择Combox控件
        /// <summary>
        /// 中心接口选择Combox控件
        /// </summary>
        /// <param name="cbx">Combox控件名</param>
        public void setCbxInterfaceDataSource(UIComboBox cbx)
        {
            DataTable dt = new DataTable();
            JObject jobj = mIS.getInterface();
            // The "result.data" value is taken as text and parsed as a JSON array.
            JArray jArray = JArray.Parse(JsonHelper.getDestValue(jobj, "result.data"));
            // Only a non-empty array is bound. For an empty one a column-only table is built from
            // DataTableSetter, and the control's existing data source is left as it was.
            if (jArray.Count == 0)
            {
                DataTableSetter dataTableSetter = new DataTableSetter();
                dt = dataTableSetter.setDgvInterfaceDataTable();
            }
            else
            {
                // The conversion takes its columns from the property names of the array's objects.
                // InterfaceName and ID must therefore be present for the display and value members
                // set below. AcceptChanges marks the converted rows as unchanged.
                dt = (DataTable)jArray.ToObject(typeof(DataTable));
                dt.AcceptChanges();
                cbx.DataSource = dt;
                cbx.DisplayMember = "InterfaceName";
                cbx.ValueMember = "ID";
            }
        }
        #endregion
    }
}
