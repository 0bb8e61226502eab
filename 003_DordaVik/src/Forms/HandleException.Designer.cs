using System.Drawing;
using System.Windows.Forms;
using DordaVik.Business;
using DordaVik.FormSetter;
using DordaVik.Helper;
using Sunny.UI;

namespace DordaVik.Forms
{
    partial class HandleException
    {
        private System.ComponentModel.IContainer components = null;
        private CenterBusiness cBus = new CenterBusiness();
        private MIIrisServices mIS = new MIIrisServices();
        private InvokeHelper invoker = new InvokeHelper();

        public HandleException()
        {
            InitializeComponent();
            new GridViewSetter().SetHeaderTextOfSettlList(dgvSettlRecord);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            tabControl1 = new TabControl();
            tabPage1 = new TabPage();
            tabPage2 = new TabPage();
            tabPage3 = new TabPage();
            tabPage4 = new TabPage();
            dgvSettlRecord = new UIDataGridView();
            btCancleSettl = new UIButton();
            dpST_Log = new DateTimePicker();
            dpED_Log = new DateTimePicker();
            tbPsnNO = new UITextBox();
            tbTransNO = new UITextBox();
            tbCBD_Log = new UITextBox();
            btnQueryLog = new UIButton();
            btnReverseByLog = new UIButton();
            dgvLog = new UIDataGridView();
            tbCBD_Hand = new UITextBox();
            Chk_DealNo = new CheckBox();
            tb_DealNo = new UITextBox();
            btPatInfo_ex = new UIButton();
            btnPatInfoShow = new UIButton();
            rtbInparam = new RichTextBox();
            dpST_OutPatReg = new DateTimePicker();
            dpED_OutPatReg = new DateTimePicker();
            tbOutPatName = new UITextBox();
            tbOutPatRegID = new UITextBox();
            tbOutPatPsnNO = new UITextBox();
            btnQueryOutPatReg = new UIButton();
            dgvOutPatReg = new UIDataGridView();
            ((System.ComponentModel.ISupportInitialize)dgvSettlRecord).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dgvLog).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dgvOutPatReg).BeginInit();
            tabControl1.SuspendLayout();
            SuspendLayout();
            // 交易撤销
            btCancleSettl.Location = new Point(10, 8);
            btCancleSettl.Size = new Size(120, 30);
            btCancleSettl.Text = "撤销结算";
            btCancleSettl.Click += new System.EventHandler(btCancleSettl_Click);
            setGrid(dgvSettlRecord);
            tabPage1.Controls.Add(dgvSettlRecord);
            tabPage1.Controls.Add(btCancleSettl);
            tabPage1.Text = "交易撤销";
            // 根据日志冲正
            addLabel(tabPage2, "交易日期", 10, 12);
            setDate(dpST_Log, 80, 8, "yyyy-MM-dd");
            setDate(dpED_Log, 200, 8, "yyyy-MM-dd");
            addLabel(tabPage2, "人员编号", 330, 12);
            setText(tbPsnNO, 400, 8, 130);
            addLabel(tabPage2, "交易编号", 545, 12);
            setText(tbTransNO, 615, 8, 80);
            addLabel(tabPage2, "参保地", 710, 12);
            setText(tbCBD_Log, 770, 8, 90);
            btnQueryLog.Location = new Point(875, 6);
            btnQueryLog.Size = new Size(80, 30);
            btnQueryLog.Text = "查询";
            btnQueryLog.Click += new System.EventHandler(btnQueryLog_Click);
            btnReverseByLog.Location = new Point(965, 6);
            btnReverseByLog.Size = new Size(80, 30);
            btnReverseByLog.Text = "冲正";
            btnReverseByLog.Click += new System.EventHandler(btnReverseByLog_Click);
            setGrid(dgvLog);
            tabPage2.Controls.AddRange(new Control[] { dgvLog, dpST_Log, dpED_Log, tbPsnNO, tbTransNO, tbCBD_Log, btnQueryLog, btnReverseByLog });
            tabPage2.Text = "根据日志冲正";
            // 人工交易调用
            addLabel(tabPage3, "参保地", 10, 12);
            setText(tbCBD_Hand, 70, 8, 100);
            Chk_DealNo.Location = new Point(190, 10);
            Chk_DealNo.Size = new Size(80, 24);
            Chk_DealNo.Text = "交易号";
            setText(tb_DealNo, 270, 8, 80);
            btPatInfo_ex.Location = new Point(370, 6);
            btPatInfo_ex.Size = new Size(100, 30);
            btPatInfo_ex.Text = "入参示例";
            btPatInfo_ex.Click += new System.EventHandler(btPatInfo_ex_Click);
            btnPatInfoShow.Location = new Point(480, 6);
            btnPatInfoShow.Size = new Size(100, 30);
            btnPatInfoShow.Text = "调用交易";
            btnPatInfoShow.Click += new System.EventHandler(btnPatInfoShow_Click);
            rtbInparam.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            rtbInparam.Location = new Point(10, 46);
            rtbInparam.Size = new Size(1050, 500);
            tabPage3.Controls.AddRange(new Control[] { tbCBD_Hand, Chk_DealNo, tb_DealNo, btPatInfo_ex, btnPatInfoShow, rtbInparam });
            tabPage3.Text = "人工交易调用";
            // 门诊挂号查询
            addLabel(tabPage4, "挂号日期", 10, 12);
            setDate(dpST_OutPatReg, 80, 8, "yyyy-MM-dd");
            setDate(dpED_OutPatReg, 200, 8, "yyyy-MM-dd");
            addLabel(tabPage4, "姓名", 330, 12);
            setText(tbOutPatName, 370, 8, 90);
            addLabel(tabPage4, "登记号", 475, 12);
            setText(tbOutPatRegID, 530, 8, 130);
            addLabel(tabPage4, "人员编号", 675, 12);
            setText(tbOutPatPsnNO, 745, 8, 130);
            btnQueryOutPatReg.Location = new Point(890, 6);
            btnQueryOutPatReg.Size = new Size(80, 30);
            btnQueryOutPatReg.Text = "查询";
            btnQueryOutPatReg.Click += new System.EventHandler(btnQueryOutPatReg_Click);
            setGrid(dgvOutPatReg);
            tabPage4.Controls.AddRange(new Control[] { dgvOutPatReg, dpST_OutPatReg, dpED_OutPatReg, tbOutPatName, tbOutPatRegID, tbOutPatPsnNO, btnQueryOutPatReg });
            tabPage4.Text = "门诊挂号查询";
            tabControl1.Controls.AddRange(new Control[] { tabPage1, tabPage2, tabPage3, tabPage4 });
            tabControl1.Dock = DockStyle.Fill;
            ClientSize = new Size(1080, 600);
            Controls.Add(tabControl1);
            StartPosition = FormStartPosition.CenterParent;
            Text = "医保异常处理";
            Load += new System.EventHandler(HandleException_Load);
            ((System.ComponentModel.ISupportInitialize)dgvSettlRecord).EndInit();
            ((System.ComponentModel.ISupportInitialize)dgvLog).EndInit();
            ((System.ComponentModel.ISupportInitialize)dgvOutPatReg).EndInit();
            tabControl1.ResumeLayout(false);
            ResumeLayout(false);
        }

        private static void addLabel(Control parent, string text, int x, int y)
        {
            parent.Controls.Add(new Label { Text = text, Location = new Point(x, y), AutoSize = true });
        }

        private static void setText(TextBox textBox, int x, int y, int width)
        {
            textBox.Location = new Point(x, y);
            textBox.Size = new Size(width, 24);
        }

        private static void setDate(DateTimePicker picker, int x, int y, string format)
        {
            picker.Format = DateTimePickerFormat.Custom;
            picker.CustomFormat = format;
            picker.Location = new Point(x, y);
            picker.Size = new Size(115, 24);
        }

        private static void setGrid(DataGridView dgv)
        {
            dgv.AllowUserToAddRows = false;
            dgv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dgv.Location = new Point(10, 46);
            dgv.MultiSelect = false;
            dgv.ReadOnly = true;
            dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgv.Size = new Size(1050, 500);
        }

        #endregion

        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private TabPage tabPage4;
        private UIDataGridView dgvSettlRecord;
        private UIButton btCancleSettl;
        private DateTimePicker dpST_Log;
        private DateTimePicker dpED_Log;
        private UITextBox tbPsnNO;
        private UITextBox tbTransNO;
        private UITextBox tbCBD_Log;
        private UIButton btnQueryLog;
        private UIButton btnReverseByLog;
        private UIDataGridView dgvLog;
        private UITextBox tbCBD_Hand;
        private CheckBox Chk_DealNo;
        private UITextBox tb_DealNo;
        private UIButton btPatInfo_ex;
        private UIButton btnPatInfoShow;
        private RichTextBox rtbInparam;
        private DateTimePicker dpST_OutPatReg;
        private DateTimePicker dpED_OutPatReg;
        private UITextBox tbOutPatName;
        private UITextBox tbOutPatRegID;
        private UITextBox tbOutPatPsnNO;
        private UIButton btnQueryOutPatReg;
        private UIDataGridView dgvOutPatReg;
    }
}
