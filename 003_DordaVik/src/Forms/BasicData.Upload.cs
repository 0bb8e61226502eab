/*
 * Sends the HIS-to-insurance directory mappings shown in dgvHISDirectory to the insurance centre,
 * withdraws them, and exports the listing to an Excel file. Single actions work on the grid's
 * current row; batch actions work on every row of the bound DataTable. The same list-type code,
 * chosen from rbgDirecType_C, goes into every request. Each centre call first copies
 * Global.inf.areaCode onto the shared Global.pat object. Only after the centre reports success
 * does UpdateUploadStatus write the new state of the affected MapIDs to the local service.
 */
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using DordaVik.Common;
using DordaVik.Helper;
using DordaVik.Variables;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace DordaVik.Forms
{
    public partial class BasicData : Form
    {
        private void chek_UporCancel_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Closes the form without saving anything further.
        /// </summary>
        private void uiButton1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Sends every row in the grid as one batch, not just the selected row.
        /// </summary>
        private void btnUpShip_Click(object sender, EventArgs e)
        {
            AllUpLoad();
        }

        /// <summary>
        /// Withdraws every row, sending one request per row.
        /// </summary>
        private void btnCancelUpShip_Click(object sender, EventArgs e)
        {
            AllCancelUpload();
        }

        /// <summary>
        /// 医保目录对照上传
        /// </summary>
        private void SingleUpload()
        {
            if (dgvHISDirectory.CurrentRow == null)
            {
                MessageBox.Show("请查询HIS目录对照关系");
                return;
            }
            string errorMsg = "";
            string typeCode = "";
            // The table row bound to the grid's current row is read, so a sorted grid uploads the
            // row the user selected.
            DataTable dt = (DataTable)dgvHISDirectory.DataSource;
            int selectedChoice = dt.Rows.IndexOf(((DataRowView)dgvHISDirectory.CurrentRow.DataBoundItem).Row);
            // The radio index is shifted to a 1-based type, e.g. index 2 gives 3, which selects
            // "301". An index outside 0–2 leaves typeCode empty, and it is sent that way.
            int hisType = rbgDirecType_C.SelectedIndex + 1;
            if (hisType == 1)
            {
                typeCode = "101";
            }
            else if (hisType == 2)
            {
                typeCode = "201";
            }
            else if (hisType == 3)
            {
                typeCode = "301";
            }
            string med_list_codg = dt.Rows[selectedChoice]["InsuCode"].ToString();// 医保业务代码
            string med_list_name = dt.Rows[selectedChoice]["InsuName"].ToString();// 医保业务名称
            string hisCode = dt.Rows[selectedChoice]["itemCode"].ToString();// HIS维护代码
            string hisName = dt.Rows[selectedChoice]["itemDesc"].ToString();// HIS维护名称
            // The end date is today's date, formatted as year-month-day.
            string enddate = DateTime.Now.ToString("yyyy-MM-dd");
            string mapID= dt.Rows[selectedChoice]["MapID"].ToString();
            // The centre's upload trade takes a "data" array even for a single item. The fields
            // without a value are still sent, as empty strings.
            JArray jarr = new JArray();
            JObject jo = new JObject();//输入项数据添加
            jo.Add("fixmedins_hilist_id", hisCode);
            jo.Add("fixmedins_hilist_name", hisName);
            jo.Add("list_type", typeCode);
            jo.Add("med_list_codg", med_list_codg);
            jo.Add("begndate", "2023-10-01");
            jo.Add("enddate", enddate);
            jo.Add("aprvno", "");
            jo.Add("dosform", "");
            jo.Add("exct_cont", "");
            jo.Add("item_cont", "");
            jo.Add("prcunt", "");
            jo.Add("spec", "");
            jo.Add("pacspec", "");
            jo.Add("memo", "");
            jarr.Add(jo);//输入项数据
            JObject inputParam = new JObject();
            inputParam.Add("data", jarr);//输入项数据
            InvokeHelper invoker = new InvokeHelper();
            // The area code is put on the shared patient object before every centre call in this
            // form.
            Global.pat.insuplc_admdvs = Global.inf.areaCode;
            JObject returnJo = invoker.invokeCenterService(TradeEnum.DirectoryContrastUpload, inputParam);
            // A non-zero result means the centre rejected the request. In that case the local
            // state is left unchanged, so the row can be uploaded again.
            if (JsonHelper.parseCenterRtnValue(returnJo, out errorMsg) != 0)
            {
                MessageBox.Show("目录对照关系上传失败：" + errorMsg);
                return;
            }
            else
            {
                // State 3 records this single MapID as uploaded.
                UpdateUploadStatus(mapID, 3);
                MessageBox.Show("目录对照关系上传成功！");
            }
        }
        /// <summary>
        /// Withdraws the mapping of the current row. This is only allowed while the "mapped" filter
        /// is selected, so the grid holds rows that already have a mapping.
        /// </summary>
        private void SingleCancelUpload()
        {
            if (dgvHISDirectory.CurrentRow == null || !rbMaped.Checked)
            {
                MessageBox.Show("请查询HIS目录对照关系");
                return;
            }
            string errorMsg = "";
            string typeCode = "";
            DataTable dt = (DataTable)dgvHISDirectory.DataSource;
            int selectedChoice = dt.Rows.IndexOf(((DataRowView)dgvHISDirectory.CurrentRow.DataBoundItem).Row);
            string insuCode = dt.Rows[selectedChoice]["InsuCode"].ToString();
            // The HIS code is read from the "HisCode" column here, while the upload reads
            // "itemCode".
            string hisCode = dt.Rows[selectedChoice]["HisCode"].ToString();
            string mapID = dt.Rows[selectedChoice]["MapID"].ToString();
            int hisType = rbgDirecType_C.SelectedIndex + 1;
            if (hisType == 1)
            {
                typeCode = "101";
            }
            else if (hisType == 2)
            {
                typeCode = "201";
            }
            else if (hisType == 3)
            {
                typeCode = "301";
            }

            // Unlike the upload, the withdraw request carries the hospital number and sends "data"
            // as a single object rather than an array.
            JObject jo = new JObject();//输入项数据添加
            jo.Add("fixmedins_code", Global.inf.hospitalNO);
            jo.Add("fixmedins_hilist_id", hisCode);
            jo.Add("list_type", typeCode);
            jo.Add("med_list_codg", insuCode);
            JObject inputParam = new JObject();
            inputParam.Add("data", jo);//输入项数据
            InvokeHelper invoker = new InvokeHelper();
            //入参设置
            Global.pat.insuplc_admdvs = Global.inf.areaCode;
            JObject returnJo = invoker.invokeCenterService(TradeEnum.DirectoryContrastCancel, inputParam);
            if (JsonHelper.parseCenterRtnValue(returnJo, out errorMsg) != 0)
            {
                MessageBox.Show("目录对照撤销失败：" + errorMsg);
                return;
            }
            else
            {
                UpdateUploadStatus(mapID, 2);
                MessageBox.Show("目录对照撤销成功！");
            }
        }
        /// <summary>
        /// Builds one array from all rows of the bound table, whatever the grid selection is. The
        /// centre receives it in a single request, so the batch succeeds or fails as a whole.
        /// </summary>
        private void AllUpLoad()
        {
            // The current-row check only serves to confirm that the grid has been loaded.
            if (dgvHISDirectory.CurrentRow == null)
            {
                MessageBox.Show("请查询HIS目录对照关系");
                return;
            }
            string errorMsg = "";
            string typeCode = "";
            string returnMsg = "";
            bool isSuccess = true;
            JObject jo = new JObject();//输入项数据添加
            string enddate = DateTime.Now.ToString("yyyy-MM-dd");
            int hisType = rbgDirecType_C.SelectedIndex + 1;
            if (hisType == 1)
            {
                typeCode = "101";
            }
            else if (hisType == 2)
            {
                typeCode = "201";
            }
            else if (hisType == 3)
            {
                typeCode = "301";
            }
            // MapIDs are collected alongside the items so that, on success, they can all be marked
            // in one status update.
            var mapIDList=new List<string>();
            DataTable dt = (DataTable)dgvHISDirectory.DataSource;
            JArray jarr = new JArray();//输入项数据
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string med_list_codg = dt.Rows[i]["InsuCode"].ToString();// 医保业务代码
                string med_list_name = dt.Rows[i]["InsuName"].ToString();// 医保业务名称
                string hisCode = dt.Rows[i]["itemCode"].ToString();// HIS维护代码
                string hisName = dt.Rows[i]["itemDesc"].ToString();// HIS维护名称
                mapIDList.Add(dt.Rows[i]["MapID"].ToString());
                JObject inJo = new JObject();
                inJo.Add("fixmedins_hilist_id", hisCode);
                inJo.Add("fixmedins_hilist_name", hisName);
                inJo.Add("list_type", typeCode);
                inJo.Add("med_list_codg", med_list_codg);
                inJo.Add("begndate", "2023-10-01");
                inJo.Add("enddate", enddate);
                inJo.Add("aprvno", "");
                inJo.Add("dosform", "");
                inJo.Add("exct_cont", "");
                inJo.Add("item_cont", "");
                inJo.Add("prcunt", "");
                inJo.Add("spec", "");
                inJo.Add("pacspec", "");
                inJo.Add("memo", "");
                jarr.Add(inJo);
            }
            JObject inputParam = new JObject();
            inputParam.Add("data", jarr);//输入项数据
            Global.pat.insuplc_admdvs = Global.inf.areaCode;
            InvokeHelper invoker = new InvokeHelper();
            JObject returnJo = invoker.invokeCenterService(TradeEnum.DirectoryContrastUpload, inputParam);
            // When the batch fails, errorMsg holds the whole request JSON next to the centre's
            // message, and no MapID gets a local update.
            if (JsonHelper.parseCenterRtnValue(returnJo, out returnMsg) != 0)
            {
                isSuccess = false;
                errorMsg += "<" + inputParam.ToString() + "：" + returnMsg + ">";
            }
            if (!isSuccess)
            {
                MessageBox.Show("全部目录对照关系上传成功，部分上传异常：" + errorMsg);
            }
            else
            {
                // The IDs are joined with commas, e.g. "5,8,13", and sent as one ID value with
                // state 3.
                UpdateUploadStatus(String.Join(",", mapIDList.ToArray()), 3);
                MessageBox.Show("全部目录对照关系上传成功！");
            }

        }
        /// <summary>
        /// 更新本地目录上传状态
        /// </summary>
        /// <param name="ids"></param>
        /// <param name="state">2-撤销，3-上传</param>
        private void UpdateUploadStatus(string ids,int state )
        {
            if (string.IsNullOrEmpty(ids)) return;
            dynamic stateInstance=new JObject();
            stateInstance.HospitalDr = Global.inf.hospitalDr;
            stateInstance.InterfaceDr = Global.inf.interfaceDr;
            stateInstance.ID = ids;
            stateInstance.state = state;
            JObject res = invoker.invokeInsuService(JsonHelper.setIrisInpar("09010103", stateInstance).ToString(), "更新上传状态");
            if (res["errorCode"].Text() != "0")
            {
                Global.writeLog("更新状态失败!" + res["errorMessage"].ToString());
            }
        }
        /// <summary>
        /// Same precondition as the single withdraw: the grid must be loaded with the "mapped"
        /// filter on.
        /// </summary>
        private void AllCancelUpload()
        {
            if(dgvHISDirectory.CurrentRow == null || !rbMaped.Checked)
            {
                MessageBox.Show("请查询HIS目录对照关系");
                return;
            }
            string errorMsg = "";
            string typeCode = "";
            string returnMsg = "";
            bool isSuccess = true;
            string enddate = DateTime.Now.ToString("yyyy-MM-dd");
            int hisType = rbgDirecType_C.SelectedIndex + 1;
            if (hisType == 1)
            {
                typeCode = "101";
            }
            else if (hisType == 2)
            {
                typeCode = "201";
            }
            else if (hisType == 3)
            {
                typeCode = "301";
            }
            DataTable dt = (DataTable)dgvHISDirectory.DataSource;
            var mapIDList = new List<string>();
            // Only the MapIDs of rows the centre withdrew are collected and written back, also when
            // other rows fail.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                
                string insuCode = dt.Rows[i]["InsuCode"].ToString();
                string hisCode = dt.Rows[i]["HisCode"].ToString();
                JObject inJo = new JObject();//输入项数据添加
                inJo.Add("fixmedins_code", Global.inf.hospitalNO);
                inJo.Add("fixmedins_hilist_id", hisCode);
                inJo.Add("list_type", typeCode);
                inJo.Add("med_list_codg", insuCode);
                JObject inputParam = new JObject();
                inputParam.Add("data", inJo);//输入项数据
                // A new InvokeHelper and the area code are set up for every row, as in the
                // single-row path.
                InvokeHelper invoker = new InvokeHelper();
                Global.pat.insuplc_admdvs = Global.inf.areaCode;
                JObject returnJo = invoker.invokeCenterService(TradeEnum.DirectoryContrastCancel, inputParam);
                if (JsonHelper.parseCenterRtnValue(returnJo, out returnMsg) != 0)
                {
                    isSuccess = false;
                    // Each failure appends "<request JSON：message>", so the final dialog lists
                    // every failed item in order.
                    errorMsg += "<" + inputParam.ToString() + "：" + returnMsg + ">";
                }
                else
                {
                    mapIDList.Add(dt.Rows[i]["MapID"].ToString());
                }
            }
            // State 2 marks the withdrawn rows locally.
            UpdateUploadStatus(String.Join(",", mapIDList.ToArray()), 2);
            if (!isSuccess)
            {
                MessageBox.Show("全部撤销目录对照关系上传成功，部分撤销异常：" + errorMsg);
            }
            else
            {
                MessageBox.Show("全部撤销目录对照关系上传成功！");
            }
        }

        private void ToolStripMenuItem_Upload_Click(object sender, EventArgs e)
        {
            SingleUpload();
        }

        private void ToolStripMenuItem_CancelUpload_Click(object sender, EventArgs e)
        {
            SingleCancelUpload();
        }

        /// <summary>
        /// When the directory type changes, all filters are reset and the centre grid is cleared.
        /// The HIS query is then rerun by calling its click handler directly, so the grid always
        /// matches the new type.
        /// </summary>
        private void rbgDirecType_C_ValueChanged(object sender, int index, string text)
        {
            tbHISDirectoryFilter.Text = "";
            uiTextBox1.Text = "";
            rbAll.Checked = true;
            rbMaped.Checked = false;
            rbNoMaped.Checked = false;
            tbCenterDirectoryFilter.Text = "";
            tbInsuCode.Text = "";
            tbApprovalNO.Text = "";
            dgvCenterDirectory.DataSource = null;
            btnQueryHISDirectory_Click(null, new EventArgs());
        }

        private void rbNoMaped_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Writes a 1-based row number into the header cell, e.g. row index 0 shows "1".
        /// </summary>
        private void dgvHISDirectory_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            e.Row.HeaderCell.Value = string.Format("{0}", e.Row.Index + 1);
        }

        private void dgvCenterDirectory_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            e.Row.HeaderCell.Value = string.Format("{0}", e.Row.Index + 1);
        }

        /// <summary>
        /// Queries page 1 with size 1000 and then exports dtExport. If the query returns non-zero,
        /// its message is shown and nothing is written. An empty result exits silently.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            string errorMsg;
            if (queryHISDirectory(1, 1000, out errorMsg) != 0)
            {
                MessageBox.Show(errorMsg);
                return;
            }
            if (dtExport.Rows.Count <= 0)
            {
                return;
            }
            string fileNamePart = string.Empty;
            string viewTypeTxt = "";
            // The index-to-label mapping matches the one used for typeCode. Any other index leaves
            // the label empty, which gives "()" in the file name.
            switch (rbgDirecType_C.SelectedIndex)
            {
                case 0:
                    fileNamePart = "药品";
                    break;
                case 1:
                    fileNamePart = "诊疗";
                    break;
                case 2:
                    fileNamePart = "材料";
                    break;
                default:
                    break;
            }
            if (rbAll.Checked) viewTypeTxt = "全部";
            else if (rbMaped.Checked) viewTypeTxt = "已对照";
            else if (rbNoMaped.Checked) viewTypeTxt = "未对照";
            var date = DateTime.Now.ToString("yyyy-MM-dd");
            // The file name is built from the date, list type and filter, e.g.
            // "2024-05-20(药品)医保目录已对照信息.xls" in the user's documents folder.
            var fileName = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), date + "("+fileNamePart+")医保目录"+viewTypeTxt+"信息.xls");
            // An empty path from the exporter signals failure.
            var pathName = ExportToExcel.DataTabletoExcel(dtExport, fileName);
            if (pathName != "")
            {
                MessageBox.Show($"导出成功,文件保存路径：【" + pathName + "】");
                // On Unix the file is handed to xdg-open, quoted so that paths with spaces stay
                // one argument. On other systems the path itself is started.
                if (Environment.OSVersion.Platform == PlatformID.Unix) System.Diagnostics.Process.Start("xdg-open", "\"" + pathName + "\"");
                else System.Diagnostics.Process.Start(pathName);
            }
            else
            {
                MessageBox.Show($"导出失败!");
            }
        }

        /// <summary>
        /// Opens the self-pay percentage dialog for the centre code in the "Code" cell of the
        /// selected dgvDirectoy row. A null cell value becomes an empty string.
        /// </summary>
        private void limitPriceUpdate_Click(object sender, EventArgs e)
        {
            SelfpayPercentForm form = new SelfpayPercentForm();
            form.CenterCode = dgvDirectoy.Rows[dgvDirectoy.SelectedIndex].Cells["Code"].Value?.ToString() ?? "";
            form.ShowDialog();
        }
    }
}
