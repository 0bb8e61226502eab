/*
 * Pairs the charge item on the current row of the hospital grid with the current row of the centre
 * catalogue grid, or cancels that pairing. Each request sends a one-element params array and an
 * operation code to the insurance service through InvokeHelper, then writes the outcome into the
 * row's flag cell. Both operations read hidden fields from the table rows bound to the grids'
 * current rows, so a grid sorted by a column header still sends its own rows. Global.inf and
 * Global.user supply the hospital, interface and user IDs sent with every request. A separate
 * routine imports a catalogue text file while driving the form's progress bar.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;
using System;
using System.Windows.Forms;

namespace DordaVik.Forms
{
    public partial class BasicData : Form
    {
        /// <summary>
        /// 生成目录对照数据
        /// </summary>
        private void Mapping()
        {
            // A selected row in the hospital grid is a precondition here; the check below covers
            // only the catalogue grid.
            int currentRowIndex = dgvHISDirectory.CurrentRow.Index;
            if (dgvCenterDirectory.CurrentRow == null)
            {
                MessageBox.Show("请查询中心目录");
                return;
            }
            // Hidden fields such as MapID, ID and medInsuDirectoryID are read from the rows bound to
            // the current grid rows, which stay right when a grid is sorted.
            int selectedRowIndex = dgvCenterDirectory.CurrentRow.Index;
            var HisDirectoryRow = (System.Data.DataRowView)dgvHISDirectory.CurrentRow.DataBoundItem;
            var CenterDirectory = (System.Data.DataRowView)dgvCenterDirectory.CurrentRow.DataBoundItem;
            //界面赋值
            dgvHISDirectory.Rows[currentRowIndex].Cells["insuCode"].Value = dgvCenterDirectory.Rows[selectedRowIndex].Cells["Code"].Value.ToString();
            // The grid shows the new code and name before the service call, so a failed save
            // leaves them on screen with the flag set to 对照失败.
            dgvHISDirectory.Rows[currentRowIndex].Cells["insuName"].Value = dgvCenterDirectory.Rows[selectedRowIndex].Cells["Name"].Value.ToString();
            // The radio index is zero-based while HisType is one-based: SelectedIndex 0 gives
            // HisType 1 and its name from Items[0].
            int HisType = this.rbgDirecType_C.SelectedIndex + 1;
            string HisTypeName = this.rbgDirecType_C.Items[HisType - 1].ToString();
            var MappingInfo = new JArray();
            // The hospital row's MapID is sent as ID, and State is always sent as 1.
            var Params = new JObject
            {
                ["ID"] = new JValue(HisDirectoryRow["MapID"]),
                ["HospitalDr"] = (Global.inf.hospitalDr),
                ["updateUserID"] = (Global.user.ID),
                ["InterfaceDr"] = Global.inf.interfaceDr,
                ["HISCode"] = new JValue(dgvHISDirectory.Rows[currentRowIndex].Cells["itemCode"].Value),
                ["HISName"] = new JValue(dgvHISDirectory.Rows[currentRowIndex].Cells["itemDesc"].Value),
                ["ChargeItemDr"] = new JValue(HisDirectoryRow["ID"]),
                ["DiretoryDr"] = new JValue(CenterDirectory["medInsuDirectoryID"]),
                ["State"] = 1,
                ["HisType"] = HisType,
                ["HisTypeName"] = HisTypeName,
                ["InsuCode"] = new JValue(dgvCenterDirectory.Rows[dgvCenterDirectory.CurrentRow.Index].Cells["Code"].Value),
                ["InsuName"] = new JValue(dgvCenterDirectory.Rows[dgvCenterDirectory.CurrentRow.Index].Cells["Name"].Value),
                ["UpdateDate"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),

            };
            MappingInfo.Add(Params);
            var paramObject = new JObject
            {
                ["params"] = MappingInfo,
                ["code"] = "09010040"
            };
            InvokeHelper invokeHelper = new InvokeHelper();
            // An errorCode of 0 counts as success; any other value only changes the flag text.
            JObject invokeRes = invokeHelper.invokeInsuService(paramObject.ToString(), "插入对照信息");
            if ((int)invokeRes["errorCode"] == 0)
            {
                dgvHISDirectory.Rows[currentRowIndex].Cells["flag"].Value = "已对照";
            }
            else
            {
                dgvHISDirectory.Rows[currentRowIndex].Cells["flag"].Value = "对照失败";
            }
        }
        /// <summary>
        /// 取消对照
        /// </summary>
        private void CancleMapping()
        {
            // Uses the same row lookup as Mapping, but only the map ID and HIS code identify the
            // pairing to cancel.
            int currentRowIndex = dgvHISDirectory.CurrentRow.Index;
            var HisDirectoryRow = (System.Data.DataRowView)dgvHISDirectory.CurrentRow.DataBoundItem;
            var MappingInfo = new JArray();
            var Params = new JObject
            {
                ["ID"] = new JValue(HisDirectoryRow["MapID"]),
                ["HospitalDr"] = (Global.inf.hospitalDr),
                ["updateUserID"] = (Global.user.ID),
                ["InterfaceDr"] = Global.inf.interfaceDr,
                ["HISCode"] = new JValue(dgvHISDirectory.Rows[currentRowIndex].Cells["itemCode"].Value),
                ["UpdateDate"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),

            };
            MappingInfo.Add(Params);
            var paramObject = new JObject
            {
                ["params"] = MappingInfo,
                ["code"] = "09010041"
            };
            InvokeHelper invokeHelper = new InvokeHelper();
            JObject invokeRes = invokeHelper.invokeInsuService(paramObject.ToString(), "取消对照");
            // On success all three pairing cells are blanked; on failure the shown code and name
            // stay in place.
            if ((int)invokeRes["errorCode"] == 0)
            {
                dgvHISDirectory.Rows[currentRowIndex].Cells["insuCode"].Value = "";
                dgvHISDirectory.Rows[currentRowIndex].Cells["insuName"].Value = "";
                dgvHISDirectory.Rows[currentRowIndex].Cells["flag"].Value = "";
            }
            else
            {
                dgvHISDirectory.Rows[currentRowIndex].Cells["flag"].Value = "取消失败";
            }
        }
        public void loadTextDebug()
        {
            // Imports a fixed file path, passing 50, 2 and this form's progress bar so the import
            // can report its progress here.
            DataImoport importer = new DataImoport();
            string filePath = @"E:\insu\Demo\bin\Debug\20230101535395327567680436.txt";
            importer.importDataToIrisByTxt(filePath, 50, 2, this.uiProcessBar1);
        }
    }
}
