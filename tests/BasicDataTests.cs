using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DordaVik.Business;
using DordaVik.Forms;
using DordaVik.Helper;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;
using Sunny.UI;
using Xunit;

namespace Enterprise.Tests
{
    // The BasicData screen's jobs through its own handlers, against the Iris (18080) and centre (18081) stand-ins;
    // a timer closes each message box and keeps its text, or answers the dialog the job opens.
    [Collection("DordaVik")]
    public class BasicDataTests : IDisposable
    {
        private readonly BasicData form;
        /// <summary>
        /// Texts of the message boxes Run closed, in the order they were closed. xUnit builds a new
        /// instance for each test, so every test starts with this list empty.
        /// </summary>
        private readonly List<string> said = new List<string>();

        public BasicDataTests()
        {
            Global.hisConfig.ip = Global.insuConfig.ip = "http://127.0.0.1:18080";
            Global.hisConfig.url = "his";
            Global.insuConfig.url = "insu";
            Global.curEvt.path = Path.GetTempPath();
            Global.curEvt.mac = "00FFF254308F";
            var record = new JObject
            {
                ["HospitalDr"] = "50", ["hisHospitalDr"] = "50", ["HospitalName"] = "示例医院", ["ID"] = "1", ["InterfaceID"] = "C",
                ["CenterURL"] = "http://127.0.0.1:18081", ["CenterURL2"] = "http://127.0.0.1:18081", ["AreaCode"] = "510100", ["HospitalNO"] = "H0050"
            };
            // Fills Global.inf from the record. The SQL in these tests filters on HospitalDr 50
            // and InterfaceDr 1, which match this record, and the withdraw-all test expects the
            // record's AreaCode 510100 back on the patient.
            new HisMainBusiness().setGlobalInterface(record, out Global.inf);
            Global.user.ID = "7";
            // Each test gets a new patient, so a value one test sets, such as insuplc_admdvs, is
            // not seen by the next.
            Global.pat = new Patients();
            form = new BasicData();
            form.Show();
            // Handles the messages that Show queued before the first handler is called.
            Application.DoEvents();
        }

        // the catalogue, dictionary and mappings the jobs added go, so other tests see the seed
        public void Dispose()
        {
            form.Dispose();
            Sql("DELETE FROM insu_dir WHERE InterfaceDr = 1 AND Code IN ('XJDBCEE9CBC3BFE9F5A00D2', 'XN8B4977475D59E29123CB8', 'XC10AAA067A001010105678',"
                + " 'C02010101200000000001', 'BD000001'); DELETE FROM insu_dict WHERE Type = 'gend'; DELETE FROM dir_map WHERE HISCode BETWEEN 'YP0041' AND 'YP0046'");
        }

        /// <summary>
        /// Reads a private instance field of the form by name. For a misspelt name GetField returns
        /// null and the GetValue call throws NullReferenceException; a wrong T throws
        /// InvalidCastException.
        /// </summary>
        private T F<T>(string name) => (T)typeof(BasicData).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        private UIDataGridView Grid(string name) => F<UIDataGridView>(name);

        /// <summary>
        /// Gives the grid's bound DataTable, whose Rows stay in table order whatever sort the grid
        /// shows.
        /// </summary>
        private DataTable Rows(string grid) => (DataTable)Grid(grid).DataSource;

        // runs a handler; `answer` gets each other dialog, every message box is closed and its text kept
        private void Run(string handler, Action<Form> answer = null, params object[] args)
        {
            // A WinForms timer ticks on the UI thread only while messages are pumped. Here that is
            // the nested loop of a modal dialog or message box the handler opens, so the handler
            // call itself is not blocked.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // ToList takes a snapshot first, because closing a form changes
                // Application.OpenForms while it is being enumerated. The form under test and
                // hidden forms are skipped.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x != form && x.Visible).ToList())
                {
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    // A form without msgbox_text is one of the job's own dialogs and goes to
                    // answer. If answer does not close it, it is offered again on the next tick.
                    // Without answer, the form is closed and its caption is recorded instead.
                    if (text == null && answer != null) answer(f);
                    else
                    {
                        // A message box gives its msgbox_text, for example the whole failure
                        // sentence of the automatic download.
                        said.Add((string)text?.GetValue(f) ?? f.Text);
                        f.Close();
                    }
                }
            };
            timer.Start();
            try
            {
                // The handlers are private instance methods, and without args they get (null,
                // EventArgs.Empty) as sender and event. An exception thrown inside one arrives
                // wrapped in TargetInvocationException, and a misnamed handler makes GetMethod
                // return null, which throws here.
                typeof(BasicData).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, args.Length > 0 ? args : new object[] { null, EventArgs.Empty });
            }
            finally
            {
                // Disposed even when the handler throws, so no timer goes on closing forms in
                // later tests.
                timer.Dispose();
            }
        }

        /// <summary>
        /// Calls the pager's handler with the arguments of the pagination's PageChanged, sender and
        /// paging source null. For example, Page("pgDownload", 2, 20) invokes
        /// pgDownload_PageChanged(null, null, 2, 20).
        /// </summary>
        private void Page(string pager, int page, int size) => Run(pager + "_PageChanged", null, null, null, page, size);

        // runs sql on the Iris stand-in's store, $his and $code standing for the values given
        private static JArray Sql(string sql, string his = null, string code = null) => (JArray)new InvokeHelper().invokeInsuService(new JObject
        {
            ["code"] = "09010099",
            ["params"] = new JArray(new JObject { ["sqlStr"] = sql, ["sqlParams"] = new JObject { ["$his"] = his, ["$code"] = code } })
        }.ToString(), "test")["result"]["data"];

        private void ChooseType(int index)
        {
            F<UIRadioButtonGroup>("rbgDirecType").SelectedIndex = index;
            Run("rbgDirecType_ValueChanged", null, null, index, "");
        }

        // HIS item `his` mapped to centre item `code` (kept in the platform's catalogue too), shown in the mapped view
        private void Mapped(string his, string code)
        {
            // Replaces any earlier mapping of his. The catalogue row is added only if absent, so
            // mapping the same code twice still leaves one catalogue row.
            Sql("DELETE FROM dir_map WHERE HISCode = $his; INSERT INTO dir_map (HospitalDr, InterfaceDr, HISCode, HISName, HisType, InsuCode, InsuName)"
                + " VALUES (50, 1, $his, '', 1, $code, ''); INSERT INTO insu_dir (HospitalDr, InterfaceDr, HisType, Code, Name)"
                + " SELECT 50, 1, 1, $code, '' WHERE NOT EXISTS (SELECT 1 FROM insu_dir WHERE InterfaceDr = 1 AND HisType = 1 AND Code = $code)", his, code);
            F<TabControl>("tabControl1").SelectedIndex = 1;
            F<UIRadioButton>("rbMaped").Checked = true;
            F<UITextBox>("tbHISDirectoryFilter").Text = his;
            Run("btnQueryHISDirectory_Click");
        }

        /// <summary>
        /// Indexing [0] throws when his has no mapping row. The tests expect 3 after an upload and
        /// 2 after a withdrawal.
        /// </summary>
        private string MapState(string his) => Sql("SELECT State FROM dir_map WHERE HISCode = $his", his)[0]["State"].ToString();

        [Fact]
        public void ChoosingACatalogueTypeShowsItsPanelsAndHeaders()
        {
            // Type index 15 is one of the centre's catalogue types: panel uiGroupBox1 hides and
            // the grid gets the centre's column headers. Index 0 brings the panel back.
            ChooseType(15);
            Assert.False(F<UIGroupBox>("uiGroupBox1").Visible);
            Assert.Contains(Grid("dgvDirectoy").Columns.Cast<DataGridViewColumn>(), c => c.HeaderText == "医保目录编码");
            ChooseType(0);
            Assert.True(F<UIGroupBox>("uiGroupBox1").Visible);
        }

        [Fact]
        public void PlatformCatalogueIsQueriedAndPaged()
        {
            ChooseType(0);
            F<UITextBox>("tbDircetoryName").Text = "中心药品";
            Run("btnQuery_Click");
            // The grid holds one page, 20 of the 70 matching entries.
            Assert.Equal(20, Rows("dgvDirectoy").Rows.Count);
            Assert.Equal(70, F<UIPagination>("pgDownload").TotalCount);
            // Page 2 at 20 rows starts at entry (2 − 1) × 20 + 1 = 21, hence XA00000021.
            Page("pgDownload", 2, 20);
            Assert.Equal("XA00000021", Rows("dgvDirectoy").Rows[0]["Code"]);
        }

        [Fact]
        public void CentreCatalogueTypesAreQueriedAndPaged()
        {
            ChooseType(15);
            // The query sends the date and the TexDQYS and TexBYSJL values 1 and 5 to the centre.
            // The Page call below then moves on to page 2 at the same size of 5.
            F<UITextBox>("TexDate").Text = "2019-01-01";
            F<UITextBox>("TexDQYS").Text = "1";
            F<UITextBox>("TexBYSJL").Text = "5";
            Run("btnQuery_Click");
            Assert.Equal("XJDBCEE9CBC3BFE9F5A00D2", Rows("dgvDirectoy").Rows[0]["hilist_code"]);
            Page("pgDownload", 2, 5);
            Assert.Equal(5, Rows("dgvDirectoy").Rows.Count);
            // Page 2 holds five rows, and the first entry of page 1 is not among them.
            Assert.DoesNotContain(Rows("dgvDirectoy").Rows.Cast<DataRow>(), r => (string)r["hilist_code"] == "XJDBCEE9CBC3BFE9F5A00D2");

            ChooseType(20);
            F<UITextBox>("TexYYMC").Text = "示例";
            Run("btnQuery_Click");
            // The search for an institution by name finds the hospital of the constructor's
            // record, H0050.
            Assert.Equal("H0050", Rows("dgvDirectoy").Rows[0]["fixmedins_code"]);
        }

        [Fact]
        public void CatalogueVersionsAndDictionariesAreDownloaded()
        {
            // The download folder lies under the current directory; it is deleted so no files from
            // an earlier run are present.
            if (Directory.Exists("YBDLOAD")) Directory.Delete("YBDLOAD", true);
            ChooseType(2);
            F<UITextBox>("tbVer").Text = "0";
            // Type index 2 with version 0 stores its entries as HisType 3, which the next line
            // checks.
            Run("btnDownload_Click");
            Assert.Single(Sql("SELECT * FROM insu_dir WHERE InterfaceDr = 1 AND HisType = 3 AND Code = 'C02010101200000000001'"));
            F<UIRadioButton>("rbAutoDown").Checked = true;
            ChooseType(0);
            Run("btnDownload_Click");
            Assert.Equal("20240201001", Sql("SELECT MAX(VersionNO) AS v FROM insu_dir WHERE InterfaceDr = 1 AND HisType = 1")[0]["v"]);
            Assert.Equal(73, F<UIPagination>("pgDownload").TotalCount);

            ChooseType(8);
            // Dictionary type and date come from these boxes. The rows land in insu_dict, which
            // Dispose clears by type gend.
            F<UITextBox>("tbDicType").Text = "gend";
            F<UITextBox>("tbDicDate").Text = "2024-01-01";
            Run("btnDownload_Click");
            Assert.NotEmpty(Sql("SELECT * FROM insu_dict WHERE InterfaceDr = 1 AND Type = 'gend'"));
            // the automatic download goes on until the centre has no newer version
            Assert.Equal(new[] { "医保目录下载失败：下载异常提示：目录1301没有比版本20240201001更新的版本" }, said);
        }

        [Fact]
        public void CatalogueEntryIsAddedThenEdited()
        {
            // Type index 1 stores its entries as HisType 2, which the check at the end reads.
            ChooseType(1);
            // The add dialog's textBoxes hold the code and then the name. Its AcceptButton saves,
            // and Run closes the success message that follows.
            Run("btAddDir_Click", f =>
            {
                var boxes = (TextBox[])f.GetType().GetField("textBoxes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                boxes[0].Text = "BD000001";
                boxes[1].Text = "新增服务项目";
                ((Button)f.AcceptButton).PerformClick();
            });
            F<UITextBox>("tbDirectoryCode").Text = "BD000001";
            Run("btnQuery_Click");
            Assert.Equal("新增服务项目", Rows("dgvDirectoy").Rows[0]["Name"]);
            // The query left BD000001 as the grid's only row, and the edit dialog opens on it;
            // only the name box changes.
            Run("btEditDir_Click", f =>
            {
                ((TextBox[])f.GetType().GetField("textBoxes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f))[1].Text = "修改服务项目";
                ((Button)f.AcceptButton).PerformClick();
            });
            Assert.Equal(new[] { "新增成功", "修改成功" }, said);
            Assert.Equal("修改服务项目", Sql("SELECT Name FROM insu_dir WHERE Code = 'BD000001' AND HisType = 2")[0]["Name"]);
        }

        [Fact]
        public void SelfPayViewShowsTheCentreRowsOfTheSelectedItem()
        {
            Mapped("YP0041", "XN8B4977475D59E29123CB8");
            // Maps YP0041 on the mapping tab, then goes back to the catalogue tab to query the
            // mapped centre item.
            F<TabControl>("tabControl1").SelectedIndex = 0;
            ChooseType(0);
            F<UITextBox>("tbDirectoryCode").Text = "XN8B4977475D59E29123CB8";
            Run("btnQuery_Click");
            DataTable limits = null;
            // The self-pay dialog is read and closed inside answer while the handler waits on it.
            // If no dialog opened, limits stays null and the assertion throws.
            Run("limitPriceUpdate_Click", f =>
            {
                limits = (DataTable)((DataGridView)f.GetType().GetField("dgvSelfpayPercent", BindingFlags.NonPublic | BindingFlags.Instance)
                    .GetValue(f)).DataSource;
                f.Close();
            });
            Assert.Equal("XN8B4977475D59E29123CB8", limits.Rows[0]["hilist_code"]);
        }

        [Fact]
        public void HisItemsAreListedAllMappedAndUnmappedWithPaging()
        {
            Mapped("YP0042", "XA00000042");
            // Mapped leaves the mapped view filtered to YP0042, so exactly one row shows.
            Assert.Equal("YP0042", Rows("dgvHISDirectory").Rows.Cast<DataRow>().Single()["itemCode"]);
            F<UITextBox>("tbHISDirectoryFilter").Text = "";
            F<UIRadioButton>("rbAll").Checked = true;
            // All items without a filter fill one page of 50.
            Run("btnQueryHISDirectory_Click");
            Assert.Equal(50, Rows("dgvHISDirectory").Rows.Count);
            // Page 2 at 50 rows begins with the 51st item, YP0051.
            Page("pgHISDirect", 2, 50);
            Assert.Equal("YP0051", Rows("dgvHISDirectory").Rows[0]["itemCode"]);
            F<UIRadioButton>("rbNoMaped").Checked = true;
            Run("btnQueryHISDirectory_Click");
            // The unmapped view lists only items flagged as unmapped, so YP0042, mapped above,
            // drops out.
            Assert.All(Rows("dgvHISDirectory").Rows.Cast<DataRow>(), r => Assert.Equal("未对照", r["flag"]));
            Assert.DoesNotContain(Rows("dgvHISDirectory").Rows.Cast<DataRow>(), r => (string)r["itemCode"] == "YP0042");
        }

        [Fact]
        public void CentreCatalogueOfTheMappingPageIsQueriedAndPaged()
        {
            F<TabControl>("tabControl1").SelectedIndex = 1;
            F<UITextBox>("tbCenterDirectoryFilter").Text = "中心药品";
            Run("btnQueryCenterDirectory_Click");
            Assert.Equal(50, Rows("dgvCenterDirectory").Rows.Count);
            Assert.Equal("名称", Grid("dgvCenterDirectory").Columns["Name"].HeaderText);
            Assert.StartsWith("当前接口未设置区域通用目录", F<UILabel>("LabExplain").Text);
            Page("pgCenterDirect", 2, 50);
            // Page 2 at 50 rows starts at entry 51, XA00000051.
            Assert.Equal("XA00000051", Rows("dgvCenterDirectory").Rows[0]["Code"]);

            // an interface with a regional catalogue is searched and paged there
            F<UITextBox>("tbCenterDirectoryFilter").Text = "省目录";
            // Gives interface 1 a regional catalogue. The finally block clears it even when a run
            // throws, so later tests see the seed.
            Sql("UPDATE interface SET InsuCurrencyCataLogue = '2' WHERE ID = 1");
            try
            {
                Run("btnQueryCenterDirectory_Click");
                Page("pgCenterDirect", 1, 50);
            }
            finally
            {
                Sql("UPDATE interface SET InsuCurrencyCataLogue = '' WHERE ID = 1");
            }
            // Checked after the reset: the label and the grid still show what the runs inside the
            // try left.
            Assert.StartsWith("当前接口已设置区域通用目录", F<UILabel>("LabExplain").Text);
            Assert.Equal(3, Rows("dgvCenterDirectory").Rows.Count);
        }

        [Fact]
        public void MappingIsMadeCancelledAndToggledByDoubleClick()
        {
            // Removes any mapping of YP0043 so the item starts unmapped.
            Sql("DELETE FROM dir_map WHERE HISCode = 'YP0043'");
            F<TabControl>("tabControl1").SelectedIndex = 1;
            F<UITextBox>("tbHISDirectoryFilter").Text = "YP0043";
            Run("btnQueryHISDirectory_Click");
            F<UITextBox>("tbInsuCode").Text = "XA00000043";
            Run("btnQueryCenterDirectory_Click");
            // Each grid holds the one item found. The menu handler maps the HIS row to the centre
            // row and updates the HIS grid's flag cell without a new query.
            Run("tsmiMapping_Click");
            Assert.Equal("已对照", Grid("dgvHISDirectory").Rows[0].Cells["flag"].Value);
            Assert.Equal("XA00000043", Sql("SELECT InsuCode FROM dir_map WHERE HISCode = 'YP0043'")[0]["InsuCode"]);
            // toolStripMenuItem2 withdraws the mapping and deletes its dir_map row.
            Run("toolStripMenuItem2_Click");
            Assert.Empty(Sql("SELECT * FROM dir_map WHERE HISCode = 'YP0043'"));
            Run("btnQueryHISDirectory_Click");
            // After a fresh query, one double-click maps the item and a second one unmaps it; the
            // bound table shows each change.
            Run("dgvHISDirectory_DoubleClick");
            Assert.Equal("已对照", Rows("dgvHISDirectory").Rows[0]["flag"]);
            Run("dgvHISDirectory_DoubleClick");
            Assert.Equal("未对照", Rows("dgvHISDirectory").Rows[0]["flag"]);
        }

        [Fact]
        public void MappingsAreUploadedAndWithdrawnOneOrAll()
        {
            Mapped("YP0044", "XJDBCEE9CBC3BFE9F5A00D2");
            // The state goes to 3 on upload and back to 2 on withdrawal, first for the selected
            // row through the menu, then for all rows through the buttons. The four messages come
            // in that order.
            Run("ToolStripMenuItem_Upload_Click");
            Assert.Equal("3", MapState("YP0044"));
            Run("ToolStripMenuItem_CancelUpload_Click");
            Assert.Equal("2", MapState("YP0044"));
            Run("btnUpShip_Click");
            Assert.Equal("3", MapState("YP0044"));
            Run("btnCancelUpShip_Click");
            Assert.Equal("2", MapState("YP0044"));
            Assert.Equal(new[] { "目录对照关系上传成功！", "目录对照撤销成功！", "全部目录对照关系上传成功！", "全部撤销目录对照关系上传成功！" }, said);
        }

        [Fact]
        public void HisListIsExportedToAnXlsFile()
        {
            F<TabControl>("tabControl1").SelectedIndex = 1;
            F<UIRadioButtonGroup>("rbgDirecType_C").SelectedIndex = 2;
            F<UIRadioButton>("rbAll").Checked = true;
            Run("btnExport_Click");
            // The message names the file between 【 and 】. Split gives the text before, the path
            // and the text after, so index 1 is the path, and Single also requires exactly one
            // message.
            string file = said.Single().Split('【', '】')[1];
            // The export also fills the HIS grid with the 8 items of the chosen type.
            Assert.Equal(8, Rows("dgvHISDirectory").Rows.Count);
            Assert.True(File.Exists(file));
            File.Delete(file);
        }

        [Fact]
        public void ChargeLevelOfMappedItemsIsRefreshedFromTheCentre()
        {
            Mapped("YP0045", "XN8B4977475D59E29123CB8");
            // Writes the centre's charge level of the mapped item into its catalogue row, both the
            // level and its class name.
            Run("batchUpdateCategory_Click");
            JToken row = Sql("SELECT ChargeItemLevel, ChargeItemLevelName FROM insu_dir WHERE InterfaceDr = 1 AND HisType = 1 AND Code = 'XN8B4977475D59E29123CB8'")[0];
            Assert.Equal("02", row["ChargeItemLevel"]);
            Assert.Equal("乙类", row["ChargeItemLevelName"]);
        }

        [Fact]
        public void EmptyHisListIsShownAndItsDoubleClickDoesNothing()
        {
            F<TabControl>("tabControl1").SelectedIndex = 1;
            F<UITextBox>("tbHISDirectoryFilter").Text = "无此项目";
            Run("btnQueryHISDirectory_Click");
            Assert.Empty(Rows("dgvHISDirectory").Rows);
            Run("dgvHISDirectory_DoubleClick");
            // A double-click on an empty list shows no message.
            Assert.Empty(said);
        }

        // a grid sorted by a column header maps and edits the row the user picked
        [Fact]
        public void SortedGridsMapAndEditTheSelectedRow()
        {
            // Starts YP0043 unmapped, because the mapping made below is checked through its
            // ChargeItemDr.
            Sql("DELETE FROM dir_map WHERE HISCode = 'YP0043'");
            F<TabControl>("tabControl1").SelectedIndex = 1;
            F<UITextBox>("tbHISDirectoryFilter").Text = "YP004";
            Run("btnQueryHISDirectory_Click");
            F<UITextBox>("tbInsuCode").Text = "XA00000043";
            Run("btnQueryCenterDirectory_Click");
            UIDataGridView his = Grid("dgvHISDirectory");
            // Sorting reorders only the grid's view; the bound DataTable keeps its order. The
            // selected row and the table row at the same position therefore differ.
            his.Sort(his.Columns["itemCode"], System.ComponentModel.ListSortDirection.Descending);
            his.CurrentCell = his.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["itemCode"].Value == "YP0043").Cells["itemCode"];
            Run("tsmiMapping_Click");
            // ChargeItemDr 43 comes from YP0043, the row the current cell points at.
            Assert.Equal("43", Sql("SELECT ChargeItemDr FROM dir_map WHERE HISCode = 'YP0043'")[0]["ChargeItemDr"].ToString());

            F<TabControl>("tabControl1").SelectedIndex = 0;
            ChooseType(0);
            F<UITextBox>("tbDircetoryName").Text = "中心药品";
            Run("btnQuery_Click");
            UIDataGridView dir = Grid("dgvDirectoy");
            dir.Sort(dir.Columns["Code"], System.ComponentModel.ListSortDirection.Descending);
            // Sorted descending by code, the view's first row holds the highest of the 20 codes on
            // page 1, XA00000020.
            dir.CurrentCell = dir.Rows[0].Cells["Code"];
            string code = null;
            Run("btEditDir_Click", f =>
            {
                code = ((TextBox[])f.GetType().GetField("textBoxes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f))[0].Text;
                // The edit dialog is only read, then closed without saving.
                f.Close();
            });
            Assert.Equal("XA00000020", code);
        }

        // in a sorted mapped view the selected row is uploaded and withdrawn; withdrawing all records each row the
        // centre withdrew, under the interface's area, though another row fails
        [Fact]
        public void SortedMappedViewUploadsAndWithdrawsTheSelectedRowAndAllRecordsEachWithdrawal()
        {
            Mapped("YP0045", "XN8B4977475D59E29123CB8");
            Mapped("YP0046", "XJDBCEE9CBC3BFE9F5A00D2");
            F<UITextBox>("tbHISDirectoryFilter").Text = "YP004";
            Run("btnQueryHISDirectory_Click");
            UIDataGridView his = Grid("dgvHISDirectory");
            his.Sort(his.Columns["itemCode"], System.ComponentModel.ListSortDirection.Descending);
            // Sorted descending, the first row of the mapped YP004 items is YP0046.
            his.CurrentCell = his.Rows[0].Cells["itemCode"];
            Run("ToolStripMenuItem_Upload_Click");
            Assert.Equal("3", MapState("YP0046"));
            Run("ToolStripMenuItem_CancelUpload_Click");
            Assert.Equal("2", MapState("YP0046"));
            // Uploaded again so the withdraw-all below has an uploaded row to withdraw.
            Run("ToolStripMenuItem_Upload_Click");
            // This area differs from the interface's 510100, so the last assertion shows that the
            // withdraw-all replaced it.
            Global.pat.insuplc_admdvs = "440300";
            Run("btnCancelUpShip_Click");
            Assert.Equal("2", MapState("YP0046"));
            // YP0045 was mapped but never uploaded, and it keeps state 1.
            Assert.Equal("1", MapState("YP0045"));
            Assert.Equal("510100", Global.pat.insuplc_admdvs);
        }

        // an entry without a charge level gets no class name from the entry refreshed before it
        [Fact]
        public void ChargeLevelRefreshGivesNoClassNameToAnEntryWithoutLevel()
        {
            Mapped("YP0045", "XN8B4977475D59E29123CB8");
            Mapped("YP0046", "J00.x00");
            try
            {
                F<UITextBox>("tbHISDirectoryFilter").Text = "YP004";
                Run("btnQueryHISDirectory_Click");
                Run("batchUpdateCategory_Click");
                Assert.Equal("", (string)Sql("SELECT ChargeItemLevelName FROM insu_dir WHERE InterfaceDr = 1 AND HisType = 1 AND Code = 'J00.x00'")[0]["ChargeItemLevelName"]);
            }
            finally
            {
                // Dispose deletes only the codes it lists, so this catalogue row is removed here,
                // even when the assertion fails.
                Sql("DELETE FROM insu_dir WHERE InterfaceDr = 1 AND HisType = 1 AND Code = 'J00.x00'");
            }
        }
    }
}
