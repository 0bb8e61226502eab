/*
 * Lists settlement records from `BS_MedInsuSettlement` through `mIS.QuerySettlementInfo`, always
 * limited to the current hospital and newest ID first. Records can be filtered by visit, date
 * range or name. Printing picks one row into `printRow` and draws it with `document_PrintPage`. It
 * uses the standard preview when the printer settings are valid, and otherwise a bitmap rendered
 * by `showPagePreview`. The print handler depends on `printRow` being set first.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using DordaVik.Business;
using DordaVik.FormSetter;
using DordaVik.Helper;
using DordaVik.Variables;

namespace DordaVik.Forms
{
    /// <summary>
    /// 结算清单：列出医保结算记录，打印选中一条的结算单（打印预览）
    /// </summary>
    public class SettlementChecklist : Form
    {
        private MIIrisServices mIS = new MIIrisServices();
        /// <summary>
        /// Set by `btnPrint_Click` just before any drawing; `document_PrintPage` reads it and must
        /// not run before it is set.
        /// </summary>
        private DataRow printRow;

        public SettlementChecklist()
        {
            InitializeComponent();
            StartPosition = FormStartPosition.CenterParent;
            new GridViewSetter().SetHeaderTextOfSettlList(dgvSettlRecord);
            // Starting with an empty table means `btnPrint_Click` finds a `DataTable` with zero
            // rows before any query is made.
            dgvSettlRecord.DataSource = new DataTable();
        }

        /// <summary>
        /// 就诊对象(insuAdmObj)：列出该次就诊(admID)的结算记录
        /// </summary>
        public SettlementChecklist(JObject joAdmInfo) : this()
        {
            // The visit ID goes in as a named parameter, not into the SQL text.
            querySettlement(" AND Adm_Dr = $admID", new JObject { { "$admID", JsonHelper.getDestValue(joAdmInfo, "admID") } });
        }

        private void querySettlement(string condition, JObject joParams)
        {
            // `JObject.Add` throws on a duplicate key, so each call needs a fresh `joParams`, as
            // both callers build one.
            joParams.Add("$hospitalDr", Global.inf.hospitalDr);
            JObject joSql = new JObject();
            // Conditions are appended right after the hospital filter, so each must begin with "
            // AND" and refer to values only by `$` names in `joParams`.
            joSql.Add("sqlStr", "SELECT *, SettlementDateTime AS SettlementTime, Adm_Dr AS AdmID FROM BS_MedInsuSettlement WHERE Hospital_Dr = $hospitalDr" + condition + " ORDER BY ID DESC");
            joSql.Add("sqlParams", joParams);
            JObject joRtn = mIS.QuerySettlementInfo(joSql);
            string errMsg;
            // On failure the grid keeps whatever it showed before.
            if (JsonHelper.parseIrisRtnValue(joRtn, out errMsg) != 0)
            {
                MessageBox.Show("查询结算记录失败：" + errMsg);
                return;
            }
            string data = JsonHelper.getDestValue(joRtn, "result.data");
            // An empty result becomes an empty table rather than null, so the print check reports
            // "no records".
            dgvSettlRecord.DataSource = data == "" ? new DataTable() : JArray.Parse(data).ToObject(typeof(DataTable));
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            // End plus one day with a strict "<" makes a half-open range. The same day in both
            // pickers therefore covers that whole day, including times after midnight.
            JObject joParams = new JObject { { "$begin", dpStart.Value.ToString("yyyy-MM-dd") }, { "$end", dpEnd.Value.AddDays(1).ToString("yyyy-MM-dd") } };
            string condition = " AND SettlementDateTime >= $begin AND SettlementDateTime < $end";
            // The name must match exactly after trimming; a blank box adds no name filter.
            if (tbName.Text.Trim() != "")
            {
                condition += " AND PatientName = $name";
                joParams.Add("$name", tbName.Text.Trim());
            }
            querySettlement(condition, joParams);
        }

        public void btnPrint_Click(object sender, EventArgs e)
        {
            DataTable dt = (DataTable)dgvSettlRecord.DataSource;
            if (dt == null || dt.Rows.Count == 0)
            {
                MessageBox.Show("没有可打印的结算记录！");
                return;
            }
            // Without a current row the first row is used, which is the newest by `ID DESC`.
            // `DataBoundItem` yields the underlying row even after the user sorts the grid.
            printRow = dgvSettlRecord.CurrentRow == null ? dt.Rows[0] : ((DataRowView)dgvSettlRecord.CurrentRow.DataBoundItem).Row;
            using (PrintDocument document = new PrintDocument())
            {
                document.DocumentName = "医保结算单";
                document.PrintPage += new PrintPageEventHandler(document_PrintPage);
                if (document.PrinterSettings.IsValid)
                {
                    using (PrintPreviewDialog preview = new PrintPreviewDialog())
                    {
                        preview.Document = document;
                        preview.Width = 900;
                        preview.Height = 700;
                        preview.ShowDialog();
                    }
                }
                else
                {
                    showPagePreview(document);
                }
            }
        }

        /// <summary>
        /// 未安装打印机时预览对话框无法生成页面：按A4(百分之一英寸)画出结算单显示
        /// </summary>
        private void showPagePreview(PrintDocument document)
        {
            // At 100 units per inch this is 827 × 1169 pixels. Margins of 60 on each side give
            // `MarginBounds` of 827−120 = 707 by 1169−120 = 1049.
            using (Bitmap page = new Bitmap(827, 1169))
            using (Form preview = new Form())
            {
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    // The same handler draws the bitmap, so the fallback matches the printed
                    // layout. Null page settings are passed because `document_PrintPage` reads
                    // only `Graphics` and `MarginBounds`.
                    document_PrintPage(document, new PrintPageEventArgs(g, new Rectangle(60, 60, 707, 1049), new Rectangle(0, 0, 827, 1169), null));
                }
                preview.AutoScroll = true;
                preview.ClientSize = new Size(860, 700);
                preview.StartPosition = FormStartPosition.CenterParent;
                preview.Text = "打印预览 - " + document.DocumentName;
                // `ShowDialog` is modal, so the bitmap is disposed only after the window closes.
                preview.Controls.Add(new PictureBox { Image = page, SizeMode = PictureBoxSizeMode.AutoSize });
                preview.ShowDialog();
            }
        }

        /// <summary>
        /// 结算单：标题加两栏"项目：值"，项目取结算列表的列标题
        /// </summary>
        private void document_PrintPage(object sender, PrintPageEventArgs e)
        {
            using (Font title = new Font("宋体", 16, FontStyle.Bold))
            using (Font body = new Font("宋体", 10))
            {
                // `half` is the column offset; with the fallback margins it is 707 / 2 = 353.5.
                float left = e.MarginBounds.Left, top = e.MarginBounds.Top, half = e.MarginBounds.Width / 2f;
                e.Graphics.DrawString(Global.inf.hospitalName + " 医疗保障结算单", title, Brushes.Black, left, top);
                top += 40;
                int i = 0;
                foreach (DataGridViewColumn column in dgvSettlRecord.Columns)
                {
                    // Grid columns with no matching data column are skipped and do not advance
                    // `i`, so printed items pack without gaps.
                    if (!printRow.Table.Columns.Contains(column.DataPropertyName))
                    {
                        continue;
                    }
                    // Even `i` goes in the left column and odd `i` in the right, 22 units per
                    // line. So `i` = 0 and 1 share the first line, and `i` = 4 sits 44 below
                    // `top`.
                    e.Graphics.DrawString(column.HeaderText + "：" + printRow[column.DataPropertyName], body, Brushes.Black, left + (i % 2) * half, top + (i / 2) * 22);
                    i++;
                }
                // With 5 items printed, `i` is 5 and the time lands (2+2)×22 = 88 below `top`,
                // leaving one blank line after the last item at 44.
                e.Graphics.DrawString("打印时间：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), body, Brushes.Black, left, top + (i / 2 + 2) * 22);
            }
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            panel1 = new Panel();
            label1 = new Label();
            dpStart = new DateTimePicker();
            dpEnd = new DateTimePicker();
            label2 = new Label();
            tbName = new TextBox();
            btnQuery = new Button();
            btnPrint = new Button();
            dgvSettlRecord = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)dgvSettlRecord).BeginInit();
            panel1.SuspendLayout();
            SuspendLayout();
            label1.Location = new Point(10, 14);
            label1.Size = new Size(70, 20);
            label1.Text = "结算日期";
            dpStart.Format = DateTimePickerFormat.Short;
            dpStart.Location = new Point(80, 10);
            dpStart.Size = new Size(120, 24);
            dpEnd.Format = DateTimePickerFormat.Short;
            dpEnd.Location = new Point(210, 10);
            dpEnd.Size = new Size(120, 24);
            label2.Location = new Point(345, 14);
            label2.Size = new Size(40, 20);
            label2.Text = "姓名";
            tbName.Location = new Point(385, 10);
            tbName.Size = new Size(120, 24);
            btnQuery.Location = new Point(520, 8);
            btnQuery.Size = new Size(90, 28);
            btnQuery.Text = "查 询";
            btnQuery.Click += new EventHandler(btnQuery_Click);
            btnPrint.Location = new Point(620, 8);
            btnPrint.Size = new Size(90, 28);
            btnPrint.Text = "打 印";
            btnPrint.Click += new EventHandler(btnPrint_Click);
            panel1.Controls.AddRange(new Control[] { label1, dpStart, dpEnd, label2, tbName, btnQuery, btnPrint });
            panel1.Dock = DockStyle.Top;
            panel1.Height = 44;
            dgvSettlRecord.AllowUserToAddRows = false;
            dgvSettlRecord.Dock = DockStyle.Fill;
            dgvSettlRecord.MultiSelect = false;
            dgvSettlRecord.ReadOnly = true;
            dgvSettlRecord.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            ClientSize = new Size(1000, 500);
            Controls.Add(dgvSettlRecord);
            Controls.Add(panel1);
            Text = "医保结算清单";
            ((System.ComponentModel.ISupportInitialize)dgvSettlRecord).EndInit();
            panel1.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private Panel panel1;
        private Label label1;
        private DateTimePicker dpStart;
        private DateTimePicker dpEnd;
        private Label label2;
        private TextBox tbName;
        private Button btnQuery;
        private Button btnPrint;
        public DataGridView dgvSettlRecord;
    }
}
