using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DirectoryDownload;
using Newtonsoft.Json.Linq;
using Sunny.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Enterprise.Tests
{
    // DirectoryDownload's query, mapping and settings jobs through Form1, against the Iris stand-in on 127.0.0.1:18080.
    public class DirectoryDownloadJobTests : IDisposable
    {
        private readonly Form1 form;

        public DirectoryDownloadJobTests()
        {
            // No service address is overridden here, so the form talks to whatever addresses it
            // sets up itself.
            Environment.CurrentDirectory = GlobalVariables.currentDirectory = Path.GetDirectoryName(typeof(Form1).Assembly.Location);
            form = new Form1();
            form.Show();
            Application.DoEvents();
        }

        public void Dispose() => form.Dispose();

        private T F<T>(string name) => (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        /// <summary>
        /// Invokes a private method by name. args must match its parameter count, and any exception
        /// it throws arrives wrapped in TargetInvocationException.
        /// </summary>
        private void Call(string name, params object[] args) =>
            typeof(Form1).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);

        /// <summary>
        /// Builds {code, params:[param]}, adding pagination:[{pageSize, currentPage:1}] only when
        /// pageSize &gt; 0. It posts the request as UTF-8 and returns the parsed reply.
        /// </summary>
        private static JObject Insu(string code, object param, int pageSize = 0)
        {
            var req = new JObject { ["code"] = code, ["params"] = new JArray(JObject.FromObject(param)) };
            if (pageSize > 0) req["pagination"] = new JArray(new JObject { ["pageSize"] = pageSize, ["currentPage"] = 1 });
            using (var wc = new WebClient { Encoding = Encoding.UTF8 })
                return JObject.Parse(wc.UploadString("http://127.0.0.1:18080/insu", req.ToString()));
        }

        /// <summary>
        /// Asks for up to 100 mappings matching the alias. It returns the InsuCode of the entry
        /// whose HisCode equals hisCode exactly, or null when no entry does.
        /// </summary>
        private static string MappedTo(string hisType, string hisCode) =>
            (string)Insu("09010058", new { alias = hisCode, HospitalDr = 50, InterfaceDr = 1, hisType }, 100)["result"]["Data"]
                .FirstOrDefault(m => (string)m["HisCode"] == hisCode)?["InsuCode"];

        /// <summary>
        /// Deletes by HIS code with an empty ID. The tests call it in finally blocks, so a failed
        /// assertion still leaves the store clean.
        /// </summary>
        private static void Unmap(string hisCode) =>
            Insu("09010041", new { ID = "", HospitalDr = 50, InterfaceDr = 1, HISCode = hisCode });

        private UIDataGridView Grid(string name) => F<UIDataGridView>(name);

        /// <summary>
        /// mode names the radio button to check (rbAll, rbMaped or rbNoMaped) before the HIS query
        /// runs.
        /// </summary>
        private void QueryHis(int type, string mode)
        {
            F<UIRadioButtonGroup>("rbgDirecType_C").SelectedIndex = type;
            F<UIRadioButton>(mode).Checked = true;
            Call("btnQueryHISDirectory_Click", null, EventArgs.Empty);
        }

        private void QueryCentre(int type)
        {
            // Switches to the first tab before querying. The type comes from rbgDirecType_C, the
            // same group QueryHis sets.
            F<TabControl>("tabControl1").SelectedIndex = 0;
            F<UIRadioButtonGroup>("rbgDirecType_C").SelectedIndex = type;
            Call("btnQueryCenterDirectory_Click", null, EventArgs.Empty);
        }

        /// <summary>
        /// Moves the current cell to the last row whose column text equals value. If no row
        /// matches, the assertion fails or CurrentRow is null.
        /// </summary>
        private void Select(UIDataGridView grid, string column, string value)
        {
            foreach (DataGridViewRow row in grid.Rows)
                if (row.Cells[column].Value?.ToString() == value) grid.CurrentCell = row.Cells[column];
            Assert.Equal(value, grid.CurrentRow.Cells[column].Value.ToString());
        }

        [Fact]
        public void StartFillsBothInterfaceLists()
        {
            // Both interface combos are filled with two entries on load, and the download
            // interface defaults to 1.
            Assert.Equal(2, F<UIComboBox>("cbxInterface").Items.Count);
            Assert.Equal(2, F<UIComboBox>("cbxInterface_down").Items.Count);
            Assert.Equal(1, GlobalVariables.interfaceDr_Download);
        }

        [Fact]
        public void PickingTheDownloadInterfaceLoadsItsRecord()
        {
            // Given as a long to match the combo's value type; a boxed int 2 does not equal a
            // boxed long 2.
            F<UIComboBox>("cbxInterface_down").SelectedValue = 2L;
            // Choosing the download interface also rewrites the shared globals: ids, interface
            // number, centre URL and business DLL.
            Assert.Equal(2, GlobalVariables.interfaceDr_Download);
            Assert.Equal(2, GlobalVariables.interfaceDr);
            Assert.Equal("S", GlobalVariables.InterfaceID);
            Assert.Equal("http://127.0.0.1:18081", GlobalVariables.centerURL);
            Assert.Equal("DordaVik.dll", GlobalVariables.businessDllName);
        }

        [Fact]
        public void DownloadedCatalogueQueriesEachTypeWithFiltersAndPages()
        {
            F<TabControl>("tabControl1").SelectedIndex = 1;
            var type = F<UIRadioButtonGroup>("rbgDirecType");
            var grid = Grid("dgvDirectoy");
            type.SelectedIndex = 0;
            Call("btnQuery_Click", null, EventArgs.Empty);
            // With 50 rows per page, the first page shows 50 of 70.
            Assert.Equal(50, grid.Rows.Count);
            Assert.Equal(70, F<UIPagination>("pgDownload").TotalCount);
            // Requests page 2 with 50 per page. Rows 51 to 70 leave 20, starting at XA00000051.
            Call("pgDownload_PageChanged", null, null, 2, 50);
            Assert.Equal(20, grid.Rows.Count);
            Assert.Equal("XA00000051", grid.Rows[0].Cells["Code"].Value);

            F<UITextBox>("tbDircetoryName").Text = "中心药品000";
            Call("btnQuery_Click", null, EventArgs.Empty);
            Assert.Equal(9, grid.Rows.Count);
            // Each filter is cleared before the next query, so every count comes from one filter
            // alone.
            F<UITextBox>("tbDircetoryName").Text = "";
            F<UITextBox>("tbDirectoryCode").Text = "XA0000005";
            Call("btnQuery_Click", null, EventArgs.Empty);
            Assert.Equal(10, grid.Rows.Count);
            F<UITextBox>("tbDirectoryCode").Text = "";
            type.SelectedIndex = 2;
            Call("btnQuery_Click", null, EventArgs.Empty);
            Assert.Equal(5, grid.Rows.Count);
            // Type 8 changes the column layout: the fourth column binds PinyinSearchCode, and
            // codes such as 310 appear.
            type.SelectedIndex = 8;
            Call("btnQuery_Click", null, EventArgs.Empty);
            Assert.Equal("PinyinSearchCode", grid.Columns[3].DataPropertyName);
            Assert.Contains(grid.Rows.Cast<DataGridViewRow>(), r => (string)r.Cells["Code"].Value == "310");
        }

        [Fact]
        public void DownloadedCatalogueFollowsTheDownloadInterface()
        {
            F<TabControl>("tabControl1").SelectedIndex = 1;
            F<UIRadioButtonGroup>("rbgDirecType").SelectedIndex = 0;
            // Only the interface differs from the query above, yet 3 rows come back. The catalogue
            // query therefore follows the download interface.
            F<UIComboBox>("cbxInterface_down").SelectedValue = 2L;
            Call("btnQuery_Click", null, EventArgs.Empty);
            Assert.Equal(3, Grid("dgvDirectoy").Rows.Count);
        }

        [Fact]
        public void HisItemsAllPageThroughTheCatalogue()
        {
            QueryHis(0, "rbAll");
            var grid = Grid("dgvHISDirectory");
            Assert.Equal(50, grid.Rows.Count);
            // 60 HIS items: page 2 holds the last 10, starting at YP0051, with the unmapped flag.
            Assert.Equal(60, F<UIPagination>("pgHISDirect").TotalCount);
            Call("pgHISDirect_PageChanged", null, null, 2, 50);
            Assert.Equal(10, grid.Rows.Count);
            Assert.Equal("YP0051", grid.Rows[0].Cells["itemCode"].Value);
            Assert.Equal("未对照", grid.Rows[0].Cells["flag"].Value);
            // The filter narrows the all-items query to 10 rows.
            F<UITextBox>("tbHISDirectoryFilter").Text = "YP005";
            QueryHis(0, "rbAll");
            Assert.Equal(10, grid.Rows.Count);
        }

        [Fact]
        public void HisItemsMappedAndUnmappedFollowTheStore()
        {
            // Stores one mapping directly before querying, so at least YP0007 is mapped. The
            // finally removes it whatever fails.
            Insu("09010040", new { ID = "", HospitalDr = 50, InterfaceDr = 1, HISCode = "YP0007", HISName = "药品0007片", ChargeItemDr = 7,
                DiretoryDr = 3, State = 1, HisType = 1, InsuCode = "XA00000003", InsuName = "中心药品0003片" });
            try
            {
                var grid = Grid("dgvHISDirectory");
                QueryHis(0, "rbMaped");
                Assert.All(grid.Rows.Cast<DataGridViewRow>(), r => Assert.Equal("已对照", r.Cells["flag"].Value));
                Select(grid, "itemCode", "YP0007");
                Assert.Equal("XA00000003", grid.CurrentRow.Cells["insuCode"].Value);
                // The counts below come from this mapped total. For example, one mapped item
                // leaves 59 unmapped and 9 on page 2.
                int mapped = grid.Rows.Count;
                QueryHis(0, "rbNoMaped");
                Assert.Equal(60 - mapped, F<UIPagination>("pgHISDirect").TotalCount);
                Call("pgHISDirect_PageChanged", null, null, 2, 50);
                Assert.Equal(10 - mapped, grid.Rows.Count);
                // Checks the bound DataTable's rows rather than the grid cells to confirm that
                // YP0007 is absent.
                Assert.DoesNotContain(((DataTable)grid.DataSource).Select(), r => (string)r["itemCode"] == "YP0007");
            }
            finally { Unmap("YP0007"); }
        }

        [Fact]
        public void CentreCataloguePagesWithItsOwnType()
        {
            QueryCentre(0);
            var grid = Grid("dgvCenterDirectory");
            Assert.Equal(50, grid.Rows.Count);
            Assert.Equal(70, F<UIPagination>("pgCenterDirect").TotalCount);
            // The download tab's type group is changed before paging, yet page 2 still holds the
            // type-0 rows. Paging therefore keeps the centre tab's own type.
            F<UIRadioButtonGroup>("rbgDirecType").SelectedIndex = 2;
            Call("pgCenterDirect_PageChanged", null, null, 2, 50);
            Assert.Equal(20, grid.Rows.Count);
            Assert.Equal("XA00000051", grid.Rows[0].Cells["Code"].Value);
        }

        [Fact]
        public void MapAndCancelByMenu()
        {
            try
            {
                // Both grids are filled for type 2. Mapping links the current row of each grid.
                QueryHis(2, "rbAll");
                QueryCentre(2);
                Select(Grid("dgvHISDirectory"), "itemCode", "HC0002");
                Select(Grid("dgvCenterDirectory"), "Code", "T3000008");
                Call("tsmiMapping_Click", null, EventArgs.Empty);
                Assert.Equal("已对照", Grid("dgvHISDirectory").CurrentRow.Cells["flag"].Value);
                // Type 2 rows are stored under hisType "consumables".
                Assert.Equal("T3000008", MappedTo("consumables", "HC0002"));
                // This menu item cancels the mapping just made, resetting the flag and removing
                // the stored entry.
                Call("toolStripMenuItem2_Click", null, EventArgs.Empty);
                Assert.Equal("未对照", Grid("dgvHISDirectory").CurrentRow.Cells["flag"].Value);
                Assert.Null(MappedTo("consumables", "HC0002"));
            }
            finally { Unmap("HC0002"); }
        }

        [Fact]
        public void MapAndCancelByDoubleClick()
        {
            try
            {
                QueryHis(1, "rbAll");
                QueryCentre(1);
                var his = Grid("dgvHISDirectory");
                Select(his, "itemCode", "ZL0003");
                Select(Grid("dgvCenterDirectory"), "Code", "T2000004");
                // The first double click maps the selected pair and the second cancels it. Select
                // runs again after each click so the assertions read the ZL0003 row.
                Call("dgvHISDirectory_DoubleClick", his, EventArgs.Empty);
                Select(his, "itemCode", "ZL0003");
                Assert.Equal("T2000004", his.CurrentRow.Cells["insuCode"].Value);
                Assert.Equal("已对照", his.CurrentRow.Cells["flag"].Value);
                Call("dgvHISDirectory_DoubleClick", his, EventArgs.Empty);
                Select(his, "itemCode", "ZL0003");
                Assert.Equal("未对照", his.CurrentRow.Cells["flag"].Value);
                Assert.Null(MappedTo("diagnosi", "ZL0003"));
            }
            finally { Unmap("ZL0003"); }
        }

        [Fact]
        public void MappingFailsWhenTheServiceIsDown()
        {
            QueryHis(2, "rbAll");
            QueryCentre(2);
            Select(Grid("dgvHISDirectory"), "itemCode", "HC0005");
            string ip = GlobalVariables.insuIrisServiceIP;
            // Only the Mapping call sees this address. The finally restores it even if Mapping
            // throws, so later tests are unaffected. The row then shows the failure flag and
            // nothing is stored.
            GlobalVariables.insuIrisServiceIP = "http://127.0.0.1:9";
            try { Call("Mapping"); }
            finally { GlobalVariables.insuIrisServiceIP = ip; }
            Assert.Equal("对照失败", Grid("dgvHISDirectory").CurrentRow.Cells["flag"].Value);
            Assert.Null(MappedTo("consumables", "HC0005"));
        }

        [Fact]
        public void InterfaceSettingsQueryUnlockAddEditDeleteSave()
        {
            var grid = Grid("dgvInterface");
            F<TabControl>("tabControl1").SelectedIndex = 2; // the settings tab, so the grid has its size on screen
            Call("btnIntefaceQuery_Click", null, EventArgs.Empty);
            Assert.Equal(2, grid.Rows.Count);
            // The grid loads read-only; uiButton1 unlocks it for editing.
            Assert.True(grid.ReadOnly);
            Call("uiButton1_Click", null, EventArgs.Empty);
            Assert.False(grid.ReadOnly);

            Call("btnInterfaceAdd_Click", null, EventArgs.Empty);
            // The hospital goes through the combo cell's editor, matched by its displayed name.
            grid.CurrentCell = grid.Rows[grid.Rows.Count - 1].Cells["HospitalDr"]; // the hospital is picked in its combo cell
            grid.BeginEdit(true);
            var combo = (ComboBox)grid.EditingControl;
            combo.SelectedIndex = combo.FindStringExact("示例医院");
            grid.CurrentCell = grid.Rows[grid.Rows.Count - 1].Cells["InterfaceNO"];
            // The remaining fields of the new row are written straight into the bound DataTable's
            // last row.
            var dt = (DataTable)grid.DataSource;
            DataRow added = dt.Rows[dt.Rows.Count - 1];
            added["InterfaceNO"] = "T";
            added["InterfaceName"] = "测试接口";
            grid.CurrentCell = grid.Rows[0].Cells["AreaCode"]; // off to the right: the grid scrolls to it, as the user scrolls and clicks
            grid.BeginEdit(true);
            grid.EditingControl.Text = "510199";
            // Moving the current cell commits the AreaCode text typed into the editor before the
            // save.
            grid.CurrentCell = grid.Rows[0].Cells["UseFlag"];
            Call("btnInterfceSave_Click", null, EventArgs.Empty);
            // Reads back every interface of hospital 50: three now, with the edited row first and
            // the new row third.
            var stored = (JArray)Insu("09010003", new { HospitalDr = 50, InterfaceID = "" })["result"]["data"];
            Assert.Equal(3, stored.Count);
            Assert.Equal("510199", (string)stored[0]["AreaCode"]);
            Assert.Equal("测试接口", (string)stored[2]["InterfaceName"]);
            Assert.Equal(50, (int)stored[2]["HospitalDr"]);
            Assert.Equal("示例医院", grid.Rows[2].Cells["HospitalDr"].FormattedValue);

            // The DataSource is fetched again after the save. The new row must carry the stored
            // ID, so the delete below targets the stored record.
            dt = (DataTable)grid.DataSource;
            Assert.Equal((long)stored[2]["ID"], dt.Rows[2]["ID"]);
            dt.Rows[0]["AreaCode"] = "510100";
            grid.CurrentCell = grid.Rows[2].Cells["InterfaceName"];
            // Deletes the new row and saves it together with a second AreaCode edit. The store
            // goes back to two rows with the edit kept.
            Call("btnInterfaceDelete_Click", null, EventArgs.Empty);
            Call("btnInterfceSave_Click", null, EventArgs.Empty);
            stored = (JArray)Insu("09010003", new { HospitalDr = 50, InterfaceID = "" })["result"]["data"];
            Assert.Equal(2, stored.Count);
            Assert.Equal("510100", (string)stored[0]["AreaCode"]);
        }

        [Fact]
        public void MappingOnSortedGridsSendsTheSelectedRows()
        {
            try
            {
                QueryHis(2, "rbAll");
                QueryCentre(2);
                var his = Grid("dgvHISDirectory");
                var centre = Grid("dgvCenterDirectory");
                // Sorting both grids descending makes the display order differ from the bound
                // table order. The stored IDs must match the selected rows' DataBoundItem.
                his.Sort(his.Columns["itemCode"], System.ComponentModel.ListSortDirection.Descending);
                centre.Sort(centre.Columns["Code"], System.ComponentModel.ListSortDirection.Descending);
                Select(his, "itemCode", "HC0002");
                Select(centre, "Code", "T3000008");
                Call("tsmiMapping_Click", null, EventArgs.Empty);
                var map = Insu("09010058", new { alias = "HC0002", HospitalDr = 50, InterfaceDr = 1, hisType = "consumables" }, 100)["result"]["Data"]
                    .First(m => (string)m["HisCode"] == "HC0002");
                // The stored ChargeItemDr and DiretoryDr must equal the IDs of the rows that were
                // selected.
                Assert.Equal(((DataRowView)his.CurrentRow.DataBoundItem)["ID"].ToString(), map["ChargeItemDr"].ToString());
                Assert.Equal(((DataRowView)centre.CurrentRow.DataBoundItem)["ID"].ToString(), map["DiretoryDr"].ToString());
            }
            finally { Unmap("HC0002"); }
        }

        [Fact]
        public void InterfaceSaveIsNotSentAgainWhenTheListCannotReload()
        {
            var grid = Grid("dgvInterface");
            F<TabControl>("tabControl1").SelectedIndex = 2;
            Call("btnIntefaceQuery_Click", null, EventArgs.Empty);
            Call("uiButton1_Click", null, EventArgs.Empty);
            Call("btnInterfaceAdd_Click", null, EventArgs.Empty);
            var dt = (DataTable)grid.DataSource;
            DataRow added = dt.Rows[dt.Rows.Count - 1];
            added["HospitalDr"] = 50;
            added["InterfaceNO"] = "R";
            added["InterfaceName"] = "重存接口";
            string his = GlobalVariables.hisIrisServiceIP;
            var timer = new Timer { Interval = 100 }; // closes the message boxes the saves show
            // Every 100 ms, closes every visible form other than the main one.
            timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f != form && f.Visible).ToList().ForEach(f => f.Close());
            timer.Start();
            try
            {
                GlobalVariables.hisIrisServiceIP = "http://127.0.0.1:9"; // the hospital list, read first on reload, cannot be had
                Call("btnInterfceSave_Click", null, EventArgs.Empty);
                GlobalVariables.hisIrisServiceIP = his;
                // The retry, with the address restored, must leave exactly one R row. Exactly one
                // shows the first attempt's insert was not sent again.
                Call("btnInterfceSave_Click", null, EventArgs.Empty);
                Assert.Single(Insu("09010003", new { HospitalDr = 50, InterfaceID = "" })["result"]["data"], i => (string)i["InterfaceNO"] == "R");
            }
            finally
            {
                timer.Dispose();
                GlobalVariables.hisIrisServiceIP = his;
                // Deletes every R row by ID, however many the run left.
                foreach (var i in Insu("09010003", new { HospitalDr = 50, InterfaceID = "" })["result"]["data"].Where(i => (string)i["InterfaceNO"] == "R"))
                    Insu("09010006", new { ID = (string)i["ID"] });
            }
        }

        [Fact]
        public void InterfaceBlankRowAddedThenDeleted()
        {
            var grid = Grid("dgvInterface");
            F<TabControl>("tabControl1").SelectedIndex = 2;
            Call("btnIntefaceQuery_Click", null, EventArgs.Empty);
            Call("uiButton1_Click", null, EventArgs.Empty);
            Call("btnInterfaceAdd_Click", null, EventArgs.Empty);
            grid.CurrentCell = grid.Rows[grid.Rows.Count - 1].Cells["InterfaceName"];
            // A blank row deleted before any save leaves both the table and the grid at the two
            // loaded rows.
            Call("btnInterfaceDelete_Click", null, EventArgs.Empty);
            Assert.Equal(2, ((DataTable)grid.DataSource).Rows.Count);
            Assert.Equal(2, grid.Rows.Count);
        }
    }
}
