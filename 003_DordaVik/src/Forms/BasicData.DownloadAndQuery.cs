/*
 * Downloads medical-insurance catalogues and dictionaries from the centre, imports them through
 * DataImoport, and lists HIS, insurance and regional catalogues in three grids. The selected index
 * of rbgDirecType drives most paths: it picks the download route, which query fields are required,
 * the panel layout and the column headers. Dictionary and directory downloads here count a reply
 * as a success when JsonHelper's centre or Iris parser returns 0. The query buttons and pager
 * events all pass into queryHISInsuDirectory or queryHISDirectory, with page 1 on a button click
 * and the pager's page afterwards. Mapping changes go through Mapping and CancleMapping.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Sunny.UI;
using DordaVik.Business;
using DordaVik.Variables;
using DordaVik.Helper;
using System.Data;
using System.Drawing;

namespace DordaVik.Forms
{
    public partial class BasicData : Form
    {

        /// <summary>
        /// Downloads one dictionary and imports it, and returns 0 only when both the centre reply
        /// and the import report success. A centre failure returns -1 with the centre's message. An
        /// import failure returns -1, with a hint to check the log placed before the import
        /// message. Any exception returns -1, with the method name as prefix. The rows imported are
        /// the array found at output.list in the centre reply, tagged with dictCode.
        /// </summary>
        public int downloadDicionary(JObject joData, UIProcessBar uiProcessBar, string dictCode, out string errorMessage)
        {
            errorMessage = "";
            int ret = -1;
            try
            {
                JObject joRet = cBus.DownDictionay(joData);
                if (JsonHelper.parseCenterRtnValue(joRet, out errorMessage) == 0)
                {
                    DataImoport importer = new DataImoport();
                    JArray ja = JArray.Parse(JsonHelper.getDestValue(joRet, "output.list"));
                    JObject joImportRet = importer.importDictionary(uiProcessBar, ja, dictCode);

                    if (JsonHelper.parseIrisRtnValue(joImportRet, out errorMessage) == 0)
                    {

                        ret = 0;
                    }
                    else
                    {
                        errorMessage = "导入数据出现错误，请查看日志！"+errorMessage;
                    }
                }
                return ret;
            }
            catch(Exception e)
            {
                errorMessage = "downloadDicionary提示:" + e.Message;
                return -1;
            }
        }

        /// <summary>
        /// Opens maximised and keeps the regional-catalogue note hidden until a centre directory
        /// query fills it in.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Maximized;
            LabExplain.Visible = false;
        }
        

       
        /// <summary>
        /// Runs the download chosen by rbgDirecType, then reloads the directory grid through
        /// btnQuery_Click. Index 15 downloads nothing, index 8 downloads dictionaries and every
        /// other index downloads the medical directory. Only a missing dictionary date or a failed
        /// single download returns before the reload.
        /// </summary>
        private void btnDownload_Click(object sender, EventArgs e)
        {

            string errorMessage = string.Empty;

            string version = this.tbVer.Text;

            JObject joParam = new JObject();
            joParam["ver"] = version;
            switch (rbgDirecType.SelectedIndex)
            {
                case 15:
                    break;
                case 8:  //医保下载收费字典
                    
                    // The date is required because downloadDict sends it with every dictionary
                    // request.
                    if (tbDicDate.Text == "")
                    {
                        MessageBox.Show("请输入查询日期！");
                        return;
                    }

                    // Codes are comma separated, so "a,b" downloads a and then b. Only the whole
                    // text is trimmed, so a space after a comma stays in the next code. Each
                    // failing code shows its own message without stopping the rest.
                    string[] dictArr = tbDicType.Text.Trim().Split(",".ToCharArray());
                    dictArr.ToList().ForEach(dict => {
                        downloadDict(dict);
                    });

                    break;

                default:
                    MedDirDownloadProcess md = new MedDirDownloadProcess();
                    // Single and automatic download are checked separately. Single download uses
                    // the version typed in tbVer, and if it fails the method returns before the
                    // reload.
                    if (rbSingleDown.Checked)
                    {
                        int ret = md.SingleDownload(version,rbgDirecType.SelectedIndex, uiProcessBar1,out errorMessage);
                        if (ret != 0)
                        {
                            MessageBox.Show("医保目录下载失败：" + errorMessage);
                            return;
                        }
                    }
                    if (rbAutoDown.Checked)
                    {
                        // Automatic download takes no version from tbVer and reports each version
                        // it reaches through VerChangeEvent. Its failure shows a message but still
                        // falls through to the reload.
                        md.VerChangeEvent += Mp_VerChangeEvent;
                        int ret = md.AutoDownload(rbgDirecType.SelectedIndex, uiProcessBar1,out errorMessage);
                        if (ret != 0)
                        {
                            MessageBox.Show("医保目录下载失败：" + errorMessage);
                        }

                    }

                    break;
            }

            // This runs after a successful or skipped download, and after an automatic download,
            // which ends where the centre has no newer version. It reloads page 1 of the selected type.
            btnQuery_Click(sender, e);
        }

        /// <summary>
        /// Keeps tbVer in step with the version reported by the automatic download.
        /// </summary>
        private void Mp_VerChangeEvent(object sender, string ver)
        {
            tbVer.Text = ver;
        }
        
        /// <summary>
        /// Builds the request for one dictionary code from the area code in Global.inf, the date in
        /// tbDicDate, an empty parent value and vali_flag 1, then shows any failure from
        /// downloadDicionary. Exceptions are caught here so the ForEach over the other codes keeps
        /// going.
        /// </summary>
        private void downloadDict(string dictCode)
        {
            try
            {
                string errorMessage = "";
                dynamic joData = new JObject();
                joData.type = dictCode;
                joData.parentValue = "";
                joData.admdvs = Global.inf.areaCode;
                joData.date = tbDicDate.Text;
                joData.vali_flag = "1";
                if (downloadDicionary(joData, this.uiProcessBar1, dictCode, out errorMessage) != 0)
                {
                    MessageBox.Show("医保字典下载失败：" + errorMessage);
                }
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Downloads one directory batch for trade and imports it. In automatic mode each call
        /// first replaces version with the highest one stored for the selected type. After a
        /// successful import it calls itself again, so batches go on while both the centre and the
        /// import succeed, and the inner call's result is not used. Returns 0 whenever the centre
        /// reply is a success, whatever the import result. Otherwise it shows the message and
        /// returns -1.
        /// </summary>
        private int downloadMedData(TradeEnum trade,string version, UIProcessBar uiProcessBar)
        {
            string errorMessage = "";
            if (rbAutoDown.Checked)
            {
                JObject joMaxVersion = mIS.getDirectoryMaxVersionNO(this.rbgDirecType.SelectedIndex);
                string maxVersionNO = joMaxVersion["result"]["MaxVersionNO"].ToString();
                // An empty maximum keeps the version that was passed in.
                if (!string.IsNullOrEmpty(maxVersionNO))
                {
                    version = maxVersionNO;//查询当前目录最大版本号
                    tbVer.Text = maxVersionNO;
                }
            }

            JObject joDataRet = cBus.DownDirecotry(trade, version);

            if (JsonHelper.parseCenterRtnValue(joDataRet, out errorMessage) == 0)
            {
                DataImoport importer = new DataImoport();
                JObject joImportRet = importer.importMedDataToIris(trade, joDataRet, uiProcessBar);

                if (JsonHelper.parseIrisRtnValue(joImportRet, out errorMessage) == 0)
                {
                    if (rbAutoDown.Checked)
                    {
                        //递归调用
                        downloadMedData(trade, version, uiProcessBar);
                    }
                }


                return 0;
            }
            else
            {
                MessageBox.Show(errorMessage);
                return -1;
            }

        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            // Valid types are indexes 0 to 20, and -1 means nothing is selected.
            if (rbgDirecType.SelectedIndex < 0 || rbgDirecType.SelectedIndex > 20)
            {
                MessageBox.Show("请先选择查询类型！");
                return;
            }

            // Types above 13 query by condition. Index 20 needs a hospital name, and the others
            // need a date, a page number and a page size. A box that still shows its hint text
            // counts as empty.
            if (rbgDirecType.SelectedIndex > 13)
            {
                if (!(rbgDirecType.SelectedIndex == 20))
                {
                    if (TexDate.Text == "" || TexDate.Text== "输入日期 2021-01-01")
                    {
                        MessageBox.Show("查询条件-请输入查询日期！");
                        return;
                    }
                    if (TexDQYS.Text == "" || TexDQYS.Text == "当前页数")
                    {
                        MessageBox.Show("查询条件-请输入当前页数！");
                        return;
                    }
                    if (TexBYSJL.Text == "" || TexBYSJL.Text == "本页数据量")
                    {
                        MessageBox.Show("查询条件-请输入本页数据量！");
                        return;
                    }

                }
                else
                {
                    if (TexYYMC.Text == "" || TexYYMC.Text== "输入医院名称模糊查找")
                    {
                        MessageBox.Show("查询条件-请输入医院名称模糊查找！");
                        return;
                    }
                }
            }

                // A button click always asks for page 1 with 20 rows, against this hospital's own
                // interface.
                queryHISInsuDirectory(rbgDirecType.SelectedIndex, 1, 20, this.dgvDirectoy, Global.inf.interfaceDr);
        }

        private void btnQueryHISDirectory_Click(object sender, EventArgs e)
        {
            // Unmapped items are listed 300 to a page and other views 50. The HIS pager handler
            // repeats this choice.
            int size = 50;
            if (this.rbNoMaped.Checked)
            {
                size = 300;
            }

            string errorMessage;
            if (queryHISDirectory(1, size,  out errorMessage) != 0)
            {
                MessageBox.Show(errorMessage);
            }
        }

        private void btnQueryCenterDirectory_Click(object sender, EventArgs e)
        {
            //医保目录查询与维护
            if(tbCenterDirectoryFilter.Text=="" && tbInsuCode.Text == ""  && tbApprovalNO.Text == ""  && tbManufacturer.Text == ""  && tbSpecifications.Text == ""  && tbDosageForm.Text == "")
            {
                // No query runs when all six filters are empty.
                return;
            }
            // The regional catalogue settings for this interface decide the data source. A
            // non-empty InsuCurrencyCataLogue is parsed as the interface to query in place of this
            // hospital's own. The note names the source hospital in both cases.
            JObject joCatalog= mIS.getInterface_TY(Global.inf.interfaceDr.ToString(), "");
            string interfaceDr_TY = JsonHelper.getDestValue(joCatalog, "InsuCurrencyCataLogue");
            string interfaceName_TY = JsonHelper.getDestValue(joCatalog, "InterfaceName_TY");
            string hospitalName = JsonHelper.getDestValue(joCatalog, "HospitalName");
            string hospitalDr_TY = JsonHelper.getDestValue(joCatalog, "HospitalDr_TY");
            if (interfaceDr_TY != "")
            {
                queryHISInsuDirectory(rbgDirecType_C.SelectedIndex, 1, 50, this.dgvCenterDirectory, int.Parse(interfaceDr_TY));
                LabExplain.Visible = true; LabExplain.Text = "当前接口已设置区域通用目录,数据源：" + hospitalName+ " ,如果确认没有所查目录请联系数据源医院新增维护！";

            }
            else {
                queryHISInsuDirectory(rbgDirecType_C.SelectedIndex, 1, 50, this.dgvCenterDirectory, Global.inf.interfaceDr);
                LabExplain.Visible = true; LabExplain.Text = "当前接口未设置区域通用目录,数据源：" + hospitalName;
            }
        }

        private void pgDownload_PageChanged(object sender, object pagingSource, int pageIndex, int count)
        {
            // For condition types the page field follows the pager, so it matches the page shown.
            if (rbgDirecType.SelectedIndex > 13) TexDQYS.Text = pageIndex.ToString();
            queryHISInsuDirectory(this.rbgDirecType.SelectedIndex, pageIndex, count, this.dgvDirectoy, Global.inf.interfaceDr);
        }

        private void pgHISDirect_PageChanged(object sender, object pagingSource, int pageIndex, int count)
        {
            string errorMessage;
            // The pager's count is ignored, and the size follows the same 50 or 300 rule as the
            // query button.
            int size = 50;
            if (this.rbNoMaped.Checked)
                size = 300;

            if (queryHISDirectory(pageIndex, size, out errorMessage) != 0)
            {
                MessageBox.Show(errorMessage);
            }
        }

        /// <summary>
        /// Paging uses the same interface as btnQueryCenterDirectory_Click: the regional one when set.
        /// </summary>
        private void pgCenterDirect_PageChanged(object sender, object pagingSource, int pageIndex, int count)
        {
            // The setting is read again on every page change, so paging follows the current
            // regional setting. When it is empty, the hospital's own interface is used.
            string interfaceDr_TY = JsonHelper.getDestValue(mIS.getInterface_TY(Global.inf.interfaceDr.ToString(), ""), "InsuCurrencyCataLogue");
            queryHISInsuDirectory(this.rbgDirecType_C.SelectedIndex, pageIndex, count, this.dgvCenterDirectory, interfaceDr_TY != "" ? int.Parse(interfaceDr_TY) : Global.inf.interfaceDr);
        }

        

        /// <summary>
        /// Lays out the panels for the chosen type and resets the grid headers. Types above 13 hide
        /// the download panels and the progress bar and clear the grid. Otherwise the panels sit
        /// left to right after the type group with 5-pixel gaps. For example, with the group at
        /// Left 10 and Width 200 and uiGroupBox1 300 wide, uiGroupBox1 starts at 215 and
        /// uiGroupBox5 at 520. The progress bar spans the first three panels and the two gaps
        /// between them.
        /// </summary>
        private void rbgDirecType_ValueChanged(object sender, int index, string text)
        {
            if (rbgDirecType.SelectedIndex > 13)
            {
                uiGroupBox1.Visible = false;
                uiGroupBox5.Visible = false;
                uiGroupBox2.Visible = true;
                uiProcessBar1.Visible = false;
                uiGroupBox2.Left = rbgDirecType.Width + rbgDirecType.Left + 5;
                uiGroupBox3.Left = uiGroupBox2.Width + rbgDirecType.Width + rbgDirecType.Left + 10;
                dgvDirectoy.DataSource = null;
            }
            else
            {
                uiGroupBox1.Visible = true;
                uiGroupBox5.Visible = true;
                uiGroupBox2.Visible = true;
                uiProcessBar1.Visible = true;
                uiGroupBox1.Left = rbgDirecType.Width + rbgDirecType.Left + 5;
                uiGroupBox5.Left = uiGroupBox1.Width + rbgDirecType.Width + rbgDirecType.Left + 10;
                uiGroupBox2.Left = uiGroupBox5.Width + uiGroupBox1.Width + rbgDirecType.Width + rbgDirecType.Left + 15;
                uiGroupBox3.Left = uiGroupBox2.Width + uiGroupBox5.Width + uiGroupBox1.Width + rbgDirecType.Width + rbgDirecType.Left + 20;
                uiProcessBar1.Left = rbgDirecType.Width + rbgDirecType.Left + 5;
                uiProcessBar1.Width = uiGroupBox1.Width + uiGroupBox5.Width + uiGroupBox2.Width + 10;
            }
            setHeaderTxt(rbgDirecType.SelectedIndex, dgvDirectoy);
        }
        
        /// <summary>
        /// The context-menu entries call the same unmapping and mapping routines as a double-click.
        /// </summary>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            CancleMapping();
        }

        private void tsmiMapping_Click(object sender, EventArgs e)
        {
            Mapping();
        }

        /// <summary>
        /// A double-click toggles the mapping based on the row's flag text. Other flag values do
        /// nothing. Only the "all" view is reloaded afterwards, on the page it showed, with 50
        /// rows.
        /// </summary>
        private void dgvHISDirectory_DoubleClick(object sender, EventArgs e)
        {
            // The page is read before the mapping change so that the reload returns to it.
            int currentPage = this.pgHISDirect.ActivePage;
            if (this.dgvHISDirectory.CurrentRow == null) return;
            var flag = this.dgvHISDirectory.Rows[this.dgvHISDirectory.CurrentRow.Index].Cells["flag"].Value.ToString();
            if (flag == "未对照")
            {
                Mapping();
            }
            else if (flag == "已对照")
            {
                CancleMapping();
            }
            if (rbAll.Checked)
            {
                string errorMessage;
                if (queryHISDirectory(currentPage, 50, out errorMessage) != 0)
                {
                    MessageBox.Show(errorMessage);
                }
                else
                {

                }
            }
        }

        private void dgvDirectoy_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void dgvDirectoy_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void uiRadioButton1_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void dgvDirectoy_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            // The number is drawn inside the row-header width less 4 pixels, right-aligned, so it
            // keeps a small margin from the grid body.
            Rectangle rectangle = new Rectangle(e.RowBounds.Location.X,
              e.RowBounds.Location.Y,
              dgvDirectoy.RowHeadersWidth - 4,
              e.RowBounds.Height);

            // Rows are numbered from 1, so RowIndex 0 shows 1.
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(),
                dgvDirectoy.RowHeadersDefaultCellStyle.Font,
                rectangle,
                dgvDirectoy.RowHeadersDefaultCellStyle.ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }


        private void rbAll_ValueChanged(object sender, bool value)
        {

        }

        private void rbMaped_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void btAddDir_Click(object sender, EventArgs e)
        {
            // The dialog gets only the type, so it starts with no entry. On OK its joPamam is sent
            // through UpdateDirectoryBySelf, the same call used for editing. The grid is not
            // reloaded afterwards.
            AddSingleDirectory add = new AddSingleDirectory(this.rbgDirecType.SelectedIndex);
            if (add.ShowDialog() == DialogResult.OK) {
                JObject joData = mIS.UpdateDirectoryBySelf(add.joPamam);
                string errMessage = "";
                int ret = JsonHelper.parseIrisRtnValue(joData, out errMessage);
                if (ret != 0)
                {
                    MessageBox.Show("新增失败：" + errMessage);
                    return;
                }
                else
                {
                    MessageBox.Show("新增成功");
                    return;
                }
            }
        }

        private void btEditDir_Click(object sender, EventArgs e)
        {

            // Editing needs the grid bound to a DataTable with at least one row.
            DataTable dt = (DataTable)this.dgvDirectoy.DataSource;
            if (dt == null || dt.Rows.Count < 1)
            {
                MessageBox.Show("表中无数据，请检查！");
                return;
            }

            // The row bound to the grid's current row is edited, also when the grid is sorted.
            DataRow dr = ((DataRowView)this.dgvDirectoy.CurrentRow.DataBoundItem).Row;
            // The row is passed with the type, so the dialog works on that entry. Only the text of
            // the result message differs from adding.
            AddSingleDirectory add = new AddSingleDirectory(this.rbgDirecType.SelectedIndex, dr);
            if (add.ShowDialog() == DialogResult.OK)
            {
                JObject joData = mIS.UpdateDirectoryBySelf(add.joPamam);
                string errMessage = "";
                int ret = JsonHelper.parseIrisRtnValue(joData, out errMessage);
                if (ret != 0)
                {
                    MessageBox.Show("修改失败：" + errMessage);
                    return;
                }
                else
                {
                    MessageBox.Show("修改成功");
                    return;
                }
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
