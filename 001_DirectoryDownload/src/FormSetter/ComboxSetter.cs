/*
 * Fills a Sunny.UI combo box with the interface records returned by
 * IrisInterfaceService.getInterface, read from the response's result.data array. When rows come
 * back, the first row's ID is stored in GlobalVariables.interfaceDr_Download. The table is then
 * bound with InterfaceName shown and ID as the value.
 */
using DirectoryDownload.Business;
using DirectoryDownload.Helper;
using Newtonsoft.Json.Linq;
using Sunny.UI;
using System.Data;
using System.Windows.Forms;

namespace DirectoryDownload.FormSetter
{
    class ComboxSetter
    {
        /// <summary>
        /// 设置医院接口对应关系组件的数据源
        /// </summary>
        /// <param name="cbx">下拉框</param>
        public void setCbxInterfaceDataSource(UIComboBox cbx)
        {
            IrisInterfaceService interfaceService = new IrisInterfaceService();

            DataTable dtOfItem = new DataTable();
            JObject joReturnOfItem = interfaceService.getInterface();
            JArray jaDataOfItem = JArray.Parse(JsonHelper.getJsonValue(joReturnOfItem, "result.data"));
            // With no rows, an empty table with the interface column layout is built, but it is
            // not assigned to cbx, so the box keeps whatever it had.
            if (jaDataOfItem.Count == 0)
            {
                DataTableSetter datasetter = new DataTableSetter();
                dtOfItem = datasetter.setDgvInterfaceDataTable();
            }
            else
            {
                dtOfItem = (DataTable)jaDataOfItem.ToObject(typeof(DataTable));
                // The first row's ID becomes the default interface before any user choice.
                GlobalVariables.interfaceDr_Download = int.Parse(dtOfItem.Rows[0]["ID"].ToString());
                dtOfItem.AcceptChanges(); /*这句不能少 否则SelectedValue的值为空*/
                cbx.DataSource = dtOfItem;
                cbx.DisplayMember = "InterfaceName";
                cbx.ValueMember = "ID";

            }
        }
    }
}
