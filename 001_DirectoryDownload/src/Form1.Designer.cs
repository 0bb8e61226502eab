using System.Drawing;
using System.Windows.Forms;
using Sunny.UI;

namespace DirectoryDownload
{
    partial class Form1
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.tabPage2 = new TabPage();
            this.tabPage3 = new TabPage();
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.panel3 = new Panel();
            this.panel4 = new Panel();
            this.panel5 = new Panel();
            this.panel6 = new Panel();
            this.panel7 = new Panel();
            this.uiPanel1 = new UIPanel();
            this.uiPanel2 = new UIPanel();
            this.uiPanel3 = new UIPanel();
            this.uiGroupBox1 = new UIGroupBox();
            this.uiGroupBox2 = new UIGroupBox();
            this.uiGroupBox3 = new UIGroupBox();
            this.uiGroupBox4 = new UIGroupBox();
            this.uiGroupBox5 = new UIGroupBox();
            this.uiSplitContainer1 = new UISplitContainer();
            this.btnQuery = new UIButton();
            this.btnDownload = new UIButton();
            this.btnQueryHISDirectory = new UIButton();
            this.btnQueryCenterDirectory = new UIButton();
            this.btnInterfceSave = new UIButton();
            this.btnInterfaceDelete = new UIButton();
            this.btnIntefaceQuery = new UIButton();
            this.btnInterfaceAdd = new UIButton();
            this.uiButton1 = new UIButton();
            this.uiButton2 = new UIButton();
            this.uiButton3 = new UIButton();
            this.tbVer = new UITextBox();
            this.tbHISDirectoryFilter = new UITextBox();
            this.tbCenterDirectoryFilter = new UITextBox();
            this.tbDircetoryName = new UITextBox();
            this.tbDirectoryCode = new UITextBox();
            this.tbInsuCode = new UITextBox();
            this.tbDicType = new UITextBox();
            this.tbDicDate = new UITextBox();
            this.rbAutoDown = new UIRadioButton();
            this.rbSingleDown = new UIRadioButton();
            this.rbAll = new UIRadioButton();
            this.rbNoMaped = new UIRadioButton();
            this.rbMaped = new UIRadioButton();
            this.rbgDirecType = new UIRadioButtonGroup();
            this.rbgDirecType_C = new UIRadioButtonGroup();
            this.rbgInterface = new UIRadioButtonGroup();
            this.cbxInterface = new UIComboBox();
            this.cbxInterface_down = new UIComboBox();
            this.pgDownload = new UIPagination();
            this.pgHISDirect = new UIPagination();
            this.pgCenterDirect = new UIPagination();
            this.uiProcessBar1 = new UIProcessBar();
            this.dgvDirectoy = new UIDataGridView();
            this.dgvInterface = new UIDataGridView();
            this.dgvCenterDirectory = new UIDataGridView();
            this.dgvHISDirectory = new UIDataGridView();
            this.cmsMapping = new UIContextMenuStrip();
            this.tsmiMapping = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.tsmiCancleMapping = new ToolStripMenuItem();
            this.测试ToolStripMenuItem = new ToolStripMenuItem();
            this.cmsUpdateAuxInfo = new UIContextMenuStrip();
            this.tsmiSingleUpdateAuxInfo = new ToolStripMenuItem();
            this.tsmiUpdateAllAuxInfo = new ToolStripMenuItem();
            this.panel7.SuspendLayout();
            this.SuspendLayout();
            //
            // tabControl1: 0 目录对照, 1 目录下载, 2 接口维护
            //
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Controls.AddRange(new Control[] { this.tabPage1, this.tabPage2, this.tabPage3 });
            this.tabPage1.Text = "目录对照";
            this.tabPage1.Controls.Add(this.panel7);
            this.tabPage1.Controls.Add(this.uiPanel3);
            this.tabPage2.Text = "目录下载";
            this.tabPage2.Controls.Add(this.panel2);
            this.tabPage2.Controls.Add(this.panel1);
            this.tabPage3.Text = "接口维护";
            this.tabPage3.Controls.Add(this.uiPanel1);
            this.tabPage3.Controls.Add(this.uiPanel2);
            //
            // uiPanel3
            //
            this.uiPanel3.Dock = DockStyle.Top;
            this.uiPanel3.Height = 64;
            this.uiPanel3.Controls.Add(this.uiGroupBox3);
            this.uiPanel3.Controls.Add(this.rbgDirecType_C);
            this.rbgDirecType_C.Text = "目录类型";
            this.rbgDirecType_C.Dock = DockStyle.Left;
            this.rbgDirecType_C.Width = 260;
            this.rbgDirecType_C.Items.AddRange(new object[] { "药品", "诊疗", "材料" });
            this.rbgDirecType_C.ValueChanged += new UIRadioButtonGroup.OnValueChanged(this.uiRadioButtonGroup1_ValueChanged);
            this.uiGroupBox3.Text = "接口 / 对照状态";
            this.uiGroupBox3.Dock = DockStyle.Left;
            this.uiGroupBox3.Width = 520;
            this.uiGroupBox3.Controls.AddRange(new Control[] { this.cbxInterface, this.rbAll, this.rbMaped, this.rbNoMaped });
            this.cbxInterface.SetBounds(10, 25, 220, 23);
            this.cbxInterface.SelectedIndexChanged += new System.EventHandler(this.cbxInterface_SelectedIndexChanged);
            this.rbAll.Text = "全部";
            this.rbAll.SetBounds(250, 25, 70, 23);
            this.rbAll.CheckedChanged += new System.EventHandler(this.uiRadioButton2_CheckedChanged);
            this.rbAll.ValueChanged += new UIRadioButton.OnValueChanged(this.rbAll_ValueChanged);
            this.rbMaped.Text = "已对照";
            this.rbMaped.SetBounds(330, 25, 80, 23);
            this.rbMaped.CheckedChanged += new System.EventHandler(this.rbMaped_CheckedChanged);
            this.rbNoMaped.Text = "未对照";
            this.rbNoMaped.SetBounds(420, 25, 80, 23);
            this.rbNoMaped.CheckedChanged += new System.EventHandler(this.rbNoMaped_CheckedChanged);
            //
            // panel7: 医院目录 | 医保目录
            //
            this.panel7.Dock = DockStyle.Fill;
            this.panel7.Controls.Add(this.uiSplitContainer1);
            this.uiSplitContainer1.Dock = DockStyle.Fill;
            this.uiSplitContainer1.Size = new Size(1330, 700);
            this.uiSplitContainer1.SplitterDistance = 660;
            this.uiSplitContainer1.Panel1.Controls.Add(this.panel3);
            this.uiSplitContainer1.Panel2.Controls.Add(this.panel4);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Controls.AddRange(new Control[] { this.dgvHISDirectory, this.pgHISDirect, this.panel5 });
            this.panel5.Dock = DockStyle.Top;
            this.panel5.Height = 38;
            this.panel5.Controls.AddRange(new Control[] { this.tbHISDirectoryFilter, this.btnQueryHISDirectory });
            this.panel5.Paint += new PaintEventHandler(this.panel5_Paint);
            this.tbHISDirectoryFilter.SetBounds(8, 8, 200, 23);
            this.btnQueryHISDirectory.Text = "查询医院目录";
            this.btnQueryHISDirectory.SetBounds(216, 3, 110, 32);
            this.btnQueryHISDirectory.Click += new System.EventHandler(this.btnQueryHISDirectory_Click);
            this.pgHISDirect.Dock = DockStyle.Bottom;
            this.pgHISDirect.Height = 32;
            this.pgHISDirect.PageChanged += new UIPagination.OnPageChangeEventHandler(this.pgHISDirect_PageChanged);
            this.pgHISDirect.Click += new System.EventHandler(this.pgHISDirect_Click);
            this.dgvHISDirectory.Dock = DockStyle.Fill;
            this.dgvHISDirectory.AllowUserToAddRows = false;
            this.dgvHISDirectory.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvHISDirectory.ContextMenuStrip = this.cmsMapping;
            this.dgvHISDirectory.DoubleClick += new System.EventHandler(this.dgvHISDirectory_DoubleClick);
            this.dgvHISDirectory.CellDoubleClick += new DataGridViewCellEventHandler(this.dgvHISDirectory_CellDoubleClick);
            this.dgvHISDirectory.CellContentClick += new DataGridViewCellEventHandler(this.dgvHISDirectory_CellContentClick);
            this.panel4.Dock = DockStyle.Fill;
            this.panel4.Controls.AddRange(new Control[] { this.dgvCenterDirectory, this.pgCenterDirect, this.panel6 });
            this.panel6.Dock = DockStyle.Top;
            this.panel6.Height = 38;
            this.panel6.Controls.AddRange(new Control[] { this.tbCenterDirectoryFilter, this.tbInsuCode, this.btnQueryCenterDirectory });
            this.panel6.Paint += new PaintEventHandler(this.panel6_Paint);
            this.tbCenterDirectoryFilter.SetBounds(8, 8, 160, 23);
            this.tbCenterDirectoryFilter.TextChanged += new System.EventHandler(this.tbCenterDirectoryFilter_TextChanged);
            this.tbInsuCode.SetBounds(176, 8, 140, 23);
            this.tbInsuCode.TextChanged += new System.EventHandler(this.uiTextBox1_TextChanged);
            this.btnQueryCenterDirectory.Text = "按名称/编码查询医保目录";
            this.btnQueryCenterDirectory.SetBounds(324, 3, 180, 32);
            this.btnQueryCenterDirectory.Click += new System.EventHandler(this.btnQueryCenterDirectory_Click);
            this.pgCenterDirect.Dock = DockStyle.Bottom;
            this.pgCenterDirect.Height = 32;
            this.dgvCenterDirectory.Dock = DockStyle.Fill;
            this.dgvCenterDirectory.AllowUserToAddRows = false;
            this.dgvCenterDirectory.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvCenterDirectory.CellContentClick += new DataGridViewCellEventHandler(this.dgvCenterDirectory_CellContentClick);
            //
            // cmsMapping
            //
            this.cmsMapping.Items.AddRange(new ToolStripItem[] { this.tsmiMapping, this.toolStripSeparator1, this.tsmiCancleMapping, this.测试ToolStripMenuItem });
            this.cmsMapping.Opening += new System.ComponentModel.CancelEventHandler(this.cmsMapping_Opening);
            this.tsmiMapping.Text = "对照";
            this.tsmiMapping.Click += new System.EventHandler(this.tsmiMapping_Click);
            this.tsmiCancleMapping.Text = "取消对照";
            this.tsmiCancleMapping.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            this.测试ToolStripMenuItem.Text = "测试";
            this.测试ToolStripMenuItem.Click += new System.EventHandler(this.测试ToolStripMenuItem_Click);
            //
            // panel1: 目录类型, 下载, 查询, 字典, 下载接口
            //
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Height = 132;
            this.panel1.Controls.AddRange(new Control[] { this.rbgDirecType, this.uiButton2, this.uiButton3, this.uiGroupBox1, this.uiGroupBox2, this.uiGroupBox5, this.uiGroupBox4 });
            this.rbgDirecType.Text = "目录类型";
            this.rbgDirecType.SetBounds(3, 3, 860, 58);
            this.rbgDirecType.Items.AddRange(new object[] { "药品", "诊疗", "材料", "诊断", "手术", "慢性病", "DRGs", "日间手术", "字典" });
            this.uiButton2.Text = "uiButton2";
            this.uiButton2.SetBounds(875, 22, 90, 32);
            this.uiButton2.Click += new System.EventHandler(this.uiButton2_Click);
            this.uiButton3.Text = "uiButton3";
            this.uiButton3.SetBounds(975, 22, 90, 32);
            this.uiGroupBox1.Text = "版本号 / 下载方式";
            this.uiGroupBox1.SetBounds(3, 64, 440, 62);
            this.uiGroupBox1.Controls.AddRange(new Control[] { this.tbVer, this.rbSingleDown, this.rbAutoDown, this.btnDownload });
            this.tbVer.SetBounds(10, 25, 120, 23);
            this.rbSingleDown.Text = "单版本下载";
            this.rbSingleDown.SetBounds(140, 25, 95, 23);
            this.rbSingleDown.CheckedChanged += new System.EventHandler(this.uiRadioButton1_CheckedChanged);
            this.rbAutoDown.Text = "自动下载";
            this.rbAutoDown.SetBounds(240, 25, 90, 23);
            this.rbAutoDown.CheckedChanged += new System.EventHandler(this.rbAutoDown_CheckedChanged);
            this.btnDownload.Text = "下载";
            this.btnDownload.SetBounds(340, 19, 90, 32);
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            this.uiGroupBox2.Text = "编码 / 名称";
            this.uiGroupBox2.SetBounds(450, 64, 380, 62);
            this.uiGroupBox2.Controls.AddRange(new Control[] { this.tbDirectoryCode, this.tbDircetoryName, this.btnQuery });
            this.uiGroupBox2.Click += new System.EventHandler(this.uiGroupBox2_Click);
            this.tbDirectoryCode.SetBounds(10, 25, 130, 23);
            this.tbDircetoryName.SetBounds(148, 25, 130, 23);
            this.btnQuery.Text = "查询";
            this.btnQuery.SetBounds(286, 19, 85, 32);
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            this.uiGroupBox5.Text = "字典类型 / 日期";
            this.uiGroupBox5.SetBounds(837, 64, 250, 62);
            this.uiGroupBox5.Controls.AddRange(new Control[] { this.tbDicType, this.tbDicDate });
            this.tbDicType.SetBounds(10, 25, 110, 23);
            this.tbDicDate.SetBounds(128, 25, 110, 23);
            this.uiGroupBox4.Text = "下载接口";
            this.uiGroupBox4.SetBounds(1094, 64, 240, 62);
            this.uiGroupBox4.Controls.Add(this.cbxInterface_down);
            this.cbxInterface_down.SetBounds(10, 25, 220, 23);
            //
            // panel2: 已下载目录
            //
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Controls.AddRange(new Control[] { this.dgvDirectoy, this.pgDownload, this.uiProcessBar1 });
            this.uiProcessBar1.Dock = DockStyle.Bottom;
            this.uiProcessBar1.Height = 18;
            this.pgDownload.Dock = DockStyle.Bottom;
            this.pgDownload.Height = 32;
            this.dgvDirectoy.Dock = DockStyle.Fill;
            this.dgvDirectoy.AllowUserToAddRows = false;
            this.dgvDirectoy.RowHeadersWidth = 60;
            this.dgvDirectoy.ContextMenuStrip = this.cmsUpdateAuxInfo;
            this.dgvDirectoy.CellDoubleClick += new DataGridViewCellEventHandler(this.dgvDirectoy_CellDoubleClick);
            this.dgvDirectoy.CellContentClick += new DataGridViewCellEventHandler(this.dgvDirectoy_CellContentClick);
            this.dgvDirectoy.RowPostPaint += new DataGridViewRowPostPaintEventHandler(this.dgvDirectoy_RowPostPaint);
            this.cmsUpdateAuxInfo.Items.AddRange(new ToolStripItem[] { this.tsmiSingleUpdateAuxInfo, this.tsmiUpdateAllAuxInfo });
            this.cmsUpdateAuxInfo.Opening += new System.ComponentModel.CancelEventHandler(this.cmsUpdateAuxInfo_Opening);
            this.tsmiSingleUpdateAuxInfo.Text = "更新辅助信息";
            this.tsmiSingleUpdateAuxInfo.Click += new System.EventHandler(this.更新ToolStripMenuItem_Click);
            this.tsmiUpdateAllAuxInfo.Text = "更新全部辅助信息";
            this.tsmiUpdateAllAuxInfo.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            //
            // uiPanel2, uiPanel1: 接口维护
            //
            this.uiPanel2.Dock = DockStyle.Top;
            this.uiPanel2.Height = 64;
            this.uiPanel2.Controls.AddRange(new Control[] { this.rbgInterface, this.btnIntefaceQuery, this.uiButton1, this.btnInterfaceAdd, this.btnInterfaceDelete, this.btnInterfceSave });
            this.rbgInterface.Text = "信息类别";
            this.rbgInterface.SetBounds(3, 3, 200, 58);
            this.rbgInterface.Items.AddRange(new object[] { "接口基础信息" });
            this.rbgInterface.ValueChanged += new UIRadioButtonGroup.OnValueChanged(this.rbgInterface_ValueChanged);
            this.btnIntefaceQuery.Text = "查询";
            this.btnIntefaceQuery.SetBounds(215, 19, 80, 32);
            this.btnIntefaceQuery.Click += new System.EventHandler(this.btnIntefaceQuery_Click);
            this.uiButton1.Text = "修改";
            this.uiButton1.SetBounds(305, 19, 80, 32);
            this.uiButton1.Click += new System.EventHandler(this.uiButton1_Click);
            this.btnInterfaceAdd.Text = "新增";
            this.btnInterfaceAdd.SetBounds(395, 19, 80, 32);
            this.btnInterfaceAdd.Click += new System.EventHandler(this.btnInterfaceAdd_Click);
            this.btnInterfaceDelete.Text = "删除";
            this.btnInterfaceDelete.SetBounds(485, 19, 80, 32);
            this.btnInterfaceDelete.Click += new System.EventHandler(this.btnInterfaceDelete_Click);
            this.btnInterfceSave.Text = "保存";
            this.btnInterfceSave.SetBounds(575, 19, 80, 32);
            this.btnInterfceSave.Click += new System.EventHandler(this.btnInterfceSave_Click);
            this.uiPanel1.Dock = DockStyle.Fill;
            this.uiPanel1.Controls.Add(this.dgvInterface);
            this.dgvInterface.Dock = DockStyle.Fill;
            this.dgvInterface.AllowUserToAddRows = false;
            this.dgvInterface.DataError += new DataGridViewDataErrorEventHandler(this.dgvInterface_DataError);
            //
            // Form1
            //
            this.AutoScaleDimensions = new SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1340, 800);
            this.Controls.Add(this.tabControl1);
            this.Text = "医保目录下载";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.panel7.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
