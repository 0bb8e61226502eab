using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using PTControl;
using DordaVik.Helper;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;
using System.Data;
using DordaVik.Common;

namespace DordaVik.Forms
{
    public class InpatientRegistration : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public bool b2001 = false;
        public string treatway_code = "A";
        public string traumaFlag = "0";//外伤标志 1是 0否
        public string relTtpFlag = "0";//涉及第三方标志 0否 1是
        public string hospType = "0";//住院类型
        public string claTrtFlag = "0";//入院中医标志
        public string otpErReflFlag = "0";//门诊慢特病转诊标志
        // 待遇等级参数
        public string unifPayStdType = ""; //统筹地区统一支付标准类别
        public string dangerFlag = "0";//经入院专家组讨论确认，属于特殊群体病人或疾病范围
        public string iptTypeCode = "1";//获取住院类型
        public string personAccountUsedFlag = "0";

        public InpatientRegistration()
        {
            InitializeComponent();
            StartPosition = FormStartPosition.CenterParent;
            Global.pat.medType = string.IsNullOrEmpty(Global.pat.medType) ? "21" : Global.pat.medType;//建议默认21
            string strWhere = " and A.Interface_Dr = '" + Global.inf.interfaceDr.ToString().Replace("'", "''") + "'";
            //险种类型
            string strSql = "SELECT B.Code,B.Descripts AS Name FROM HB_Dictionary A JOIN HB_DictionaryDataDetail B ON A.ID = B.HBDictionary_Dr " +
                            " WHERE A.InsuCode = 'insutype'" + strWhere;
            SetDBLKCombox(ref dblkcbxInsuranceType, strSql);

            //病种名称
            strSql = "SELECT A.Code, A.Name FROM HB_MedInsuDirectory A where A.ValidFlag='1' And A.HisType=6" + strWhere;
            SetDBLKCombox(ref dblkcbxDisease, strSql);

            //结算方式
            strSql = "SELECT B.Code,B.Descripts AS Name FROM HB_Dictionary A JOIN HB_DictionaryDataDetail B ON A.ID = B.HBDictionary_Dr " +
                            " WHERE A.InsuCode = 'psn_setlway'" + strWhere;
            SetDBLKCombox(ref dblkcbxSettelmentWay, strSql);

            //医疗类别
            strSql = "SELECT B.Code,B.Descripts AS Name FROM HB_Dictionary A JOIN HB_DictionaryDataDetail B ON A.ID = B.HBDictionary_Dr " +
                            " WHERE A.InsuCode = 'med_type'" + strWhere;
            SetDBLKCombox(ref dblkcbxMedicalType, strSql);

            //离院方式
            strSql = "SELECT B.Code,B.Descripts AS Name FROM HB_Dictionary A JOIN HB_DictionaryDataDetail B ON A.ID = B.HBDictionary_Dr" +
                            " WHERE A.InsuCode = 'dscg_way'" + strWhere;
            SetDBLKCombox(ref dblkcbxExitway, strSql);

            cbxAccountPay.Checked = false;//默认为非账户支付
        }
        #region 变量定义

        //险种type
        public string insuType
        { get; set; }
        public string insuTypeName
        { get; set; }
        //医疗type
        public string med_type
        { get; set; }
        public string med_type_name
        { get; set; }
        //病种name
        public string diseCodg
        { get; set; }
        public string diseName
        { get; set; }
        //手术操作name
        public string oprn_oprt_code
        { get; set; }
        public string oprn_oprt_name
        { get; set; }
        public string dise_type_code
        { get; set; }
        public string dise_type_name
        { get; set; }
        //地方病标志
        public string local_dise_code
        { get; set; }

        //结算方式
        public string psn_setlway
        { get; set; }
        public string psn_setlway_name
        { get; set; }
        //治疗方式
        public string treatway_name { get; set; }
        //普通病房
        public string iptTypeName { get; set; }
        #endregion

        /// <summary>
        /// 按要求处理界面布局，隐藏部分控件及ui调整
        /// </summary>
        public void hideBaseInfo()
        {
            //插入的控件的布局组件，分割
            pnlBottom.Top = pnlCenter.Top;
            pnlBottom.Location = new System.Drawing.Point(0, 160);
            pnlCenter.Top = 0;
            pnlCenter.Left = 0;
            this.Size = new System.Drawing.Size(this.Width, this.Height - pnlHeader.Height);
            //隐藏基本信息
            grpHeader.Height = 0;
            grpHeader.Visible = false;
        }
        /// <summary>
        /// 初始化基本信息控件显示
        /// </summary>
        /// <param name="jObject"></param>
        public void initBaseInfo(JObject jObject)
        {
            JObject jObjOut = JObject.Parse(jObject["output"].Text());
            DataTable dtInsu = (DataTable)jObjOut["insuinfo"].ToObject(typeof(DataTable));//insuinfo节点为数组
            JObject jObjBase = JObject.FromObject(jObjOut["baseinfo"]);
            txtName.Text = jObjBase["psn_name"].Text();
            txtPsnNO.Text = jObjBase["psn_no"].Text();
            txtGend.Text = jObjBase["gend"].Text();
            txtBirthDay.Text = jObjBase["brdy"].Text();
            txtCertType.Text = jObjBase["psn_cert_type"].Text();
            txtCertNO.Text = jObjBase["certno"].Text();
            txtAge.Text = jObjBase["age"].Text();
            if (dtInsu?.Rows.Count > 0)
            {
                txtCorp.Text = dtInsu.Rows[0]["emp_name"].ToString();
                txtBalc.Text = dtInsu.Rows[0]["balc"].ToString();
                txtAdmvs.Text = dtInsu.Rows[0]["insuplc_admdvs"].ToString();
                txtPsnType.Text = dtInsu.Rows[0]["psn_type"].ToString();
                txtInsuType.Text = dtInsu.Rows[0]["insutype"].ToString();
            }
        }
        /// <summary>
        /// 获取下拉框数据，按规则要求返回数据表格
        /// </summary>
        /// <returns></returns>
        private DataTable GetDBLKComboxTable(string sqlStr)
        {
            InvokeHelper invokeHelper = new InvokeHelper();
            dynamic jdata = new JObject();
            dynamic para = new JObject();

            para.sqlStr = sqlStr;
            JArray jsonArray = new JArray();
            jsonArray.Add(para);

            jdata.@params = JArray.FromObject(jsonArray);
            jdata.code = "09010014";
            string jObjIn = jdata.ToString();

            var jObj = invokeHelper.invokeInsuService(jObjIn, "获取下拉框消息");
            return (DataTable)jObj["result"].ToObject(typeof(DataTable));
        }
        /// <summary>
        /// 设置下拉框控件数据源规则
        /// </summary>
        private void SetDBLKCombox(ref DBLookupCombox dblcbx, string sqlStr)
        {
            dblcbx.sDisplayField = "Code,Name,SearchCode";
            dblcbx.sDisplayMember = "名称";
            dblcbx.sKeyWords = "Code,SearchCode";
            dblcbx.DataSource = GetDBLKComboxTable(sqlStr);
            dblcbx.RowFilterVisible = true;
            dblcbx.TextBox.Width = 400;     //凡是有Width属性的控件，都可以将改值改大。改大后以下拉列表的数据列宽度自动设置
            dblcbx.DataGridView.Width = 400;
            dblcbx.DataGridView.Columns[0].Name = "编码";
            dblcbx.DataGridView.Columns[1].Name = "名称";
            dblcbx.DataGridView.Columns[2].Name = "查找码";
            dblcbx.DataGridView.Columns[0].Width = 100;
            dblcbx.DataGridView.Columns[1].Width = 200;

        }
        /// <summary>
        /// 初始化加载界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InpatientRegistration_Load(object sender, EventArgs e)
        {
            this.dgvDiagnose.AutoGenerateColumns = false;
            this.dgvDiagnose.DataSource = DtDiagnose;
            this.dgvDiagnose.ReadOnly = true;

        }

        /// <summary>
        /// 确定按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            if (Chk_TraumaFlag.Checked)
                traumaFlag = "1";
            else
                traumaFlag = "0";
            if (Chk_RelTtpFlag.Checked)
                relTtpFlag = "1";
            else
                relTtpFlag = "0";
            if (chkDanger.Checked)
            {
                dangerFlag = "1";
            }

            if (cbxAccountPay.Checked)
            {
                //账户支付
                personAccountUsedFlag = "1";
            }
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        /// <summary>
        /// 险种类型选择
        /// </summary>
        private void dblkcbxInsuranceType_AfterSelector(object sender, AfterSelectorEventArgs e)
        {
            DataGridViewRow row = e.Value as DataGridViewRow;
            DataRowView data = row.DataBoundItem as DataRowView;
            insuType = data["Code"].ToString().Trim();
            insuTypeName = data["Name"].ToString().Trim();
        }
        /// <summary>
        /// 医疗类别
        /// </summary>
        private void dblkcbxMedicalType_AfterSelector(object sender, AfterSelectorEventArgs e)
        {
            DataGridViewRow row = e.Value as DataGridViewRow;
            DataRowView data = row.DataBoundItem as DataRowView;
            med_type = data["Code"].ToString().Trim();
            med_type_name = data["Name"].ToString().Trim();
        }
        /// <summary>
        /// 病种名称
        /// </summary>
        private void dblkcbxDisease_AfterSelector(object sender, AfterSelectorEventArgs e)
        {
            DataGridViewRow row = e.Value as DataGridViewRow;
            DataRowView data = row.DataBoundItem as DataRowView;
            diseCodg = data["Code"].ToString().Trim();
            diseName = data["Name"].ToString().Trim();
        }
        /// <summary>
        /// 手术操作
        /// </summary>
        private void dblkcbxOperation_AfterSelector(object sender, AfterSelectorEventArgs e)
        {
            DataGridViewRow row = e.Value as DataGridViewRow;
            DataRowView data = row.DataBoundItem as DataRowView;
            oprn_oprt_code = data["Code"].ToString().Trim();
            oprn_oprt_name = data["Name"].ToString().Trim();
        }
        /// <summary>
        /// 结算方式
        /// </summary>
        private void dblkcbxSettelmentWay_AfterSelector(object sender, AfterSelectorEventArgs e)
        {
            DataGridViewRow row = e.Value as DataGridViewRow;
            DataRowView data = row.DataBoundItem as DataRowView;
            psn_setlway = data["Code"].ToString().Trim();
            psn_setlway_name = data["Name"].ToString().Trim();
        }
        private void dblkcbxDiseaseType_AfterSelector(object sender, AfterSelectorEventArgs e)
        {
            DataGridViewRow row = e.Value as DataGridViewRow;
            DataRowView data = row.DataBoundItem as DataRowView;
            dise_type_code = data["Code"].ToString().Trim();
            dise_type_name = data["Name"].ToString().Trim();
        }

        /// <summary>
        /// 取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button2_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
        /// <summary>
        /// 账户支付的变化事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="value"></param>
        private void cbxAccountPay_ValueChanged(object sender, bool value)
        {
            if (cbxAccountPay.Checked)
            {
                personAccountUsedFlag = "1";//选择账户支付
            }
            else
            {
                personAccountUsedFlag = "0";
            }
        }
        /// <summary>
        ///人员待遇享受检查
        /// </summary>
        /// <param name="funNO"></param>
        /// <returns></returns>
        public int DealFor2001(string funNO)
        {
            string strErr = "";
            JObject dataobj = new JObject();
            dataobj.Add("psn_no", Global.pat.psn_no);
            dataobj.Add("insutype", insuType);
            dataobj.Add("fixmedins_code", Global.inf.hospitalNO);
            dataobj.Add("med_type", med_type);
            dataobj.Add("begntime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            dataobj.Add("endtime", "");
            dataobj.Add("dise_codg", diseCodg);//病种编码
            dataobj.Add("dise_name", diseName);//病种名称
            dataobj.Add("oprn_oprt_code", "");//手术操作代码
            dataobj.Add("oprn_oprt_name", "");
            dataobj.Add("matn_type", "");
            dataobj.Add("birctrl_type", "");
            JObject inputdata = new JObject();
            inputdata.Add("data", dataobj);
            InvokeHelper invokeHelper = new InvokeHelper();
            JObject outputObj = invokeHelper.invokeCenterService(TradeEnum.BenefitCheck, inputdata);
            if (JsonHelper.parseCenterRtnValue(outputObj, out strErr) != 0)
            {
                MessageBox.Show("人员待遇享受检查调用失败，中心返回错误信息：" + strErr);
                return -1;
            }
            else
            {
                string reStr = JsonHelper.getDestValue(outputObj, "output.trtinfo");
                if (!string.IsNullOrEmpty(reStr))
                {
                    JArray jArr = JArray.Parse(reStr);
                    StringBuilder sb = new StringBuilder();
                    foreach (JObject jObj in jArr)
                    {
                        string flag = JsonHelper.getDestValue(jObj, "trt_enjymnt_flag");
                        if ("0".Equals(flag))
                        {
                            string type = JsonHelper.getDestValue(jObj, "fund_pay_type");
                            string info = JsonHelper.getDestValue(jObj, "trt_chk_rslt");
                            sb.Append("基金类型:【" + type + "】" + info);
                        }
                    }
                    if (sb.Length > 0)
                    {
                        MessageBox.Show("人员待遇享受检查结果:" + sb.ToString());
                        return -1;
                    }
                }
            }
            MessageBox.Show("人员待遇享受检查结果:【正常】!");
            return 0;
        }
        /// <summary>
        /// 人员待遇享受检查
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uiButton1_Click(object sender, EventArgs e)
        {
            DealFor2001("");
        }

        private void dblkcbxHospType_AfterSelector(object sender, AfterSelectorEventArgs e)
        {
            //获取下拉框选择的值                                    
            DataGridViewRow row = e.Value as DataGridViewRow;
            DataRowView data = row.DataBoundItem as DataRowView;
            iptTypeCode = data["Code"].ToString().Trim();//普通病房
            iptTypeName = data["Name"].ToString().Trim();
        }
        /// <summary>
        /// 治疗方式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dblkcbxTreatway_AfterSelector(object sender, AfterSelectorEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region  属性定义
        /// <summary>
        /// 获取设置诊断ID
        /// </summary>
        private DataTable dtDisease;
        /// <summary>
        /// 获取设置治疗类型
        /// </summary>
        public string mdtrtGrpType;
        /// <summary>
        /// 获取设置诊断DataTable
        /// </summary>
        public DataTable DtDiagnose
        {
            get;
            set;
        }
        public string DiseaseTypeValue
        {
            get
            {
                return dtDisease.Columns["ID"].ToString();
            }
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            pnlHeader = new Panel();
            grpHeader = new Sunny.UI.UIGroupBox();
            txtBirthDay = new Sunny.UI.UITextBox();
            txtInsuType = new Sunny.UI.UITextBox();
            txtAge = new Sunny.UI.UITextBox();
            uiLabel4 = new Sunny.UI.UILabel();
            lbAge = new Sunny.UI.UILabel();
            lb1 = new Sunny.UI.UILabel();
            txtPsnNO = new Sunny.UI.UITextBox();
            txtCorp = new Sunny.UI.UITextBox();
            uiLabel27 = new Sunny.UI.UILabel();
            uiLabel28 = new Sunny.UI.UILabel();
            txtPsnType = new Sunny.UI.UITextBox();
            txtCertNO = new Sunny.UI.UITextBox();
            txtAdmvs = new Sunny.UI.UITextBox();
            txtCertType = new Sunny.UI.UITextBox();
            uiLabel3 = new Sunny.UI.UILabel();
            uiLabel25 = new Sunny.UI.UILabel();
            uiLabel2 = new Sunny.UI.UILabel();
            uiLabel26 = new Sunny.UI.UILabel();
            txtBalc = new Sunny.UI.UITextBox();
            txtGend = new Sunny.UI.UITextBox();
            txtName = new Sunny.UI.UITextBox();
            uiLabel1 = new Sunny.UI.UILabel();
            uiLabel20 = new Sunny.UI.UILabel();
            uiLabel21 = new Sunny.UI.UILabel();
            pnlFooter = new Panel();
            uiButton1 = new Sunny.UI.UIButton();
            button2 = new Button();
            button1 = new Button();
            dgvDiagnose = new DataGridView();
            diag_type_name = new DataGridViewTextBoxColumn();
            maindiag_flag = new DataGridViewCheckBoxColumn();
            diag_srt_no = new DataGridViewTextBoxColumn();
            diag_name = new DataGridViewTextBoxColumn();
            diag_code = new DataGridViewTextBoxColumn();
            diag_dept = new DataGridViewTextBoxColumn();
            adm_cond = new DataGridViewTextBoxColumn();
            dise_dor_no = new DataGridViewTextBoxColumn();
            dise_dor_name = new DataGridViewTextBoxColumn();
            diag_time = new DataGridViewTextBoxColumn();
            pnlBottom = new Panel();
            pnlCenter = new Panel();
            chkEmergency = new Sunny.UI.UICheckBox();
            cbxAccountPay = new Sunny.UI.UICheckBox();
            Chk_RelTtpFlag = new Sunny.UI.UICheckBox();
            chkDanger = new Sunny.UI.UICheckBox();
            Chk_TraumaFlag = new Sunny.UI.UICheckBox();
            dblkcbxExitway = new DBLookupCombox();
            label8 = new Label();
            dblkcbxSettelmentWay = new DBLookupCombox();
            dblkcbxDisease = new DBLookupCombox();
            dblkcbxMedicalType = new DBLookupCombox();
            dblkcbxInsuranceType = new DBLookupCombox();
            label4 = new Label();
            label3 = new Label();
            label2 = new Label();
            label1 = new Label();
            pnlHeader.SuspendLayout();
            grpHeader.SuspendLayout();
            pnlFooter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvDiagnose).BeginInit();
            pnlBottom.SuspendLayout();
            pnlCenter.SuspendLayout();
            SuspendLayout();
            // 
            // pnlHeader
            // 
            pnlHeader.BackColor = SystemColors.Window;
            pnlHeader.Controls.Add(grpHeader);
            pnlHeader.Dock = DockStyle.Top;
            pnlHeader.ForeColor = SystemColors.ActiveCaptionText;
            pnlHeader.Location = new System.Drawing.Point(0, 0);
            pnlHeader.Name = "pnlHeader";
            pnlHeader.Size = new System.Drawing.Size(1267, 144);
            pnlHeader.TabIndex = 12;
            // 
            // grpHeader
            // 
            grpHeader.Controls.Add(txtBirthDay);
            grpHeader.Controls.Add(txtInsuType);
            grpHeader.Controls.Add(txtAge);
            grpHeader.Controls.Add(uiLabel4);
            grpHeader.Controls.Add(lbAge);
            grpHeader.Controls.Add(lb1);
            grpHeader.Controls.Add(txtPsnNO);
            grpHeader.Controls.Add(txtCorp);
            grpHeader.Controls.Add(uiLabel27);
            grpHeader.Controls.Add(uiLabel28);
            grpHeader.Controls.Add(txtPsnType);
            grpHeader.Controls.Add(txtCertNO);
            grpHeader.Controls.Add(txtAdmvs);
            grpHeader.Controls.Add(txtCertType);
            grpHeader.Controls.Add(uiLabel3);
            grpHeader.Controls.Add(uiLabel25);
            grpHeader.Controls.Add(uiLabel2);
            grpHeader.Controls.Add(uiLabel26);
            grpHeader.Controls.Add(txtBalc);
            grpHeader.Controls.Add(txtGend);
            grpHeader.Controls.Add(txtName);
            grpHeader.Controls.Add(uiLabel1);
            grpHeader.Controls.Add(uiLabel20);
            grpHeader.Controls.Add(uiLabel21);
            grpHeader.Dock = DockStyle.Top;
            grpHeader.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            grpHeader.Location = new System.Drawing.Point(0, 0);
            grpHeader.Margin = new Padding(4, 5, 4, 5);
            grpHeader.MinimumSize = new System.Drawing.Size(1, 1);
            grpHeader.Name = "grpHeader";
            grpHeader.Padding = new Padding(0, 32, 0, 0);
            grpHeader.Size = new System.Drawing.Size(1267, 134);
            grpHeader.TabIndex = 10;
            grpHeader.Text = "基本信息";
            grpHeader.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            grpHeader.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // txtBirthDay
            // 
            txtBirthDay.Cursor = System.Windows.Forms.Cursors.IBeam;
            txtBirthDay.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            txtBirthDay.Location = new System.Drawing.Point(952, 30);
            txtBirthDay.Margin = new Padding(4, 5, 4, 5);
            txtBirthDay.MinimumSize = new System.Drawing.Size(1, 16);
            txtBirthDay.Name = "txtBirthDay";
            txtBirthDay.ShowText = false;
            txtBirthDay.Size = new System.Drawing.Size(126, 25);
            txtBirthDay.TabIndex = 91;
            txtBirthDay.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            txtBirthDay.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // txtInsuType
            // 
            txtInsuType.Cursor = System.Windows.Forms.Cursors.IBeam;
            txtInsuType.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            txtInsuType.Location = new System.Drawing.Point(954, 99);
            txtInsuType.Margin = new Padding(4, 5, 4, 5);
            txtInsuType.MinimumSize = new System.Drawing.Size(1, 16);
            txtInsuType.Name = "txtInsuType";
            txtInsuType.ShowText = false;
            txtInsuType.Size = new System.Drawing.Size(126, 25);
            txtInsuType.TabIndex = 93;
            txtInsuType.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            txtInsuType.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // txtAge
            // 
            txtAge.Cursor = System.Windows.Forms.Cursors.IBeam;
            txtAge.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            txtAge.Location = new System.Drawing.Point(952, 65);
            txtAge.Margin = new Padding(4, 5, 4, 5);
            txtAge.MinimumSize = new System.Drawing.Size(1, 16);
            txtAge.Name = "txtAge";
            txtAge.ShowText = false;
            txtAge.Size = new System.Drawing.Size(126, 25);
            txtAge.TabIndex = 93;
            txtAge.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            txtAge.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel4
            // 
            uiLabel4.BackColor = System.Drawing.Color.Transparent;
            uiLabel4.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            uiLabel4.Location = new System.Drawing.Point(852, 101);
            uiLabel4.Name = "uiLabel4";
            uiLabel4.Size = new System.Drawing.Size(103, 23);
            uiLabel4.TabIndex = 94;
            uiLabel4.Text = "险种类型";
            uiLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            uiLabel4.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // lbAge
            // 
            lbAge.BackColor = System.Drawing.Color.Transparent;
            lbAge.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            lbAge.Location = new System.Drawing.Point(873, 67);
            lbAge.Name = "lbAge";
            lbAge.Size = new System.Drawing.Size(68, 23);
            lbAge.TabIndex = 94;
            lbAge.Text = "年龄";
            lbAge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lbAge.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // lb1
            // 
            lb1.BackColor = System.Drawing.Color.Transparent;
            lb1.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            lb1.Location = new System.Drawing.Point(852, 32);
            lb1.Name = "lb1";
            lb1.Size = new System.Drawing.Size(93, 23);
            lb1.TabIndex = 92;
            lb1.Text = "出生日期";
            lb1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lb1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // txtPsnNO
            // 
            txtPsnNO.Cursor = System.Windows.Forms.Cursors.IBeam;
            txtPsnNO.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            txtPsnNO.Location = new System.Drawing.Point(646, 30);
            txtPsnNO.Margin = new Padding(4, 5, 4, 5);
            txtPsnNO.MinimumSize = new System.Drawing.Size(1, 16);
            txtPsnNO.Name = "txtPsnNO";
            txtPsnNO.ShowText = false;
            txtPsnNO.Size = new System.Drawing.Size(199, 25);
            txtPsnNO.TabIndex = 90;
            txtPsnNO.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            txtPsnNO.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // txtCorp
            // 
            txtCorp.Cursor = System.Windows.Forms.Cursors.IBeam;
            txtCorp.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            txtCorp.Location = new System.Drawing.Point(334, 30);
            txtCorp.Margin = new Padding(4, 5, 4, 5);
            txtCorp.MinimumSize = new System.Drawing.Size(1, 16);
            txtCorp.Name = "txtCorp";
            txtCorp.ShowText = false;
            txtCorp.Size = new System.Drawing.Size(163, 25);
            txtCorp.TabIndex = 89;
            txtCorp.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            txtCorp.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel27
            // 
            uiLabel27.BackColor = System.Drawing.Color.Transparent;
            uiLabel27.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            uiLabel27.Location = new System.Drawing.Point(530, 32);
            uiLabel27.Name = "uiLabel27";
            uiLabel27.Size = new System.Drawing.Size(100, 23);
            uiLabel27.TabIndex = 88;
            uiLabel27.Text = "人员编号";
            uiLabel27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            uiLabel27.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel28
            // 
            uiLabel28.BackColor = System.Drawing.Color.Transparent;
            uiLabel28.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            uiLabel28.Location = new System.Drawing.Point(236, 32);
            uiLabel28.Name = "uiLabel28";
            uiLabel28.Size = new System.Drawing.Size(92, 23);
            uiLabel28.TabIndex = 87;
            uiLabel28.Text = "单位名称";
            uiLabel28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            uiLabel28.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // txtPsnType
            // 
            txtPsnType.Cursor = System.Windows.Forms.Cursors.IBeam;
            txtPsnType.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            txtPsnType.Location = new System.Drawing.Point(646, 99);
            txtPsnType.Margin = new Padding(4, 5, 4, 5);
            txtPsnType.MinimumSize = new System.Drawing.Size(1, 16);
            txtPsnType.Name = "txtPsnType";
            txtPsnType.ShowText = false;
            txtPsnType.Size = new System.Drawing.Size(199, 25);
            txtPsnType.TabIndex = 86;
            txtPsnType.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            txtPsnType.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // txtCertNO
            // 
            txtCertNO.Cursor = System.Windows.Forms.Cursors.IBeam;
            txtCertNO.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            txtCertNO.Location = new System.Drawing.Point(646, 65);
            txtCertNO.Margin = new Padding(4, 5, 4, 5);
            txtCertNO.MinimumSize = new System.Drawing.Size(1, 16);
            txtCertNO.Name = "txtCertNO";
            txtCertNO.ShowText = false;
            txtCertNO.Size = new System.Drawing.Size(199, 25);
            txtCertNO.TabIndex = 86;
            txtCertNO.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            txtCertNO.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // txtAdmvs
            // 
            txtAdmvs.Cursor = System.Windows.Forms.Cursors.IBeam;
            txtAdmvs.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            txtAdmvs.Location = new System.Drawing.Point(334, 101);
            txtAdmvs.Margin = new Padding(4, 5, 4, 5);
            txtAdmvs.MinimumSize = new System.Drawing.Size(1, 16);
            txtAdmvs.Name = "txtAdmvs";
            txtAdmvs.ShowText = false;
            txtAdmvs.Size = new System.Drawing.Size(163, 25);
            txtAdmvs.TabIndex = 85;
            txtAdmvs.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            txtAdmvs.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // txtCertType
            // 
            txtCertType.Cursor = System.Windows.Forms.Cursors.IBeam;
            txtCertType.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            txtCertType.Location = new System.Drawing.Point(334, 65);
            txtCertType.Margin = new Padding(4, 5, 4, 5);
            txtCertType.MinimumSize = new System.Drawing.Size(1, 16);
            txtCertType.Name = "txtCertType";
            txtCertType.ShowText = false;
            txtCertType.Size = new System.Drawing.Size(163, 25);
            txtCertType.TabIndex = 85;
            txtCertType.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            txtCertType.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel3
            // 
            uiLabel3.BackColor = System.Drawing.Color.Transparent;
            uiLabel3.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            uiLabel3.Location = new System.Drawing.Point(530, 101);
            uiLabel3.Name = "uiLabel3";
            uiLabel3.Size = new System.Drawing.Size(100, 25);
            uiLabel3.TabIndex = 84;
            uiLabel3.Text = "人员类别";
            uiLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            uiLabel3.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel25
            // 
            uiLabel25.BackColor = System.Drawing.Color.Transparent;
            uiLabel25.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            uiLabel25.Location = new System.Drawing.Point(530, 67);
            uiLabel25.Name = "uiLabel25";
            uiLabel25.Size = new System.Drawing.Size(100, 23);
            uiLabel25.TabIndex = 84;
            uiLabel25.Text = "证件号码";
            uiLabel25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            uiLabel25.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel2
            // 
            uiLabel2.BackColor = System.Drawing.Color.Transparent;
            uiLabel2.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            uiLabel2.Location = new System.Drawing.Point(236, 103);
            uiLabel2.Name = "uiLabel2";
            uiLabel2.Size = new System.Drawing.Size(92, 23);
            uiLabel2.TabIndex = 83;
            uiLabel2.Text = "参保地区";
            uiLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            uiLabel2.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel26
            // 
            uiLabel26.BackColor = System.Drawing.Color.Transparent;
            uiLabel26.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            uiLabel26.Location = new System.Drawing.Point(231, 67);
            uiLabel26.Name = "uiLabel26";
            uiLabel26.Size = new System.Drawing.Size(97, 23);
            uiLabel26.TabIndex = 83;
            uiLabel26.Text = "证件类型";
            uiLabel26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            uiLabel26.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // txtBalc
            // 
            txtBalc.Cursor = System.Windows.Forms.Cursors.IBeam;
            txtBalc.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            txtBalc.Location = new System.Drawing.Point(124, 103);
            txtBalc.Margin = new Padding(4, 5, 4, 5);
            txtBalc.MinimumSize = new System.Drawing.Size(1, 16);
            txtBalc.Name = "txtBalc";
            txtBalc.ShowText = false;
            txtBalc.Size = new System.Drawing.Size(100, 25);
            txtBalc.TabIndex = 82;
            txtBalc.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            txtBalc.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // txtGend
            // 
            txtGend.Cursor = System.Windows.Forms.Cursors.IBeam;
            txtGend.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            txtGend.Location = new System.Drawing.Point(124, 65);
            txtGend.Margin = new Padding(4, 5, 4, 5);
            txtGend.MinimumSize = new System.Drawing.Size(1, 16);
            txtGend.Name = "txtGend";
            txtGend.ShowText = false;
            txtGend.Size = new System.Drawing.Size(100, 25);
            txtGend.TabIndex = 82;
            txtGend.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            txtGend.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // txtName
            // 
            txtName.Cursor = System.Windows.Forms.Cursors.IBeam;
            txtName.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            txtName.Location = new System.Drawing.Point(124, 30);
            txtName.Margin = new Padding(4, 5, 4, 5);
            txtName.MinimumSize = new System.Drawing.Size(1, 16);
            txtName.Name = "txtName";
            txtName.ShowText = false;
            txtName.Size = new System.Drawing.Size(100, 25);
            txtName.TabIndex = 81;
            txtName.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            txtName.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel1
            // 
            uiLabel1.BackColor = System.Drawing.Color.Transparent;
            uiLabel1.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            uiLabel1.Location = new System.Drawing.Point(62, 105);
            uiLabel1.Name = "uiLabel1";
            uiLabel1.Size = new System.Drawing.Size(61, 23);
            uiLabel1.TabIndex = 80;
            uiLabel1.Text = "余额";
            uiLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            uiLabel1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel20
            // 
            uiLabel20.BackColor = System.Drawing.Color.Transparent;
            uiLabel20.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            uiLabel20.Location = new System.Drawing.Point(62, 67);
            uiLabel20.Name = "uiLabel20";
            uiLabel20.Size = new System.Drawing.Size(61, 23);
            uiLabel20.TabIndex = 80;
            uiLabel20.Text = "性别";
            uiLabel20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            uiLabel20.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel21
            // 
            uiLabel21.BackColor = System.Drawing.Color.Transparent;
            uiLabel21.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            uiLabel21.Location = new System.Drawing.Point(62, 32);
            uiLabel21.Name = "uiLabel21";
            uiLabel21.Size = new System.Drawing.Size(61, 23);
            uiLabel21.TabIndex = 79;
            uiLabel21.Text = "姓名";
            uiLabel21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            uiLabel21.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // pnlFooter
            // 
            pnlFooter.BackColor = SystemColors.Window;
            pnlFooter.Controls.Add(uiButton1);
            pnlFooter.Controls.Add(button2);
            pnlFooter.Controls.Add(button1);
            pnlFooter.Dock = DockStyle.Bottom;
            pnlFooter.Location = new System.Drawing.Point(0, 263);
            pnlFooter.Name = "pnlFooter";
            pnlFooter.Size = new System.Drawing.Size(1267, 63);
            pnlFooter.TabIndex = 14;
            // 
            // uiButton1
            // 
            uiButton1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            uiButton1.Cursor = System.Windows.Forms.Cursors.Hand;
            uiButton1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            uiButton1.Location = new System.Drawing.Point(12, 16);
            uiButton1.MinimumSize = new System.Drawing.Size(1, 1);
            uiButton1.Name = "uiButton1";
            uiButton1.Size = new System.Drawing.Size(205, 35);
            uiButton1.TabIndex = 3;
            uiButton1.Text = "人员待遇享受检查";
            uiButton1.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            uiButton1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            uiButton1.Click += uiButton1_Click;
            // 
            // button2
            // 
            button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button2.Font = new System.Drawing.Font("新宋体", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            button2.Location = new System.Drawing.Point(1155, 15);
            button2.Name = "button2";
            button2.Size = new System.Drawing.Size(101, 39);
            button2.TabIndex = 1;
            button2.Text = "放 弃";
            button2.UseVisualStyleBackColor = true;
            button2.Click += button2_Click;
            // 
            // button1
            // 
            button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button1.Font = new System.Drawing.Font("新宋体", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            button1.Location = new System.Drawing.Point(1034, 15);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(101, 39);
            button1.TabIndex = 0;
            button1.Text = "确 定";
            button1.UseVisualStyleBackColor = true;
            button1.Click += button1_Click;
            // 
            // dgvDiagnose
            // 
            dgvDiagnose.AllowUserToAddRows = false;
            dgvDiagnose.BorderStyle = BorderStyle.None;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ButtonShadow;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("新宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            dgvDiagnose.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            dgvDiagnose.ColumnHeadersHeight = 40;
            dgvDiagnose.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dgvDiagnose.Columns.AddRange(new DataGridViewColumn[] { diag_type_name, maindiag_flag, diag_srt_no, diag_name, diag_code, diag_dept, adm_cond, dise_dor_no, dise_dor_name, diag_time });
            dgvDiagnose.Dock = DockStyle.Fill;
            dgvDiagnose.Location = new System.Drawing.Point(0, 0);
            dgvDiagnose.Name = "dgvDiagnose";
            dgvDiagnose.RowHeadersWidth = 51;
            dgvDiagnose.RowTemplate.Height = 30;
            dgvDiagnose.Size = new System.Drawing.Size(1267, 263);
            dgvDiagnose.TabIndex = 0;
            // 
            // diag_type_name
            // 
            diag_type_name.DataPropertyName = "diag_type_name";
            diag_type_name.FillWeight = 110F;
            diag_type_name.HeaderText = "诊断类别";
            diag_type_name.MinimumWidth = 110;
            diag_type_name.Name = "diag_type_name";
            diag_type_name.Width = 110;
            // 
            // maindiag_flag
            // 
            maindiag_flag.DataPropertyName = "maindiag_flag";
            maindiag_flag.FillWeight = 75F;
            maindiag_flag.HeaderText = "主诊断";
            maindiag_flag.MinimumWidth = 75;
            maindiag_flag.Name = "maindiag_flag";
            maindiag_flag.Resizable = DataGridViewTriState.True;
            maindiag_flag.SortMode = DataGridViewColumnSortMode.Automatic;
            maindiag_flag.Width = 80;
            // 
            // diag_srt_no
            // 
            diag_srt_no.DataPropertyName = "diag_srt_no";
            diag_srt_no.FillWeight = 60F;
            diag_srt_no.HeaderText = "序号";
            diag_srt_no.MinimumWidth = 60;
            diag_srt_no.Name = "diag_srt_no";
            diag_srt_no.Width = 65;
            // 
            // diag_name
            // 
            diag_name.DataPropertyName = "diag_name";
            diag_name.FillWeight = 120F;
            diag_name.HeaderText = "诊断名称";
            diag_name.MinimumWidth = 120;
            diag_name.Name = "diag_name";
            diag_name.Width = 120;
            // 
            // diag_code
            // 
            diag_code.DataPropertyName = "diag_code";
            diag_code.FillWeight = 120F;
            diag_code.HeaderText = "诊断编码";
            diag_code.MinimumWidth = 120;
            diag_code.Name = "diag_code";
            diag_code.Width = 120;
            // 
            // diag_dept
            // 
            diag_dept.DataPropertyName = "diag_dept";
            diag_dept.FillWeight = 120F;
            diag_dept.HeaderText = "就诊科室";
            diag_dept.MinimumWidth = 120;
            diag_dept.Name = "diag_dept";
            diag_dept.Width = 120;
            // 
            // adm_cond
            // 
            adm_cond.DataPropertyName = "adm_cond";
            adm_cond.FillWeight = 120F;
            adm_cond.HeaderText = "入院病情";
            adm_cond.MinimumWidth = 120;
            adm_cond.Name = "adm_cond";
            adm_cond.Width = 120;
            // 
            // dise_dor_no
            // 
            dise_dor_no.DataPropertyName = "dise_dor_no";
            dise_dor_no.FillWeight = 140F;
            dise_dor_no.HeaderText = "医保医师编号";
            dise_dor_no.MinimumWidth = 140;
            dise_dor_no.Name = "dise_dor_no";
            dise_dor_no.Width = 140;
            // 
            // dise_dor_name
            // 
            dise_dor_name.DataPropertyName = "dise_dor_name";
            dise_dor_name.HeaderText = "医生姓名";
            dise_dor_name.MinimumWidth = 100;
            dise_dor_name.Name = "dise_dor_name";
            dise_dor_name.Width = 150;
            // 
            // diag_time
            // 
            diag_time.DataPropertyName = "diag_time";
            diag_time.FillWeight = 180F;
            diag_time.HeaderText = "诊断时间";
            diag_time.MinimumWidth = 180;
            diag_time.Name = "diag_time";
            diag_time.Width = 180;
            // 
            // pnlBottom
            // 
            pnlBottom.Controls.Add(dgvDiagnose);
            pnlBottom.Controls.Add(pnlFooter);
            pnlBottom.Location = new System.Drawing.Point(0, 315);
            pnlBottom.Name = "pnlBottom";
            pnlBottom.Size = new System.Drawing.Size(1267, 326);
            pnlBottom.TabIndex = 13;
            // 
            // pnlCenter
            // 
            pnlCenter.BackColor = SystemColors.Window;
            pnlCenter.Controls.Add(chkEmergency);
            pnlCenter.Controls.Add(cbxAccountPay);
            pnlCenter.Controls.Add(Chk_RelTtpFlag);
            pnlCenter.Controls.Add(chkDanger);
            pnlCenter.Controls.Add(Chk_TraumaFlag);
            pnlCenter.Controls.Add(dblkcbxExitway);
            pnlCenter.Controls.Add(label8);
            pnlCenter.Controls.Add(dblkcbxSettelmentWay);
            pnlCenter.Controls.Add(dblkcbxDisease);
            pnlCenter.Controls.Add(dblkcbxMedicalType);
            pnlCenter.Controls.Add(dblkcbxInsuranceType);
            pnlCenter.Controls.Add(label4);
            pnlCenter.Controls.Add(label3);
            pnlCenter.Controls.Add(label2);
            pnlCenter.Controls.Add(label1);
            pnlCenter.ForeColor = SystemColors.ActiveCaptionText;
            pnlCenter.Location = new System.Drawing.Point(0, 144);
            pnlCenter.Name = "pnlCenter";
            pnlCenter.Size = new System.Drawing.Size(1267, 165);
            pnlCenter.TabIndex = 12;
            // 
            // chkEmergency
            // 
            chkEmergency.Cursor = System.Windows.Forms.Cursors.Hand;
            chkEmergency.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            chkEmergency.Location = new System.Drawing.Point(930, 18);
            chkEmergency.MinimumSize = new System.Drawing.Size(1, 1);
            chkEmergency.Name = "chkEmergency";
            chkEmergency.Padding = new Padding(22, 0, 0, 0);
            chkEmergency.Size = new System.Drawing.Size(86, 29);
            chkEmergency.TabIndex = 67;
            chkEmergency.Text = "急诊";
            chkEmergency.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // cbxAccountPay
            // 
            cbxAccountPay.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            cbxAccountPay.Checked = true;
            cbxAccountPay.Cursor = System.Windows.Forms.Cursors.Hand;
            cbxAccountPay.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            cbxAccountPay.Location = new System.Drawing.Point(1086, 18);
            cbxAccountPay.MinimumSize = new System.Drawing.Size(1, 1);
            cbxAccountPay.Name = "cbxAccountPay";
            cbxAccountPay.Padding = new Padding(22, 0, 0, 0);
            cbxAccountPay.Size = new System.Drawing.Size(128, 29);
            cbxAccountPay.TabIndex = 66;
            cbxAccountPay.Text = "账户支付";
            cbxAccountPay.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // Chk_RelTtpFlag
            // 
            Chk_RelTtpFlag.Cursor = System.Windows.Forms.Cursors.Hand;
            Chk_RelTtpFlag.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            Chk_RelTtpFlag.Location = new System.Drawing.Point(1086, 67);
            Chk_RelTtpFlag.MinimumSize = new System.Drawing.Size(1, 1);
            Chk_RelTtpFlag.Name = "Chk_RelTtpFlag";
            Chk_RelTtpFlag.Padding = new Padding(22, 0, 0, 0);
            Chk_RelTtpFlag.Size = new System.Drawing.Size(128, 29);
            Chk_RelTtpFlag.TabIndex = 65;
            Chk_RelTtpFlag.Text = "涉及第三方";
            Chk_RelTtpFlag.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // chkDanger
            // 
            chkDanger.Cursor = System.Windows.Forms.Cursors.Hand;
            chkDanger.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            chkDanger.Location = new System.Drawing.Point(930, 116);
            chkDanger.MinimumSize = new System.Drawing.Size(1, 1);
            chkDanger.Name = "chkDanger";
            chkDanger.Padding = new Padding(22, 0, 0, 0);
            chkDanger.Size = new System.Drawing.Size(139, 29);
            chkDanger.TabIndex = 64;
            chkDanger.Text = "危重患者";
            chkDanger.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // Chk_TraumaFlag
            // 
            Chk_TraumaFlag.Cursor = System.Windows.Forms.Cursors.Hand;
            Chk_TraumaFlag.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            Chk_TraumaFlag.Location = new System.Drawing.Point(930, 67);
            Chk_TraumaFlag.MinimumSize = new System.Drawing.Size(1, 1);
            Chk_TraumaFlag.Name = "Chk_TraumaFlag";
            Chk_TraumaFlag.Padding = new Padding(22, 0, 0, 0);
            Chk_TraumaFlag.Size = new System.Drawing.Size(102, 29);
            Chk_TraumaFlag.TabIndex = 63;
            Chk_TraumaFlag.Text = "外伤";
            Chk_TraumaFlag.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // dblkcbxExitway
            // 
            dblkcbxExitway.FormattingEnabled = true;
            dblkcbxExitway.Location = new System.Drawing.Point(588, 70);
            dblkcbxExitway.Name = "dblkcbxExitway";
            dblkcbxExitway.NullValue = "";
            dblkcbxExitway.PopupGridAutoSize = false;
            dblkcbxExitway.RowFilterVisible = false;
            dblkcbxExitway.sDisplayField = "";
            dblkcbxExitway.sDisplayMember = "";
            dblkcbxExitway.SeparatorChar = "|";
            dblkcbxExitway.Size = new System.Drawing.Size(257, 26);
            dblkcbxExitway.sKeyWords = "";
            dblkcbxExitway.sValueMember = "";
            dblkcbxExitway.TabIndex = 62;
            dblkcbxExitway.Value = "";
            dblkcbxExitway.AfterSelector += dblkcbxHospType_AfterSelector;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.ForeColor = SystemColors.InfoText;
            label8.Location = new System.Drawing.Point(492, 73);
            label8.Margin = new Padding(4, 0, 4, 0);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(89, 19);
            label8.TabIndex = 60;
            label8.Text = "离院方式";
            // 
            // dblkcbxSettelmentWay
            // 
            dblkcbxSettelmentWay.FormattingEnabled = true;
            dblkcbxSettelmentWay.Location = new System.Drawing.Point(149, 116);
            dblkcbxSettelmentWay.Name = "dblkcbxSettelmentWay";
            dblkcbxSettelmentWay.NullValue = "";
            dblkcbxSettelmentWay.PopupGridAutoSize = false;
            dblkcbxSettelmentWay.RowFilterVisible = false;
            dblkcbxSettelmentWay.sDisplayField = "";
            dblkcbxSettelmentWay.sDisplayMember = "";
            dblkcbxSettelmentWay.SeparatorChar = "|";
            dblkcbxSettelmentWay.Size = new System.Drawing.Size(257, 26);
            dblkcbxSettelmentWay.sKeyWords = "";
            dblkcbxSettelmentWay.sValueMember = "";
            dblkcbxSettelmentWay.TabIndex = 59;
            dblkcbxSettelmentWay.Value = "";
            dblkcbxSettelmentWay.AfterSelector += dblkcbxSettelmentWay_AfterSelector;
            // 
            // dblkcbxDisease
            // 
            dblkcbxDisease.FormattingEnabled = true;
            dblkcbxDisease.Location = new System.Drawing.Point(149, 67);
            dblkcbxDisease.Name = "dblkcbxDisease";
            dblkcbxDisease.NullValue = "";
            dblkcbxDisease.PopupGridAutoSize = false;
            dblkcbxDisease.RowFilterVisible = false;
            dblkcbxDisease.sDisplayField = "";
            dblkcbxDisease.sDisplayMember = "";
            dblkcbxDisease.SeparatorChar = "|";
            dblkcbxDisease.Size = new System.Drawing.Size(257, 26);
            dblkcbxDisease.sKeyWords = "";
            dblkcbxDisease.sValueMember = "";
            dblkcbxDisease.TabIndex = 58;
            dblkcbxDisease.Value = "";
            dblkcbxDisease.AfterSelector += dblkcbxDisease_AfterSelector;
            // 
            // dblkcbxMedicalType
            // 
            dblkcbxMedicalType.FormattingEnabled = true;
            dblkcbxMedicalType.Location = new System.Drawing.Point(588, 18);
            dblkcbxMedicalType.Name = "dblkcbxMedicalType";
            dblkcbxMedicalType.NullValue = "";
            dblkcbxMedicalType.PopupGridAutoSize = false;
            dblkcbxMedicalType.RowFilterVisible = false;
            dblkcbxMedicalType.sDisplayField = "";
            dblkcbxMedicalType.sDisplayMember = "";
            dblkcbxMedicalType.SeparatorChar = "|";
            dblkcbxMedicalType.Size = new System.Drawing.Size(257, 26);
            dblkcbxMedicalType.sKeyWords = "";
            dblkcbxMedicalType.sValueMember = "";
            dblkcbxMedicalType.TabIndex = 57;
            dblkcbxMedicalType.Value = "";
            dblkcbxMedicalType.AfterSelector += dblkcbxMedicalType_AfterSelector;
            // 
            // dblkcbxInsuranceType
            // 
            dblkcbxInsuranceType.FormattingEnabled = true;
            dblkcbxInsuranceType.Location = new System.Drawing.Point(149, 18);
            dblkcbxInsuranceType.Name = "dblkcbxInsuranceType";
            dblkcbxInsuranceType.NullValue = "";
            dblkcbxInsuranceType.PopupGridAutoSize = false;
            dblkcbxInsuranceType.RowFilterVisible = false;
            dblkcbxInsuranceType.sDisplayField = "";
            dblkcbxInsuranceType.sDisplayMember = "";
            dblkcbxInsuranceType.SeparatorChar = "|";
            dblkcbxInsuranceType.Size = new System.Drawing.Size(257, 26);
            dblkcbxInsuranceType.sKeyWords = "";
            dblkcbxInsuranceType.sValueMember = "";
            dblkcbxInsuranceType.TabIndex = 56;
            dblkcbxInsuranceType.Value = "";
            dblkcbxInsuranceType.AfterSelector += dblkcbxInsuranceType_AfterSelector;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.ForeColor = SystemColors.InfoText;
            label4.Location = new System.Drawing.Point(492, 21);
            label4.Margin = new Padding(4, 0, 4, 0);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(89, 19);
            label4.TabIndex = 55;
            label4.Text = "医疗类别";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.ForeColor = SystemColors.InfoText;
            label3.Location = new System.Drawing.Point(53, 119);
            label3.Margin = new Padding(4, 0, 4, 0);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(89, 19);
            label3.TabIndex = 54;
            label3.Text = "结算方式";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.ForeColor = SystemColors.InfoText;
            label2.Location = new System.Drawing.Point(53, 70);
            label2.Margin = new Padding(4, 0, 4, 0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(89, 19);
            label2.TabIndex = 53;
            label2.Text = "病种名称\r\n";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.ForeColor = SystemColors.InfoText;
            label1.Location = new System.Drawing.Point(53, 21);
            label1.Margin = new Padding(4, 0, 4, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(89, 19);
            label1.TabIndex = 52;
            label1.Text = "险种类型";
            // 
            // InpatientRegistration
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            ClientSize = new System.Drawing.Size(1267, 641);
            Controls.Add(pnlBottom);
            Controls.Add(pnlCenter);
            Controls.Add(pnlHeader);
            Font = new System.Drawing.Font("新宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Margin = new Padding(4);
            Name = "InpatientRegistration";
            Text = "医保登记";
            Load += InpatientRegistration_Load;
            pnlHeader.ResumeLayout(false);
            grpHeader.ResumeLayout(false);
            pnlFooter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dgvDiagnose).EndInit();
            pnlBottom.ResumeLayout(false);
            pnlCenter.ResumeLayout(false);
            pnlCenter.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        private Sunny.UI.UIGroupBox grpHeader;
        public DBLookupCombox dblkcbxInsuranceType;
        public DBLookupCombox dblkcbxMedicalType;
        public DBLookupCombox dblkcbxDisease;
        private Panel pnlHeader;
        private Panel pnlFooter;
        private Button button2;
        private Button button1;
        private DataGridView dgvDiagnose;
        public DBLookupCombox dblkcbxSettelmentWay;
        private Panel pnlBottom;
        private Sunny.UI.UIButton uiButton1;
        private Sunny.UI.UILabel uiLabel20;
        public Sunny.UI.UICheckBox Chk_TraumaFlag;
        public Sunny.UI.UICheckBox Chk_RelTtpFlag;
        public Sunny.UI.UICheckBox chkDanger;
        public Sunny.UI.UICheckBox cbxAccountPay;
        private Sunny.UI.UITextBox txtName;
        private Sunny.UI.UILabel uiLabel1;
        public Sunny.UI.UICheckBox chkEmergency;
        private Sunny.UI.UITextBox txtAge;
        private Sunny.UI.UILabel uiLabel4;
        private Sunny.UI.UILabel lbAge;
        private Sunny.UI.UILabel lb1;
        private Sunny.UI.UITextBox txtPsnNO;
        private Sunny.UI.UITextBox txtCorp;
        private Sunny.UI.UILabel uiLabel27;
        private Sunny.UI.UILabel uiLabel28;
        private Sunny.UI.UITextBox txtPsnType;
        private Sunny.UI.UITextBox txtCertNO;
        private Sunny.UI.UITextBox txtAdmvs;
        private Sunny.UI.UITextBox txtCertType;
        private Sunny.UI.UILabel uiLabel3;
        private Sunny.UI.UILabel uiLabel25;
        private Sunny.UI.UILabel uiLabel2;
        private Sunny.UI.UILabel uiLabel26;
        private Sunny.UI.UITextBox txtBalc;
        private Sunny.UI.UITextBox txtGend;
        private Sunny.UI.UITextBox txtBirthDay;
        private Sunny.UI.UILabel uiLabel21;
        private DataGridViewTextBoxColumn diag_type_name;
        private DataGridViewCheckBoxColumn maindiag_flag;
        private DataGridViewTextBoxColumn diag_srt_no;
        private DataGridViewTextBoxColumn diag_name;
        private DataGridViewTextBoxColumn diag_code;
        private DataGridViewTextBoxColumn diag_dept;
        private DataGridViewTextBoxColumn adm_cond;
        private DataGridViewTextBoxColumn dise_dor_no;
        private DataGridViewTextBoxColumn dise_dor_name;
        private DataGridViewTextBoxColumn diag_time;
        private Panel pnlCenter;
        private Label label3;
        private Label label2;
        private Label label1;
        private Label label4;
        private Sunny.UI.UITextBox txtInsuType;
        private Label label8;
        public DBLookupCombox dblkcbxExitway;
    }
}
