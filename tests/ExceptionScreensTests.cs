/*
 * Drives the exception handling, settlement checklist and JSON mapping forms end to end. Each test
 * first prepares data through the centre trades (Centre, Inpatient) and the platform services
 * (Save, Sql). Work then shows the form modally, and from timer ticks inside its message loop the
 * test sets private controls and calls private click handlers by reflection (Field, Click, Pick).
 * Work returns the text of each dialog it answered, so a test asserts on those texts and on rows
 * read back through Sql once the form has closed. The constructor's Init runs before every test,
 * which uses the fixed Psn and its own random adm.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DordaVik;
using DordaVik.Business;
using DordaVik.Forms;
using DordaVik.Helper;
using DordaVik.Variables;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Enterprise.Tests
{
    // The exception (AgentFun "Exception"), settlement checklist (AgentFun "Print") and mapping screens as their users
    // work them, after the host's Init: the form is shown, its controls set and its handlers called, while a timer
    // answers every message box and preview. Iris stand-in on 127.0.0.1:18080, centre stand-in on 127.0.0.1:18081.
    [Collection("DordaVik")]
    public class ExceptionScreensTests
    {
        /// <summary>
        /// Folder of the assembly that holds InsuBusiness; the sample, card and config paths are
        /// all built from it.
        /// </summary>
        private static readonly string Dir = Path.GetDirectoryName(typeof(InsuBusiness).Assembly.Location);
        private const string Psn = "11000000000000000001";
        /// <summary>
        /// Lets Field and Click reach private as well as public instance members of a form.
        /// </summary>
        private const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        /// <summary>
        /// A fresh random id for each test instance, from 20000 to 919999 (Next(900000) gives 0 to
        /// 899999). It becomes the admID, the fee serial and the names searched, so queries match
        /// only the rows this test made.
        /// </summary>
        private readonly int adm = 20000 + new Random().Next(900000);
        private readonly InvokeHelper invoker = new InvokeHelper();
        /// <summary>
        /// Filled by Inpatient; later read for its setl_time and copied into a second settlement
        /// record.
        /// </summary>
        private JObject setlinfo;

        public ExceptionScreensTests()
        {
            // Set before Init so that paths relative to the current directory resolve against the
            // test output folder.
            Environment.CurrentDirectory = Dir;
            Environment.SetEnvironmentVariable("CARD_FILE", Path.Combine(Dir, "../../../../stubs/native/card.sample.txt"));
            new InsuBusiness().Init(File.ReadAllText(Path.Combine(Dir, "../../../../examples/HisCaller/samples/Init.json")));
        }

        /// <summary>
        /// GetField on the form's concrete type; a misspelled name yields null there and then a
        /// NullReferenceException on GetValue.
        /// </summary>
        private static T Field<T>(Form f, string name) => (T)f.GetType().GetField(name, Any).GetValue(f);

        /// <summary>
        /// Calls a handler as a click would, with a null sender and EventArgs.Empty; anything it
        /// throws arrives wrapped in a TargetInvocationException.
        /// </summary>
        private static void Click(Form f, string handler) => f.GetType().GetMethod(handler, Any).Invoke(f, new object[] { null, EventArgs.Empty });

        /// <summary>
        /// Requires the grid to be bound directly to a DataTable, otherwise the cast throws.
        /// </summary>
        private static DataTable Rows(Form f, string grid) => (DataTable)Field<DataGridView>(f, grid).DataSource;

        /// <summary>
        /// Finds the first table row whose column equals value and selects the grid row at the same
        /// index. This only holds while grid order matches table order, so the sorted-grid test
        /// finds its row through DataBoundItem instead. With no match, Select gives an empty array
        /// and [0] throws.
        /// </summary>
        private static void Pick(Form f, string grid, string column, string value)
        {
            DataTable dt = Rows(f, grid);
            Field<DataGridView>(f, grid).CurrentCell = Field<DataGridView>(f, grid).Rows[dt.Rows.IndexOf(dt.Select(column + " = '" + value + "'")[0])].Cells[0];
        }

        // shows the form and works it from a timer's tick while another timer answers each dialog (Yes / OK);
        // returns the texts of the dialogs answered
        private static List<string> Work<T>(T form, Action<T> act) where T : Form
        {
            var shown = new List<string>();
            Exception error = null;
            // Both are WinForms timers, so their ticks run on the UI thread inside ShowDialog's
            // loop. They also run inside the loop of any modal dialog a handler opens, so a dialog
            // shown in the middle of a click is answered while that click waits.
            var answer = new Timer { Interval = 100 };
            answer.Tick += (s, e) =>
            {
                // The form list is copied with ToList, because closing dialogs while enumerating
                // OpenForms directly would change the collection being walked.
                foreach (Form d in Application.OpenForms.Cast<Form>().Where(d => d != form && d.Visible).ToList())
                {
                    // A dialog with a msgbox_text field is recorded by that field; any other
                    // window, such as a print preview, is recorded by its title.
                    shown.Add((string)d.GetType().GetField("msgbox_text", Any)?.GetValue(d) ?? d.Text);
                    // Setting DialogResult on a modal form closes it, which lets the call that
                    // opened it return.
                    d.DialogResult = DialogResult.Yes;
                }
            };
            var start = new Timer { Interval = 100 };
            start.Tick += (s, e) =>
            {
                // Waits until the form is shown; stopping the timer first makes act run only once.
                if (!form.Visible) return;
                start.Stop();
                try
                {
                    act(form);
                }
                catch (Exception ex)
                {
                    // An exception thrown in a Tick handler would not reach the test, so it is
                    // kept and rethrown once ShowDialog returns; failed Assert calls inside act
                    // are caught the same way.
                    error = ex;
                }
                // Closes the form whether act passed or failed, so ShowDialog always returns.
                form.DialogResult = DialogResult.OK;
            };
            answer.Start();
            start.Start();
            form.ShowDialog();
            answer.Dispose();
            start.Dispose();
            if (error != null) throw new Exception(error.Message, error);
            return shown;
        }

        /// <summary>
        /// Runs raw SQL through the platform with its one parameter bound as $v and returns
        /// result.data. A string holding several statements, as the mobile-pay test builds, is sent
        /// in a single call.
        /// </summary>
        private static JArray Sql(string sql, object value) => (JArray)new InvokeHelper().invokeInsuService(new JObject
        {
            ["code"] = "09010099", ["params"] = new JArray(new JObject { ["sqlStr"] = sql, ["sqlParams"] = new JObject { ["$v"] = JToken.FromObject(value) } })
        }.ToString(), "test")["result"]["data"];

        private JObject Centre(TradeEnum trade, string input)
        {
            JObject rtn = invoker.invokeCenterService(trade, JObject.Parse(input));
            // On a failure, the whole response becomes the assertion message.
            Assert.True((string)rtn["infcode"] == "0", rtn.ToString());
            return rtn;
        }

        private void Save(string code, JObject record)
        {
            // Merge overwrites any same-named properties already in record, and it changes the
            // caller's object.
            record.Merge(new JObject { ["HospitalDr"] = 50, ["InterfaceDr"] = 1, ["ValidFlag"] = 1 });
            JObject rtn = invoker.invokeInsuService(new JObject { ["code"] = code, ["params"] = new JArray(record) }.ToString(), "test");
            Assert.True((int)rtn["errorCode"] == 0, rtn.ToString());
        }

        // an inpatient visit registered, charged, discharged and settled at the centre, its settlement kept by the
        // platform; returns mdtrt_id, setl_id and the msgid of the discharge
        private string[] Inpatient()
        {
            // Registration, fee upload, discharge and settlement run in that order, and mdtrt_id
            // from the registration links all four. The fee serial includes adm, so it differs
            // from run to run.
            string mdtrt = (string)Centre(TradeEnum.InpatientReg, "{mdtrtinfo:{psn_no:'" + Psn + "',insutype:'310',begntime:'2026-12-18 08:00:00',med_type:'21'}}")["output"]["result"]["mdtrt_id"];
            Centre(TradeEnum.InpatientFeeUpload, "{feedetail:[{feedetl_sn:'" + adm + "-1',mdtrt_id:'" + mdtrt + "',med_list_codg:'XA00000001',cnt:2,pric:10}]}");
            Centre(TradeEnum.InpatientExit, "{dscginfo:{mdtrt_id:'" + mdtrt + "',psn_no:'" + Psn + "',endtime:'2026-12-18 10:00:00'}}");
            // Read between the discharge and the settlement calls;
            // HandleExceptionReversesALoggedTrade looks this msgid up in the log.
            string exit = Global.curEvt.msgid;
            setlinfo = (JObject)Centre(TradeEnum.InpatientSettlement, "{data:{mdtrt_id:'" + mdtrt + "',psn_no:'" + Psn + "'}}")["output"]["setlinfo"];
            // The record is a new JObject built from setlinfo's properties, so the added fields
            // and Save's merge leave setlinfo unchanged. The name built from adm is what the
            // checklist test searches for.
            Save("09010051", new JObject(setlinfo.Properties()) { ["admID"] = adm, ["admType"] = 2, ["BillType"] = 1, ["ConfirmFlag"] = 1, ["InsuranceAreaCode"] = "110100", ["psn_name"] = "张" + adm });
            return new[] { mdtrt, (string)setlinfo["setl_id"], exit };
        }

        [Fact]
        public void HandleExceptionCancelsAnInpatientSettlement()
        {
            // Index 1 of Inpatient's result is the setl_id.
            string setl = Inpatient()[1];
            // Assert.Empty on Work's result means the cancel finished without showing any dialog.
            Assert.Empty(Work(new HandleException(), f =>
            {
                Pick(f, "dgvSettlRecord", "SettlementID", setl);
                Click(f, "btCancleSettl_Click");
                Assert.Empty(Rows(f, "dgvSettlRecord").Select("SettlementID = '" + setl + "'"));
            }));
            // Exactly two invalid rows must carry the cancelled settlement id afterwards.
            Assert.Equal(2, Sql("SELECT ID FROM BS_MedInsuSettlement WHERE SettlementID = $v AND ValidFlag = 0", setl).Count);
        }

        [Fact]
        public void HandleExceptionRefundsAMobilePaySettlement()
        {
            // Copies the rows of admission 1003 in three tables under the new adm through a
            // temporary table t. The table is dropped after each copy so the next one can reuse
            // the name. Only his_diag and his_fee get their ID set to NULL; his_adm rows keep
            // every column except admID.
            string copy = "";
            foreach (var t in new[] { "his_adm", "his_diag", "his_fee" })
                copy += $"CREATE TEMP TABLE t AS SELECT * FROM {t} WHERE admID = 1003; UPDATE t SET admID = $v"
                    + (t == "his_adm" ? "" : ", ID = NULL") + $"; INSERT INTO {t} SELECT * FROM t; DROP TABLE t; ";
            Sql(copy, adm);
            var mp = new MobilePay("{params:[{admID:'" + adm + "',billID:'B1003',recordID:'R1003'}],insuAdmObj:{medType:'11',mdtrtCertType:'01',ecToken:'T',payAuthNo:'A',uldLatlnt:'0,0'}}", out string err);
            // Settlement and confirmation must both return 0 before any cancel is tried; err holds
            // the reason otherwise.
            Assert.True(mp.MobilePaySettlement(out err) == 0, err);
            Assert.True(mp.MobilePayConfirmSettlement(out err) == 0, err);
            // The pay order id is the only value the test has for the settlement row, so the grid
            // row is picked by PayOrdID.
            string ord = (string)Sql("SELECT PayOrdID FROM BS_MedInsuSettlement WHERE Adm_Dr = $v", adm)[0]["PayOrdID"];
            Assert.Empty(Work(new HandleException(), f =>
            {
                Pick(f, "dgvSettlRecord", "PayOrdID", ord);
                Click(f, "btCancleSettl_Click");
            }));
            // After the refund, neither the platform settlement nor the HIS settlement of this adm
            // may stay valid.
            Assert.Empty(Sql("SELECT ID FROM BS_MedInsuSettlement WHERE Adm_Dr = $v AND ValidFlag = 1", adm));
            Assert.Empty(Sql("SELECT ID FROM his_settle WHERE admID = $v AND ValidFlag = 1", adm));
            // the refund's own settlement id is kept as the cancelled settlement's new id
            JObject done = (JObject)Sql("SELECT SettlementID, CancelSettlementID FROM BS_MedInsuSettlement WHERE Adm_Dr = $v AND BillType = 1", adm)[0];
            Assert.NotEqual("", (string)done["CancelSettlementID"] ?? "");
            Assert.NotEqual((string)done["SettlementID"], (string)done["CancelSettlementID"]);
        }

        [Fact]
        public void HandleExceptionReversesALoggedTrade()
        {
            string exit = Inpatient()[2];
            // Exactly one dialog, with this text, must appear during the whole reversal.
            Assert.Equal(new[] { "冲正成功" }, Work(new HandleException(), f =>
            {
                // Sets the end of the log date range to tomorrow, so trades logged today fall
                // inside it.
                Field<DateTimePicker>(f, "dpED_Log").Value = DateTime.Today.AddDays(1);
                Field<TextBox>(f, "tbTransNO").Text = "2402";
                Click(f, "btnQueryLog_Click");
                Pick(f, "dgvLog", "msgid", exit);
                Click(f, "btnReverseByLog_Click");
            }));
        }

        [Fact]
        public void HandleExceptionSendsManualTrades()
        {
            // There are three handler calls but only two dialogs are expected, so
            // btPatInfo_ex_Click must show none here. The first send uses the typed deal number
            // and must succeed; the second, with the checkbox cleared, must fail with a message
            // naming a trade message id.
            List<string> shown = Work(new HandleException(), f =>
            {
                Field<TextBox>(f, "tbCBD_Hand").Text = "110100";
                Field<CheckBox>(f, "Chk_DealNo").Checked = true;
                Field<TextBox>(f, "tb_DealNo").Text = "1101";
                Field<RichTextBox>(f, "rtbInparam").Text = "{\"data\":{\"mdtrt_cert_type\":\"02\",\"mdtrt_cert_no\":\"110101199001011234\",\"psn_cert_type\":\"01\",\"certno\":\"110101199001011234\"}}";
                Click(f, "btnPatInfoShow_Click");
                Field<CheckBox>(f, "Chk_DealNo").Checked = false;
                Click(f, "btPatInfo_ex_Click");
                Click(f, "btnPatInfoShow_Click");
            });
            Assert.True(shown.Count == 2 && shown[0] == "调用成功！：", string.Join("|", shown));
            Assert.StartsWith("调用失败：原交易报文H00000000000202201010000000001", shown[1]);
        }

        [Fact]
        public void HandleExceptionFindsOutpatientRegistrations()
        {
            // The record is saved with PatientName, while the grid shows it in a Pat_Name column.
            Save("09010044", new JObject { ["AdmDr"] = adm, ["PatientName"] = "李四", ["InsuRegID"] = "R" + adm, ["Type"] = 3, ["OccurTime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") });
            DataTable found = null;
            Work(new HandleException(), f =>
            {
                Field<DateTimePicker>(f, "dpED_OutPatReg").Value = DateTime.Today.AddDays(1);
                Field<TextBox>(f, "tbOutPatRegID").Text = "R" + adm;
                // The fourth tab is selected before the query button is clicked.
                Field<TabControl>(f, "tabControl1").SelectedIndex = 3;
                Click(f, "btnQueryOutPatReg_Click");
                found = Rows(f, "dgvOutPatReg");
            });
            // Single fails if the query finds the id more than once.
            Assert.Equal("李四", found.Rows.Cast<DataRow>().Single()["Pat_Name"]);
        }

        [Fact]
        public void SettlementChecklistListsByDateAndNameAndPreviewsTheBill()
        {
            string setl = Inpatient()[1];
            DataTable found = null;
            List<string> shown = Work(new SettlementChecklist(), f =>
            {
                Field<TextBox>(f, "tbName").Text = "张" + adm;
                Click(f, "btnQuery_Click");
                found = Rows(f, "dgvSettlRecord");
                Pick(f, "dgvSettlRecord", "SettlementID", setl);
                // btnPrint_Click is public, so it is called directly rather than through Click.
                f.btnPrint_Click(null, null);
            });
            // The time shown in the grid must equal the setl_time text the centre returned.
            Assert.Equal((string)setlinfo["setl_time"], found.Select("SettlementID = '" + setl + "'")[0]["SettlementTime"]);
            // The preview is the only window answered, and it is recorded by its title.
            Assert.Equal(new[] { "打印预览 - 医保结算单" }, shown);
        }

        [Fact]
        public void JsonMappingFormMapsSavesReloadsTestsAndMocks()
        {
            string name = "T" + adm, source = "{\"psn_no\":\"1\",\"diseinfo\":[{\"diag_code\":\"J06\"}]}";
            Work(new JsonMappingForm(source, "{\"data\":{\"psnNo\":\"\",\"dise\":[{\"code\":\"\"}],\"memo\":\"\"}}", name), f =>
            {
                // A null base field sends the local field to saveToExpand_Click, so it is saved
                // with no source; the other two pairs are mapped.
                foreach (var (b, l) in new[] { ("psn_no", "data.psnNo"), ("diseinfo[].diag_code", "data.dise[].code"), (null, "data.memo") })
                {
                    Field<ListBox>(f, "lstBase").SelectedItem = b;
                    Field<ListBox>(f, "lstLocal").SelectedItem = l;
                    Click(f, b == null ? "saveToExpand_Click" : "btnMap_Click");
                }
                Click(f, "btnSave_Click");
            });
            // An empty local JSON and the same name reopen the saved config. The unmapped field is
            // listed as "(*)", and it is absent from the test output.
            Work(new JsonMappingForm(source, "", name), f =>
            {
                Assert.Equal(new[] { "psn_no>data.psnNo", "diseinfo[].diag_code>data.dise[].code", "data.memo>(*)" }, Field<ListBox>(f, "lstMap").Items.Cast<string>());
                Click(f, "btnTest_Click");
                Assert.Equal("{\"data\":{\"psnNo\":\"1\",\"dise\":[{\"code\":\"J06\"}]}}", JObject.Parse(Field<RichTextBox>(f, "txtLocal").Text).ToString(Formatting.None));
                Click(f, "btnMockLocal_Click");
                Assert.Equal(name, (string)JObject.Parse(Field<RichTextBox>(f, "txtLocal").Text)["infno"]);
            });
            // Removes the config file the first form saved under this test's name.
            File.Delete(Path.Combine(Dir, "config", name + ".json"));
        }

        [Fact]
        public void JsonMappingFormEditsArrayRowsFixedValuesAndKeepsEachDirection()
        {
            string name = "M" + adm, file = Path.Combine(Dir, "config", name + ".json");
            // Stores a config beforehand with one input and one output mapping, so the test can
            // check that saving from input mode leaves the output list alone.
            var stored = new JsonMapper(name);
            stored.SetInputMapping(new List<FieldMapping> { new FieldMapping { Source = "psn_no", Target = "data.psnNo" } });
            stored.SetOutputMapping(new List<FieldMapping> { new FieldMapping { Source = "data.result", Target = "result" } });
            stored.Save();
            try
            {
                List<string> shown = Work(new JsonMappingForm(), f =>
                {
                    ListBox map = Field<ListBox>(f, "lstMap"), local = Field<ListBox>(f, "lstLocal");
                    // Double-clicks the map list while it is still empty, before anything is
                    // loaded.
                    Click(f, "lstMap_DoubleClick");
                    // the trade name typed after opening picks the config loaded
                    Field<TextBox>(f, "txtName").Text = name;
                    Field<RichTextBox>(f, "txtBase").Text = "{\"psn_no\":\"1\",\"diseinfo\":[{\"diag_code\":\"J06\"}]}";
                    Field<RichTextBox>(f, "txtLocal").Text = "{\"data\":{\"psnNo\":\"\",\"dise\":[{\"code\":\"\"}],\"tags\":[{\"kind\":\"\"}]}}";
                    Click(f, "btnLoad_Click");
                    Click(f, "btnConfig_Click");
                    Assert.Equal(new[] { "psn_no>data.psnNo" }, map.Items.Cast<string>());
                    // a fixed value or a global variable without a local field asks for one
                    local.SelectedIndex = -1;
                    Click(f, "fixValue_Click");
                    Click(f, "medtrt_id_Click");
                    Assert.Equal(1, map.Items.Count);
                    // an array child mapped and taken back again, a fixed value (the input box answered empty) under a new array
                    Field<ListBox>(f, "lstBase").SelectedItem = "diseinfo[].diag_code";
                    local.SelectedItem = "data.dise[].code";
                    Click(f, "btnMap_Click");
                    map.SelectedItem = "diseinfo[].diag_code>data.dise[].code";
                    // Double-clicking the mapped array child removes it again; that is why dise is
                    // missing from the test output.
                    Click(f, "lstMap_DoubleClick");
                    local.SelectedItem = "data.tags[].kind";
                    // The answer timer closes the value prompt with Yes and nothing typed, which
                    // gives the empty value shown as 【】.
                    Click(f, "fixValue_Click");
                    Assert.Equal(new[] { "psn_no>data.psnNo", "data.tags[].kind>【】" }, map.Items.Cast<string>());
                    Click(f, "btnTest_Click");
                    Assert.Equal("{\"data\":{\"psnNo\":\"1\",\"tags\":[{\"kind\":\"\"}]}}", JObject.Parse(Field<RichTextBox>(f, "txtLocal").Text).ToString(Formatting.None));
                    // the input list saved after the radio moved to output stays the input mapping
                    Field<RadioButton>(f, "radioOutput").Checked = true;
                    Click(f, "btnSave_Click");
                });
                Assert.Equal(new[] { "请先选中地方版属性!", "请先选中地方版属性!" }, shown.Take(2));
                var saved = new JsonMapper(name);
                Assert.Equal("result", saved.GetOutputMapping().Single().Target);
                // The fixed value is stored as a child of a data.tags[] entry, with an empty
                // value.
                Assert.Equal("", saved.GetInputMapping().Single(m => m.Target == "data.tags[]").Child.Single().Value);
            }
            finally
            {
                // Runs in finally, so the stored config is removed even when an assertion fails.
                File.Delete(file);
            }
        }

        [Fact]
        public void HandleExceptionReportsAFailedMobilePayCancelAndANoRowClick()
        {
            // a settled visit kept as a mobile-pay settlement whose order the centre does not know, so its refund fails
            Inpatient();
            // admType 3 and a pay order id built from adm make the platform treat this settlement
            // as a mobile payment that the centre has no record of.
            Save("09010051", new JObject(setlinfo.Properties()) { ["admID"] = adm, ["admType"] = 3, ["BillType"] = 1, ["ConfirmFlag"] = 1, ["InsuranceAreaCode"] = "110100", ["pay_ord_id"] = "X" + adm });
            List<string> shown = Work(new HandleException(), f =>
            {
                Pick(f, "dgvSettlRecord", "PayOrdID", "X" + adm);
                Click(f, "btCancleSettl_Click");
                // With no current cell, the second click must only ask for a row to be chosen.
                Field<DataGridView>(f, "dgvSettlRecord").CurrentCell = null;
                Click(f, "btCancleSettl_Click");
            });
            Assert.True(shown.Count == 2 && shown[0].StartsWith("移动支付结算撤销失败！"), string.Join("|", shown));
            Assert.Equal("请选择要撤销的结算记录！", shown[1]);
            // The failed refund leaves exactly one valid row; the update after it invalidates that
            // row so that later queries on this adm do not find it.
            Assert.Single(Sql("SELECT ID FROM BS_MedInsuSettlement WHERE Adm_Dr = $v AND ValidFlag = 1", adm));
            Sql("UPDATE BS_MedInsuSettlement SET ValidFlag = 0 WHERE Adm_Dr = $v", adm);
        }

        [Fact]
        public void HandleExceptionCancelsTheChosenSettlementOfASortedGrid()
        {
            string setl = Inpatient()[1];
            Assert.Empty(Work(new HandleException(), f =>
            {
                DataGridView grid = Field<DataGridView>(f, "dgvSettlRecord");
                // Sorting moves grid rows away from table order, so the row is found through its
                // DataBoundItem; the cancel must act on the row chosen, not on the row at the same
                // table index.
                grid.Sort(grid.Columns["SettlementID"], System.ComponentModel.ListSortDirection.Ascending);
                grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)((DataRowView)r.DataBoundItem)["SettlementID"] == setl).Cells[0];
                Click(f, "btCancleSettl_Click");
            }));
            Assert.Equal(2, Sql("SELECT ID FROM BS_MedInsuSettlement WHERE SettlementID = $v AND ValidFlag = 0", setl).Count);
        }
    }
}
