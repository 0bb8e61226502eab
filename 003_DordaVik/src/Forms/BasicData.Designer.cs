using System.Drawing;
using System.Windows.Forms;
using Sunny.UI;

namespace DordaVik.Forms
{
    partial class BasicData
    {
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
            components = new System.ComponentModel.Container();
            tabControl1 = new TabControl();
            tabPage1 = new TabPage();
            tabPage2 = new TabPage();
            panel1 = new Panel();
            panel2 = new Panel();
            panel3 = new Panel();
            panel5 = new Panel();
            panel6 = new Panel();
            panel7 = new Panel();
            uiPanel3 = new UIPanel();
            uiSplitContainer1 = new UISplitContainer();
            rbgDirecType = new UIRadioButtonGroup();
            uiGroupBox1 = new UIGroupBox();
            tbVer = new UITextBox();
            rbSingleDown = new UIRadioButton();
            rbAutoDown = new UIRadioButton();
            btnDownload = new UIButton();
            uiGroupBox5 = new UIGroupBox();
            tbDicType = new UITextBox();
            tbDicDate = new UITextBox();
            uiGroupBox2 = new UIGroupBox();
            tbDirectoryCode = new UITextBox();
            tbDircetoryName = new UITextBox();
            btnQuery = new UIButton();
            btAddDir = new UIButton();
            btEditDir = new UIButton();
            uiGroupBox3 = new UIGroupBox();
            TexDate = new UITextBox();
            TexDQYS = new UITextBox();
            TexBYSJL = new UITextBox();
            TexYYMC = new UITextBox();
            uiProcessBar1 = new UIProcessBar();
            btnExit = new UIButton();
            dgvDirectoy = new UIDataGridView();
            cmsUpdateInsuDir = new UIContextMenuStrip();
            limitPriceUpdate = new ToolStripMenuItem();
            toolStripSeparator2 = new ToolStripSeparator();
            pgDownload = new UIPagination();
            rbgDirecType_C = new UIRadioButtonGroup();
            rbAll = new UIRadioButton();
            rbMaped = new UIRadioButton();
            rbNoMaped = new UIRadioButton();
            tbHISDirectoryFilter = new UITextBox();
            txtSpecFilter = new UITextBox();
            uiTextBox1 = new UITextBox();
            btnQueryHISDirectory = new UIButton();
            btnExport = new UIButton();
            btnUpShip = new UIButton();
            btnCancelUpShip = new UIButton();
            uiButton1 = new UIButton();
            tbCenterDirectoryFilter = new UITextBox();
            tbInsuCode = new UITextBox();
            tbApprovalNO = new UITextBox();
            tbManufacturer = new UITextBox();
            tbDosageForm = new UITextBox();
            tbSpecifications = new UITextBox();
            btnQueryCenterDirectory = new UIButton();
            LabExplain = new UILabel();
            dgvHISDirectory = new UIDataGridView();
            cmsMapping = new UIContextMenuStrip();
            tsmiMapping = new ToolStripMenuItem();
            tsmiCancleMapping = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            ToolStripMenuItem_Upload = new ToolStripMenuItem();
            ToolStripMenuItem_CancelUpload = new ToolStripMenuItem();
            batchUpdateCategory = new ToolStripMenuItem();
            pgHISDirect = new UIPagination();
            dgvCenterDirectory = new UIDataGridView();
            pgCenterDirect = new UIPagination();
            ((System.ComponentModel.ISupportInitialize)dgvDirectoy).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dgvHISDirectory).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dgvCenterDirectory).BeginInit();
            ((System.ComponentModel.ISupportInitialize)uiSplitContainer1).BeginInit();
            tabControl1.SuspendLayout();
            SuspendLayout();
            //
            // tabPage1 医保目录：类型、下载、字典、查询条件、中心查询条件
            //
            rbgDirecType.Items.AddRange(new object[] { "西药中成药", "医疗服务项目", "医用耗材", "疾病与诊断", "手术操作", "门诊慢特病种", "按病种付费病种",
                "日间手术病种", "医保字典", "中药饮片", "医疗机构制剂", "肿瘤形态学", "中医疾病", "中医证候", "民族药品", "医保目录", "医疗目录与医保目录匹配",
                "医药机构目录匹配", "医保目录限价", "医保目录先自付比例", "医疗机构信息" });
            rbgDirecType.Location = new Point(5, 5);
            rbgDirecType.Size = new Size(560, 195);
            rbgDirecType.Text = "目录类型";
            uiGroupBox1.Location = new Point(570, 5);
            uiGroupBox1.Size = new Size(170, 145);
            uiGroupBox1.Text = "目录下载";
            addLabel(uiGroupBox1, "版本号", 8, 26);
            place(tbVer, 60, 22, 100);
            rbSingleDown.Location = new Point(8, 52);
            rbSingleDown.Size = new Size(75, 24);
            rbSingleDown.Text = "单次";
            rbAutoDown.Location = new Point(85, 52);
            rbAutoDown.Size = new Size(75, 24);
            rbAutoDown.Text = "自动";
            btnDownload.Location = new Point(8, 84);
            btnDownload.Size = new Size(152, 30);
            btnDownload.Text = "下 载";
            uiGroupBox1.Controls.AddRange(new Control[] { tbVer, rbSingleDown, rbAutoDown, btnDownload });
            uiGroupBox5.Location = new Point(745, 5);
            uiGroupBox5.Size = new Size(170, 145);
            uiGroupBox5.Text = "字典下载";
            addLabel(uiGroupBox5, "字典类型", 8, 26);
            place(tbDicType, 8, 46, 152);
            addLabel(uiGroupBox5, "日期", 8, 78);
            place(tbDicDate, 8, 98, 152);
            uiGroupBox5.Controls.AddRange(new Control[] { tbDicType, tbDicDate });
            uiGroupBox2.Location = new Point(920, 5);
            uiGroupBox2.Size = new Size(200, 145);
            uiGroupBox2.Text = "目录查询";
            addLabel(uiGroupBox2, "编码", 8, 26);
            place(tbDirectoryCode, 50, 22, 140);
            addLabel(uiGroupBox2, "名称", 8, 58);
            place(tbDircetoryName, 50, 50, 140);
            btnQuery.Location = new Point(8, 80);
            btnQuery.Size = new Size(182, 26);
            btnQuery.Text = "查 询";
            btAddDir.Location = new Point(8, 110);
            btAddDir.Size = new Size(88, 26);
            btAddDir.Text = "新 增";
            btEditDir.Location = new Point(102, 110);
            btEditDir.Size = new Size(88, 26);
            btEditDir.Text = "修 改";
            uiGroupBox2.Controls.AddRange(new Control[] { tbDirectoryCode, tbDircetoryName, btnQuery, btAddDir, btEditDir });
            uiGroupBox3.Location = new Point(1125, 5);
            uiGroupBox3.Size = new Size(150, 175);
            uiGroupBox3.Text = "中心查询条件";
            place(TexDate, 8, 24, 134);
            TexDate.Text = "输入日期 2021-01-01";
            place(TexDQYS, 8, 58, 134);
            TexDQYS.Text = "当前页数";
            place(TexBYSJL, 8, 92, 134);
            TexBYSJL.Text = "本页数据量";
            place(TexYYMC, 8, 126, 134);
            TexYYMC.Text = "输入医院名称模糊查找";
            uiGroupBox3.Controls.AddRange(new Control[] { TexDate, TexDQYS, TexBYSJL, TexYYMC });
            uiProcessBar1.Location = new Point(570, 158);
            uiProcessBar1.Size = new Size(550, 22);
            btnExit.Dock = DockStyle.Right;
            btnExit.Width = 90;
            btnExit.Text = "退 出";
            panel1.Controls.AddRange(new Control[] { rbgDirecType, uiGroupBox1, uiGroupBox5, uiGroupBox2, uiGroupBox3, uiProcessBar1 });
            panel1.Dock = DockStyle.Top;
            panel1.Height = 205;
            cmsUpdateInsuDir.Items.AddRange(new ToolStripItem[] { limitPriceUpdate, toolStripSeparator2 });
            limitPriceUpdate.Text = "限价及先自付比例";
            setGrid(dgvDirectoy);
            dgvDirectoy.ContextMenuStrip = cmsUpdateInsuDir;
            pgDownload.Dock = DockStyle.Fill;
            panel2.Controls.Add(pgDownload);
            panel2.Controls.Add(btnExit);
            panel2.Dock = DockStyle.Bottom;
            panel2.Height = 34;
            tabPage1.Controls.Add(dgvDirectoy);
            tabPage1.Controls.Add(panel2);
            tabPage1.Controls.Add(panel1);
            tabPage1.Text = "医保目录";
            //
            // tabPage2 HIS目录与医保目录对照
            //
            rbgDirecType_C.Items.AddRange(new object[] { "药品", "诊疗", "耗材" });
            rbgDirecType_C.Location = new Point(5, 2);
            rbgDirecType_C.Size = new Size(250, 50);
            rbgDirecType_C.Text = "目录类别";
            rbAll.Location = new Point(5, 12);
            rbAll.Size = new Size(60, 24);
            rbAll.Text = "全部";
            rbMaped.Location = new Point(70, 12);
            rbMaped.Size = new Size(75, 24);
            rbMaped.Text = "已对照";
            rbNoMaped.Location = new Point(150, 12);
            rbNoMaped.Size = new Size(75, 24);
            rbNoMaped.Text = "未对照";
            uiPanel3.Controls.AddRange(new Control[] { rbAll, rbMaped, rbNoMaped });
            uiPanel3.Location = new Point(260, 6);
            uiPanel3.Size = new Size(230, 44);
            addLabel(panel3, "HIS项目", 495, 20);
            place(tbHISDirectoryFilter, 555, 16, 120);
            addLabel(panel3, "规格", 680, 20);
            place(txtSpecFilter, 715, 16, 90);
            uiTextBox1.Visible = false;
            btnQueryHISDirectory.Location = new Point(815, 12);
            btnQueryHISDirectory.Size = new Size(80, 30);
            btnQueryHISDirectory.Text = "查询HIS";
            btnExport.Location = new Point(900, 12);
            btnExport.Size = new Size(70, 30);
            btnExport.Text = "导出";
            btnUpShip.Location = new Point(975, 12);
            btnUpShip.Size = new Size(90, 30);
            btnUpShip.Text = "全部上传";
            btnCancelUpShip.Location = new Point(1070, 12);
            btnCancelUpShip.Size = new Size(90, 30);
            btnCancelUpShip.Text = "全部撤销";
            uiButton1.Location = new Point(1165, 12);
            uiButton1.Size = new Size(70, 30);
            uiButton1.Text = "退出";
            panel3.Controls.AddRange(new Control[] { rbgDirecType_C, uiPanel3, tbHISDirectoryFilter, txtSpecFilter, uiTextBox1, btnQueryHISDirectory,
                btnExport, btnUpShip, btnCancelUpShip, uiButton1 });
            panel3.Dock = DockStyle.Top;
            panel3.Height = 56;
            addLabel(panel7, "医保名称", 5, 12);
            place(tbCenterDirectoryFilter, 65, 8, 120);
            addLabel(panel7, "编码", 190, 12);
            place(tbInsuCode, 225, 8, 110);
            addLabel(panel7, "批准文号", 340, 12);
            place(tbApprovalNO, 400, 8, 100);
            addLabel(panel7, "厂家", 505, 12);
            place(tbManufacturer, 540, 8, 100);
            addLabel(panel7, "剂型", 645, 12);
            place(tbDosageForm, 680, 8, 70);
            addLabel(panel7, "规格", 755, 12);
            place(tbSpecifications, 790, 8, 80);
            btnQueryCenterDirectory.Location = new Point(880, 5);
            btnQueryCenterDirectory.Size = new Size(90, 30);
            btnQueryCenterDirectory.Text = "查询医保";
            LabExplain.AutoSize = true;
            LabExplain.ForeColor = Color.Red;
            LabExplain.Location = new Point(980, 12);
            panel7.Controls.AddRange(new Control[] { tbCenterDirectoryFilter, tbInsuCode, tbApprovalNO, tbManufacturer, tbDosageForm, tbSpecifications,
                btnQueryCenterDirectory, LabExplain });
            panel7.Dock = DockStyle.Top;
            panel7.Height = 40;
            cmsMapping.Items.AddRange(new ToolStripItem[] { tsmiMapping, tsmiCancleMapping, toolStripSeparator1, ToolStripMenuItem_Upload,
                ToolStripMenuItem_CancelUpload, batchUpdateCategory });
            tsmiMapping.Text = "对照";
            tsmiCancleMapping.Text = "取消对照";
            ToolStripMenuItem_Upload.Text = "上传对照";
            ToolStripMenuItem_CancelUpload.Text = "撤销上传";
            batchUpdateCategory.Text = "更新收费等级";
            setGrid(dgvHISDirectory);
            dgvHISDirectory.ContextMenuStrip = cmsMapping;
            pgHISDirect.Dock = DockStyle.Fill;
            panel5.Controls.Add(pgHISDirect);
            panel5.Dock = DockStyle.Bottom;
            panel5.Height = 34;
            setGrid(dgvCenterDirectory);
            pgCenterDirect.Dock = DockStyle.Fill;
            panel6.Controls.Add(pgCenterDirect);
            panel6.Dock = DockStyle.Bottom;
            panel6.Height = 34;
            uiSplitContainer1.Dock = DockStyle.Fill;
            uiSplitContainer1.Panel1.Controls.Add(dgvHISDirectory);
            uiSplitContainer1.Panel1.Controls.Add(panel5);
            uiSplitContainer1.Panel2.Controls.Add(dgvCenterDirectory);
            uiSplitContainer1.Panel2.Controls.Add(panel6);
            uiSplitContainer1.Size = new Size(1272, 600);
            uiSplitContainer1.SplitterDistance = 635;
            tabPage2.Controls.Add(uiSplitContainer1);
            tabPage2.Controls.Add(panel7);
            tabPage2.Controls.Add(panel3);
            tabPage2.Text = "HIS目录对照";
            //
            // 事件
            //
            btnDownload.Click += new System.EventHandler(btnDownload_Click);
            btnQuery.Click += new System.EventHandler(btnQuery_Click);
            btAddDir.Click += new System.EventHandler(btAddDir_Click);
            btEditDir.Click += new System.EventHandler(btEditDir_Click);
            btnExit.Click += new System.EventHandler(btnExit_Click);
            uiButton1.Click += new System.EventHandler(uiButton1_Click);
            btnQueryHISDirectory.Click += new System.EventHandler(btnQueryHISDirectory_Click);
            btnQueryCenterDirectory.Click += new System.EventHandler(btnQueryCenterDirectory_Click);
            btnExport.Click += new System.EventHandler(btnExport_Click);
            btnUpShip.Click += new System.EventHandler(btnUpShip_Click);
            btnCancelUpShip.Click += new System.EventHandler(btnCancelUpShip_Click);
            pgHISDirect.PageChanged += new UIPagination.OnPageChangeEventHandler(pgHISDirect_PageChanged);
            rbgDirecType_C.ValueChanged += new UIRadioButtonGroup.OnValueChanged(rbgDirecType_C_ValueChanged);
            rbAll.ValueChanged += new UIRadioButton.OnValueChanged(rbAll_ValueChanged);
            rbMaped.CheckedChanged += new System.EventHandler(rbMaped_CheckedChanged);
            rbNoMaped.CheckedChanged += new System.EventHandler(rbNoMaped_CheckedChanged);
            tsmiMapping.Click += new System.EventHandler(tsmiMapping_Click);
            tsmiCancleMapping.Click += new System.EventHandler(toolStripMenuItem2_Click);
            ToolStripMenuItem_Upload.Click += new System.EventHandler(ToolStripMenuItem_Upload_Click);
            ToolStripMenuItem_CancelUpload.Click += new System.EventHandler(ToolStripMenuItem_CancelUpload_Click);
            batchUpdateCategory.Click += new System.EventHandler(batchUpdateCategory_Click);
            limitPriceUpdate.Click += new System.EventHandler(limitPriceUpdate_Click);
            dgvDirectoy.RowPostPaint += new DataGridViewRowPostPaintEventHandler(dgvDirectoy_RowPostPaint);
            dgvDirectoy.CellDoubleClick += new DataGridViewCellEventHandler(dgvDirectoy_CellDoubleClick);
            dgvDirectoy.CellContentClick += new DataGridViewCellEventHandler(dgvDirectoy_CellContentClick);
            dgvHISDirectory.DoubleClick += new System.EventHandler(dgvHISDirectory_DoubleClick);
            dgvHISDirectory.RowStateChanged += new DataGridViewRowStateChangedEventHandler(dgvHISDirectory_RowStateChanged);
            dgvCenterDirectory.RowStateChanged += new DataGridViewRowStateChangedEventHandler(dgvCenterDirectory_RowStateChanged);
            Load += new System.EventHandler(Form1_Load);
            //
            // BasicData
            //
            tabControl1.Controls.Add(tabPage1);
            tabControl1.Controls.Add(tabPage2);
            tabControl1.Dock = DockStyle.Fill;
            ClientSize = new Size(1280, 760);
            Controls.Add(tabControl1);
            Text = "医保基础数据";
            ((System.ComponentModel.ISupportInitialize)dgvDirectoy).EndInit();
            ((System.ComponentModel.ISupportInitialize)dgvHISDirectory).EndInit();
            ((System.ComponentModel.ISupportInitialize)dgvCenterDirectory).EndInit();
            ((System.ComponentModel.ISupportInitialize)uiSplitContainer1).EndInit();
            tabControl1.ResumeLayout(false);
            ResumeLayout(false);
        }

        private static void addLabel(Control parent, string text, int x, int y)
        {
            parent.Controls.Add(new Label { Text = text, Location = new Point(x, y), AutoSize = true });
        }

        private static void place(TextBox textBox, int x, int y, int width)
        {
            textBox.Location = new Point(x, y);
            textBox.Size = new Size(width, 24);
        }

        private static void setGrid(DataGridView dgv)
        {
            dgv.AllowUserToAddRows = false;
            dgv.Dock = DockStyle.Fill;
            dgv.MultiSelect = false;
            dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        #endregion
    }
}
