/*
 * Queries medical-insurance directories and shows the results in paged grids on a two-tab form.
 * The constructor sets the radio-button defaults, attaches the type and pager change handlers, and
 * records control sizes so they can be rescaled. queryHISInsuDirectory chooses the route for a
 * query from the selected tab and directory-type index. It either calls queryInsuDirectory, which
 * sends a paging JSON request through mIS, or runs an inquiry trade through cBus, and then binds
 * the returned rows to a grid and pager. setHeaderTxt relabels columns for a directory type and
 * adapts column widths, and the selected tab decides which text boxes feed a request and which
 * grid and pager receive its result.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DordaVik.Business;
using DordaVik.Common;
using DordaVik.FormSetter;
using DordaVik.Helper;
using Sunny.UI;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace DordaVik.Forms
{
    public partial class BasicData : Form
    {
        /// <summary>
        /// Used only for directory-type indices above 13 on the first tab, where it runs the
        /// inquiry trade whose output is bound to dgvDirectoy.
        /// </summary>
        private CenterBusiness cBus = new CenterBusiness();
        private HisMainBusiness hBus = new HisMainBusiness();
        private HisIrisServices hIS = new HisIrisServices();
        /// <summary>
        /// Serves the paginated requests built by queryInsuDirectory; its reply is read for
        /// errorCode, errorMessage, and a result holding rows and total.
        /// </summary>
        private MIIrisServices mIS = new MIIrisServices();
        private InvokeHelper invoker = new InvokeHelper();
        /// <summary>
        /// Measured once in the constructor and then used to scale the form's controls.
        /// </summary>
        private AutoResizeForm asc = new AutoResizeForm();
        public JObject joSelectedInsuInfo;
        private DataTable dtExport;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private Panel panel2;
        private Panel panel1;
        private UIPagination pgDownload;
        private UIProcessBar uiProcessBar1;
        private UIButton btnQuery;
        private UIButton btnDownload;
        private UIGroupBox uiGroupBox1;
        private UITextBox tbVer;
        /// <summary>
        /// This grid and pgDownload receive results while the first tab is selected;
        /// dgvCenterDirectory and pgCenterDirect receive them on any other tab.
        /// </summary>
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
        private UIPagination pgCenterDirect;
        private UIGroupBox uiGroupBox2;
        private UITextBox tbDircetoryName;
        private UITextBox tbDirectoryCode;
        private UIRadioButton rbAutoDown;
        private UIRadioButton rbSingleDown;
        private UIPanel uiPanel3;
        private UIRadioButtonGroup rbgDirecType_C;
        private UIRadioButton rbAll;
        private UIRadioButton rbNoMaped;
        private UIRadioButton rbMaped;
        private UIDataGridView dgvCenterDirectory;
        private UIDataGridView dgvHISDirectory;
        private ToolStripMenuItem ToolStripMenuItem_Upload;
        private UITextBox tbInsuCode;
        private UIGroupBox uiGroupBox5;
        private UITextBox tbDicType;
        private UITextBox tbDicDate;
        private UIButton btAddDir;
        private UIContextMenuStrip cmsUpdateAuxInfo;
        private ToolStripMenuItem tsmiSingleUpdateAuxInfo;
        private ToolStripMenuItem tsmiUpdateAllAuxInfo;
        private UIButton btEditDir;
        private UITextBox tbApprovalNO;
        private UITextBox uiTextBox1;
        private UIContextMenuStrip cmsUpdateInsuDir;
        private ToolStripMenuItem limitPriceUpdate;
        private ToolStripSeparator toolStripSeparator2;
        private UIGroupBox uiGroupBox3;
        private UITextBox TexYYMC;
        private UITextBox TexBYSJL;
        /// <summary>
        /// Its text is parsed as the page size for trade-based results, so non-numeric text raises
        /// a FormatException that the surrounding catch reports.
        /// </summary>
        private UITextBox TexDQYS;
        private UITextBox TexDate;
        private UIButton btnExit;
        private UIButton uiButton1;
        private BackgroundWorker backgroundWorker1;
        private UIButton btnCancelUpShip;
        private UIButton btnUpShip;
        private ToolStripMenuItem ToolStripMenuItem_CancelUpload;
        private UIRadioButtonGroup rbgDirecType;
        private UIButton btnExport;
        private UITextBox uiTextBox2;
        private UITextBox tbSpecifications;
        private UITextBox uiTextBox6;
        private UITextBox tbDosageForm;
        private UITextBox uiTextBox4;
        private UITextBox tbManufacturer;
        private UITextBox uiTextBox8;
        private UITextBox uiTextBox3;
        private UITextBox uiTextBox5;
        private UILabel LabExplain;
        private UITextBox txtSpecFilter;
        private ToolStripMenuItem batchUpdateCategory;
        public int insuInfoIndex = 0;
        public int idInfoIndex = 0;
        private int currentPageIndex = 0;
        private IContainer components = null;
        public BasicData()
        {
            InitializeComponent();
            // These defaults are assigned before any handler below is attached, so they reach no
            // ValueChanged or PageChanged handler.
            rbgDirecType.SelectedIndex = 0;
            rbgDirecType_C.SelectedIndex = 0;
            rbSingleDown.Checked = true;
            this.rbgDirecType.ValueChanged += new Sunny.UI.UIRadioButtonGroup.OnValueChanged(this.rbgDirecType_ValueChanged);
            this.pgDownload.PageChanged += new Sunny.UI.UIPagination.OnPageChangeEventHandler(this.pgDownload_PageChanged);
            this.pgCenterDirect.PageChanged += new Sunny.UI.UIPagination.OnPageChangeEventHandler(this.pgCenterDirect_PageChanged);
            // Assigned after ValueChanged is wired, so if the group raises the event for this
            // change, rbgDirecType_ValueChanged already runs during construction.
            rbgDirecType.SelectedIndex = 8;
            rbAll.Checked = true;
            // The initial sizes must be recorded before controlAutoSize scales the controls from
            // them.
            this.asc.controllInitializeSize(this);
            this.asc.controlAutoSize(this);
        }
        /// <summary>
        /// Fills the grid and pager that belong to the current tab; every failure ends in a message
        /// box and a return, so callers never see an exception from here.
        /// </summary>
        private void queryInsuDirectory(int currentPage, int pageSize, int directoryType, int interfaceDr, string code)
        {
            try
            {
                // Every filter the current tab does not supply stays an empty string, so the
                // request always carries all six filter keys; on the first tab, for example,
                // approvalNO, dosageForm, specifications and manufacturers go out empty.
                string aka130 = "";
                string aka120 = "";
                string ckc501 = "";
                string ake005 = "";
                string yks202 = "";
                string aka113 = "";
                UIDataGridView currentDgv;
                UIPagination currentPager;
                if (tabControl1.SelectedIndex == 0)
                {                  
                    // The first tab filters by code and name only.
                    aka130 = tbDirectoryCode.Text;
                    aka120 = tbDircetoryName.Text;
                    ckc501 = "";
                    currentDgv = dgvDirectoy;
                    currentPager = pgDownload;                   
                }
                else
                {                  
                    // Any other tab takes the name from the center-directory filter box and adds
                    // approval number, manufacturer, dosage form and specification.
                    aka120 = this.tbCenterDirectoryFilter.Text;
                    aka130 = tbInsuCode.Text;
                    currentDgv = dgvCenterDirectory;
                    ckc501 = this.tbApprovalNO.Text;  //批准文号
                    currentPager = pgCenterDirect;
                    aka113 = tbManufacturer.Text;//生产厂家
                    ake005 = tbDosageForm.Text;//剂型
                    yks202 = tbSpecifications.Text;//规格
                }
                JObject paramJosn = new JObject();
                paramJosn.Add("currentPage", currentPage);
                paramJosn.Add("pageSize", pageSize);
                paramJosn.Add("serviceCode", code);//医保业务服务编码
                paramJosn.Add("directoryType", directoryType);
                paramJosn.Add("directoryCode", aka130);
                paramJosn.Add("directoryName", aka120);
                paramJosn.Add("approvalNO", ckc501);
                paramJosn.Add("dosageForm", ake005);
                paramJosn.Add("specifications", yks202);
                paramJosn.Add("manufacturers", aka113);
                // The caller's directory type and interface value are passed through unchanged,
                // and the service code decides which business service answers.
                paramJosn.Add("directoryDr", interfaceDr);

                JObject joDirectory = mIS.getMIDirectoryByPagination(paramJosn);
                // The checks run in order: service error, missing rows node, then zero total. Each
                // shows a message and stops, and only the zero-total case clears the grid, so the
                // first two leave the previous data on screen.
                if (joDirectory["errorCode"].ToString() != "0")
                {
                    MessageBox.Show("IRIS数据返回错误:" + joDirectory["errorMessage"].ToString());
                    return;
                }
                if (joDirectory["result"]["rows"]==null)
                {
                    MessageBox.Show("该节点不存在");
                    return;
                }
                if (joDirectory["result"]["total"].ToString() == "0")
                {
                    MessageBox.Show("未查询到数据");
                    currentDgv.DataSource = null;
                    return;
                }
                // The pager gets the server's total, while the grid gets only the rows in this
                // reply; for example, total "120" with pageSize 20 sets the pager to 120 records
                // in pages of 20.
                DataTable dt = (DataTable)joDirectory["result"]["rows"].ToObject(typeof(DataTable));
                int recfond = int.Parse(joDirectory["result"]["total"].ToString());//返回记录数
                currentPager.TotalCount = recfond;
                currentPager.PageSize = pageSize;
                currentDgv.DataSource = dt;
                // Locks the first column against editing.
                currentDgv.Columns[0].ReadOnly = true;
            }
            catch (Exception e)
            {
                // A missing errorCode key, a total that does not parse, and a failed table
                // conversion all end up here.
                MessageBox.Show("查询异常："+e.Message);
                return;
            }
        }
        #region HIS相关接口

        /// <summary>
        /// Directory types 3 through 7 all get diagnosis headers; a type outside 0–20 matches no
        /// case and keeps its existing headers.
        /// </summary>
        private void setHeaderTxt(int directoryType,UIDataGridView dgv)
        {
            GridViewSetter setter = new GridViewSetter();
            switch (directoryType)
            {
                case 0:
                    setter.SetHeaderTextOfDrug(dgv);
                    break;
                case 1:
                    setter.SetHeaderTextOfMedicalService(dgv);
                    break;
                case 2:
                    setter.SetHeaderTextOfMaterials(dgv);
                    break;
                case 3:
                    setter.SetHeaderTextOfDiagnose(dgv);
                    break;
                case 4:
                    setter.SetHeaderTextOfDiagnose(dgv);
                    break;
                case 5:
                    setter.SetHeaderTextOfDiagnose(dgv);
                    break;
                case 6:
                    setter.SetHeaderTextOfDiagnose(dgv);
                    break;
                case 7:
                    setter.SetHeaderTextOfDiagnose(dgv);
                    break;
                case 8:
                    setter.SetHeaderTextOfDictionary(dgv);
                    break;
                case 9:
                    setter.SetHeaderTextOfChineseMedicine(dgv);
                    break;
                case 10:
                    setter.SetHeaderTextOfPreparation(dgv);
                    break;
                case 11:
                    setter.SetHeaderTextOfTumorMorphology(dgv);
                    break;
                case 12:
                    setter.SetHeaderTextOfChineseDiagnose(dgv);
                    break;
                case 13:
                    setter.SetHeaderTextOfTCMSyndrome(dgv);
                    break;
                case 14:
                    setter.SetHeaderTextOfEthnicMedicine(dgv);
                    break;
                case 15:
                    setter.SetHeaderTextOfMedInsuCatalog(dgv);
                    break;
                case 16:
                    setter.SetHeaderTextOfMedInsuCorrespondence(dgv);
                    break;
                case 17:
                    setter.SetHeaderTextOfMedInstCorrespondence(dgv);
                    break;
                case 18:
                    setter.SetHeaderTextOfMedInsuFixedPrice(dgv);
                    break;
                case 19:
                    setter.SetHeaderTextOfMedInsuFirstPayProportion(dgv);
                    break;
                case 20:
                    setter.SetHeaderTextOfMedicalInstitution(dgv);
                    break;
            }
            // Runs for every type, including one that matched no case.
            setter.DatagridviewColumnWidthAdaptation(dgv); 
        }
        /// <summary>
        /// On the first tab, indices up to 13 go through queryInsuDirectory and higher ones through
        /// a cBus trade; any other tab always uses queryInsuDirectory with the default service
        /// code.
        /// </summary>
        private void queryHISInsuDirectory(int directoryType, int pageIndex, int count, UIDataGridView dgv, int interfaceDr)
        {
            // This is the default service code for other tabs and for first-tab indices other than
            // 8 and 20.
            string serviceCode = "09010042";//医保目录对照页面
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    if (this.rbgDirecType.SelectedIndex == 20)
                    {
                        serviceCode = "090100XX";
                    }
                    else if (rbgDirecType.SelectedIndex == 8)
                        serviceCode = "09010043";
                    else
                    {
                        serviceCode = "09010042";
                    }
                    // The branch tests the radio group's index, but the query uses the
                    // directoryType argument plus one, so directoryType 0 is sent as 1. In this
                    // branch the headers are set after the data is bound.
                    if (rbgDirecType.SelectedIndex <= 13)
                    {
                        queryInsuDirectory(pageIndex, count, directoryType + 1, interfaceDr, serviceCode);
                        setHeaderTxt(directoryType, dgv);
                    }
                    else
                    {
                        // GetInput builds the request body and returns the trade to invoke through
                        // its out parameter.
                        var inputObject = GetInput(rbgDirecType.SelectedIndex, out var tradeEnum);
                        JObject jRes = cBus.InvokeMedicalInsuranceInquiry(tradeEnum, inputObject);
                        // An infcode of "0" means success. Anything else reports the trade code
                        // and returns, which skips the width adaptation at the end.
                        if (jRes["infcode"].ToString() == "0")
                        {
                            try
                            {
                                // Trade results always go to the first-tab grid and pager,
                                // whatever grid was passed in, and reassigning dgv makes the final
                                // width adaptation act on this grid.
                                dgv = dgvDirectoy;
                                UIPagination page = pgDownload;
                                DataTable dt;
                                if (rbgDirecType.SelectedIndex == 20)
                                {
                                    // Index 20 reads output.medinsinfo and fixes the pager at 50
                                    // records in pages of 50, whatever the row count is.
                                    dt = (DataTable)jRes["output"]["medinsinfo"].ToObject(typeof(DataTable));
                                    if (dt.Rows.Count == 0)
                                    {
                                        MessageBox.Show("查询成功,但返回结果集为空！");
                                    }
                                    page.TotalCount = 50;
                                    page.PageSize = 50;

                                }
                                else
                                {
                                    // Other indices take the total from recordCounts and the page
                                    // size from TexBYSJL; recordCounts "120" with TexBYSJL "50"
                                    // gives 120 records in pages of 50. An empty result still
                                    // binds after the message, which leaves the grid empty.
                                    string pages = jRes["output"]["pages"].ToString();
                                    string recfond = jRes["output"]["recordCounts"].ToString();//返回记录数
                                    dt = (DataTable)jRes["output"]["data"].ToObject(typeof(DataTable));
                                    if(recfond=="0")
                                    {
                                        MessageBox.Show("查询成功,但返回结果集为空！");
                                    }
                                    page.TotalCount = int.Parse(recfond);
                                    page.PageSize = int.Parse(TexBYSJL.Text);
                                }

                                dgv.DataSource = dt;
                                dgv.Columns[0].ReadOnly = true;


                            }
                            catch (Exception exception)
                            {
                                MessageBox.Show("查询异常：" + exception.Message);
                            }
                        }
                        else
                        {
                            var erro = $"调用交易{tradeEnum.GetCode()}出现错误，请查看日志！";
                            MessageBox.Show(erro);
                            return;
                        }
                    }
           
                    break;
                default:
                    // Outside the first tab, the headers are set before queryInsuDirectory binds
                    // the new rows.
                    setHeaderTxt(directoryType, dgv);
                    queryInsuDirectory(pageIndex, count, directoryType + 1, interfaceDr, serviceCode);
                    break;
            }
            // The width adaptation targets the grid that was filled.
            GridViewSetter gridViewSetter = new GridViewSetter();
            gridViewSetter.DatagridviewColumnWidthAdaptation(dgv);
        }
        #endregion
    }
}
