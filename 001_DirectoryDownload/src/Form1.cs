/*
 * Reads hospital and interface settings and paged catalogue lists from the central service, and
 * binds them to the form's grids. The selected tab decides three things for a catalogue query:
 * which filter boxes it reads, which grid and pagination control get the rows, and which service
 * code is sent. The flow is queryHISInsuDirectory choosing the code, queryInsuDirectory fetching
 * and binding the page, and setHeaderTxt relabelling the columns afterwards. Each query creates
 * its own service object and keeps no state outside the controls. Service errors or empty results
 * are shown in a message box, and that query stops.
 */
using Newtonsoft.Json.Linq;
using DirectoryDownload.Business;
using DirectoryDownload.Helper;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DirectoryDownload.FormSetter;
using System.Drawing.Drawing2D;
using Sunny.UI;
namespace DirectoryDownload
{
    public partial class Form1 : Form
    {
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private Panel panel2;
        private Panel panel1;
        /// <summary>
        /// Pagination for the catalogue grid on tab index 1. queryInsuDirectory sets its total
        /// count.
        /// </summary>
        private UIPagination pgDownload;
        private UIProcessBar uiProcessBar1;
        /// <summary>
        /// Catalogue type selector on tab index 1. Index 8 switches the service code in
        /// queryHISInsuDirectory.
        /// </summary>
        private UIRadioButtonGroup rbgDirecType;
        private UIButton btnQuery;
        private UIButton btnDownload;
        private UIGroupBox uiGroupBox1;
        private UITextBox tbVer;
        private UIDataGridView dgvDirectoy;
        private Panel panel7;
        private UIContextMenuStrip cmsMapping;
        private ToolStripMenuItem tsmiMapping;
        private ToolStripMenuItem tsmiCancleMapping;
        private ToolStripSeparator toolStripSeparator1;
        private UISplitContainer uiSplitContainer1;
        private Panel panel3;
        private Panel panel5;
        private UIButton btnQueryHISDirectory;
        private UITextBox tbHISDirectoryFilter;
        private UIPagination pgHISDirect;
        private Panel panel4;
        private Panel panel6;
        private UIButton btnQueryCenterDirectory;
        private UITextBox tbCenterDirectoryFilter;
        /// <summary>
        /// Pagination for the central catalogue grid, used by every tab except index 1.
        /// </summary>
        private UIPagination pgCenterDirect;
        private UIGroupBox uiGroupBox2;
        private UITextBox tbDircetoryName;
        private UITextBox tbDirectoryCode;
        private UIRadioButton rbAutoDown;
        private UIRadioButton rbSingleDown;
        private TabPage tabPage3;
        private UIPanel uiPanel1;
        private UIDataGridView dgvInterface;
        private UIPanel uiPanel2;
        private UIButton btnInterfceSave;
        private UIButton btnInterfaceDelete;
        private UIButton btnIntefaceQuery;
        private UIButton btnInterfaceAdd;
        private UIRadioButtonGroup rbgInterface;
        private UIButton uiButton1;
        private UIPanel uiPanel3;
        private UIRadioButtonGroup rbgDirecType_C;
        private UIGroupBox uiGroupBox3;
        private UIComboBox cbxInterface;
        private UIRadioButton rbAll;
        private UIRadioButton rbNoMaped;
        private UIRadioButton rbMaped;
        private UIDataGridView dgvCenterDirectory;
        private UIDataGridView dgvHISDirectory;
        private UIGroupBox uiGroupBox4;
        private UIComboBox cbxInterface_down;
        private ToolStripMenuItem 测试ToolStripMenuItem;
        /// <summary>
        /// Code filter sent to the service when the query runs outside tab index 1.
        /// </summary>
        private UITextBox tbInsuCode;
        private UIGroupBox uiGroupBox5;
        private UITextBox tbDicType;
        private UITextBox tbDicDate;
        private UIButton uiButton2;
        private UIContextMenuStrip cmsUpdateAuxInfo;
        private ToolStripMenuItem tsmiSingleUpdateAuxInfo;
        private ToolStripMenuItem tsmiUpdateAllAuxInfo;
        private UIButton uiButton3;
        /// <summary>
        /// Only index 0 does anything; any other index returns without touching the grid. For index
        /// 0 it checks the hospital response, passes its rows to the header setter for
        /// dgvInterface, then loads the interface rows into that grid.
        /// </summary>
        private void queryInterfaceBasicInfo(int index)
        {
            string msg = "";
            switch (index)
            {
                case 0:
                    IrisInterfaceService interfaceService = new IrisInterfaceService();
                    JObject jHospital = interfaceService.getHospital();
                    // A nonzero result means a business error, and msg holds the text to show.
                    if (JsonHelper.parseBusinessJson(jHospital, out msg) != 0)
                    {
                        MessageBox.Show(msg);
                        return;
                    }

                    JArray jarray = JArray.Parse(JsonHelper.getJsonValue(jHospital, "result.data"));
                    if (jarray.Count == 0)
                    {
                        MessageBox.Show("未查询到数据");
                        return;
                    }
                    // The hospital rows are used only to set up dgvInterface headers; the grid is
                    // bound later to the interface rows.
                    DataTable dt = (DataTable)jHospital["result"]["data"].ToObject(typeof(DataTable));
                    GridViewSetter gdsetter = new GridViewSetter();
                    gdsetter.SetHeaderTextOfInterfaceMaintain(dt, dgvInterface);
                    // This second response is not run through parseBusinessJson, so only an empty
                    // data array is handled here.
                    jHospital = interfaceService.getInterface();
                    jarray = JArray.FromObject(jHospital["result"]["data"]);
                    if (jarray.Count == 0)
                    {
                        DataTableSetter datasetter = new DataTableSetter();
                        // An empty interface list still gets a table from DataTableSetter, so the
                        // grid has something to bind.
                        dt = datasetter.setDgvInterfaceDataTable();
                    }
                    else
                    {
                        dt = (DataTable)jHospital["result"]["data"].ToObject(typeof(DataTable));
                    }
                    // Marks every loaded row as Unchanged, so later edits show up through RowState
                    // against this baseline.
                    dt.AcceptChanges();
                    dgvInterface.DataSource = dt;
                    dgvInterface.ReadOnly = true;              
                    break;
            }
        }

        /// <summary>
        /// The code argument picks the service query. directoryType and interfaceDr are passed
        /// through unchanged.
        /// </summary>
        private void queryInsuDirectory(int currentPage, int pageSize, int directoryType, int interfaceDr,string code)
        {
            string icode = this.tbDirectoryCode.Text;
            string iname = this.tbDircetoryName.Text;
            UIDataGridView dgv;
            UIPagination pg;
            // On tab index 1 the code and name boxes filter the query, and the page goes to
            // dgvDirectoy. On any other tab the central filter and tbInsuCode are used, and the
            // page goes to dgvCenterDirectory.
            if (tabControl1.SelectedIndex == 1)
            {
                icode = this.tbDirectoryCode.Text;
                iname=this.tbDircetoryName.Text;
                dgv = dgvDirectoy;
                pg = pgDownload;
            }
            else
            {
                iname = this.tbCenterDirectoryFilter.Text;
                icode = this.tbInsuCode.Text;
                dgv = dgvCenterDirectory;
                pg = pgCenterDirect;
            }
            IrisInterfaceService interfaceService = new IrisInterfaceService();

            JObject jo = interfaceService.getDirectoryByPagination(currentPage, pageSize, code, directoryType, icode, iname, interfaceDr);
            // errorCode "0" means success; any other value shows errorMessage and leaves the grid
            // as it was.
            if (jo["errorCode"].ToString() != "0")
            {
                MessageBox.Show("IRIS数据返回错误:" + jo["errorMessage"].ToString());
            }
            else
            {
                // This response uses the keys Data and TotalCount, capitalised, unlike the
                // result.data read for hospital data.
                if (jo["result"]["Data"] == null)
                {
                   MessageBox.Show("该节点不存在");
                    return;
                }
                // A zero total clears the grid so rows from an earlier query are not left showing.
                if (jo["result"]["TotalCount"].ToString() == "0")
                {
                    MessageBox.Show("未查询到数据");
                    dgv.DataSource = null;
                    return;
                }
                var datatable = (DataTable)jo["result"]["Data"].ToObject(typeof(DataTable));
                int totalCount = int.Parse(jo["result"]["TotalCount"].ToString());
                pg.TotalCount = totalCount;
                // The page size shown is fixed at 50 whatever pageSize was passed. For example,
                // TotalCount 120 gives three pages.
                pg.PageSize = 50;

                dgv.DataSource = datatable;
                // Keeps the first column from being edited in place.
                dgv.Columns[0].ReadOnly = true;

            }
        }

        /// <summary>
        /// Type 0 is drugs, 1 medical services and 2 materials. Types 3 to 7 all use the diagnosis
        /// headers and 8 the dictionary headers. Any other value leaves the headers as they are.
        /// The columns must already be bound, so this runs after the data query.
        /// </summary>
        private void setHeaderTxt(int directoryType, UIDataGridView dgv)
        {
            GridViewSetter gdsetter = new GridViewSetter();
            switch (directoryType)
            {
                case 0:
                    gdsetter.SetHeaderTextOfDrug(dgv);
                    break;
                case 1:
                    gdsetter.SetHeaderTextOfMedicalService(dgv);
                    break;
                case 2:
                    gdsetter.SetHeaderTextOfMaterials(dgv);
                    break;
                case 3:
                    gdsetter.SetHeaderTextOfDiagnose(dgv);
                    break;
                case 4:
                    gdsetter.SetHeaderTextOfDiagnose(dgv);
                    break;
                case 5:
                    gdsetter.SetHeaderTextOfDiagnose(dgv);
                    break;
                case 6:
                    gdsetter.SetHeaderTextOfDiagnose(dgv);
                    break;
                case 7:
                    gdsetter.SetHeaderTextOfDiagnose(dgv);
                    break;
                case 8:
                    gdsetter.SetHeaderTextOfDictionary(dgv);
                    break;
            }
        }

        /// <summary>
        /// dgv is used only for header text. The grid that receives the rows is chosen inside
        /// queryInsuDirectory from the selected tab.
        /// </summary>
        private void queryHISInsuDirectory(int directoryType, int pageIndex, int count, UIDataGridView dgv,int interfaceDr)
        {
            var code = "";
            // Tab 0 sends one code. On tab 1 the code depends on whether type index 8 is selected.
            // Every other tab sends the same code as tab 1's default.
            if (tabControl1.SelectedIndex == 0)
            {
                code = "09010034";
            }
            else if (tabControl1.SelectedIndex == 1)
            {
                if (rbgDirecType.SelectedIndex == 8)
                {
                    code = "09010043";
                }
                else
                    code = "09010042";
            }
            else
            {
                code = "09010042";
            }

            // The zero-based type index becomes the service's one-based type, so index 0 is sent
            // as 1. Headers still use the zero-based value.
            queryInsuDirectory(pageIndex, count, directoryType + 1, interfaceDr,code);
            setHeaderTxt(directoryType, dgv);
        }
    }
}
