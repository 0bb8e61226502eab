using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DordaVik.Business;
using DordaVik.Forms;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Enterprise.Tests
{
    // DordaVik's dialogs as their callers open them: a timer answers the modal dialog the way an operator would.
    [Collection("DordaVik")]
    public class DordaVikFormsTests
    {
        public DordaVikFormsTests()
        {
            Global.hisConfig.ip = Global.insuConfig.ip = "http://127.0.0.1:18080";
            Global.hisConfig.url = "his";
            Global.insuConfig.url = "insu";
            Global.curEvt.path = Path.GetTempPath();
            Global.inf.hospitalDr = 50;
            Global.inf.interfaceDr = 1;
        }

        private static T Field<T>(object form, string name) =>
            (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);

        // Runs answer on the first shown form that matches, from inside the caller's modal loop.
        private static void Answer(Func<Form, bool> match, Action<Form> answer)
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                if (form == null) return;
                timer.Stop();
                answer(form);
            };
            timer.Start();
        }

        [Fact]
        public void PatientInsuInfoReturnsTheChosenInsuranceRecord()
        {
            var frm = new PatientInsuInfo(JObject.Parse("{\"baseinfo\":{\"psn_name\":\"张三\"},\"insuinfo\":[{\"insutype\":\"310\"},{\"insutype\":\"390\"}],\"idetinfo\":[]}"));
            Answer(f => f == frm, f =>
            {
                DataGridView dgv = Field<DataGridView>(f, "dgvInsuInfo");
                dgv.Sort(dgv.Columns[0], System.ComponentModel.ListSortDirection.Descending); // 390 first
                dgv.CurrentCell = dgv.Rows[0].Cells[0];
                ((Button)f.AcceptButton).PerformClick();
            });
            Assert.Equal(DialogResult.OK, frm.ShowDialog());
            Assert.Equal(1, frm.insuInfoIndex);
            Assert.Equal(0, frm.idInfoIndex);
        }

        [Fact]
        public void SettlementFormCancelStopsTheSettlement()
        {
            JObject setl = JObject.Parse("{\"setlinfo\":{\"medfee_sumamt\":\"320.00\",\"psn_cash_pay\":\"20.00\"}}");
            DataTable shown = null;
            Answer(f => f is SettlementForm, f =>
            {
                shown = (DataTable)Field<DataGridView>(f, "dgvSetlinfo").DataSource;
                ((Button)f.CancelButton).PerformClick();
            });
            Assert.Equal(-1, new HisMainBusiness().showSettlementForm(setl, out string outParam));
            Assert.Equal("收款员取消", outParam);
            Assert.Equal("医疗费总额", shown.Rows[0]["项目"]);
            Assert.Equal("20.00", shown.Rows[1]["金额"]);
        }

        [Fact]
        public void AnalysisRulesAreShownAndCancelRefusesToGoOn()
        {
            var frm = new PreAndInProcessAnalysisForm(JObject.Parse("{\"output\":{\"result\":[{\"rule_name\":\"超量开药\",\"vola_cont\":\"超过30天\"}]}}"));
            Answer(f => f == frm, f => ((Button)f.CancelButton).PerformClick());
            Assert.Equal(DialogResult.Cancel, frm.ShowDialog());
            Assert.Equal("超量开药", ((DataTable)Field<DataGridView>(frm, "dgvResult").DataSource).Rows[0]["rule_name"]);
        }

        // Works the form from a timer once it is shown, while another timer answers each dialog: an input box gets
        // the text typed and OK, a message box Yes.
        private static void Work(Form form, Action<Form> act, string typed = "")
        {
            Exception error = null;
            var answer = new Timer { Interval = 100 };
            answer.Tick += (s, e) =>
            {
                foreach (Form d in Application.OpenForms.Cast<Form>().Where(d => d != form && d.Visible).ToList())
                {
                    TextBox box = d.Controls.OfType<TextBox>().FirstOrDefault();
                    if (box != null) box.Text = typed;
                    d.DialogResult = box != null ? DialogResult.OK : DialogResult.Yes;
                }
            };
            var start = new Timer { Interval = 100 };
            start.Tick += (s, e) =>
            {
                if (!form.Visible) return;
                start.Stop();
                try { act(form); } catch (Exception ex) { error = ex; }
                form.DialogResult = DialogResult.OK;
            };
            answer.Start();
            start.Start();
            form.ShowDialog();
            answer.Dispose();
            start.Dispose();
            if (error != null) throw new Exception(error.Message, error);
        }

        private static void Click(Form f, string handler) =>
            f.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty });

        [Fact]
        public void JsonMappingFormEditsArrayRowsFixedValuesAndKeepsEachDirection()
        {
            string name = "M" + new Random().Next(1000000), file = Path.Combine(Path.GetTempPath(), "config", name + ".json");
            var stored = new DordaVik.Helper.JsonMapper(name);
            stored.SetInputMapping(new System.Collections.Generic.List<DordaVik.Helper.FieldMapping> { new DordaVik.Helper.FieldMapping { Source = "psn_no", Target = "data.psnNo" } });
            stored.SetOutputMapping(new System.Collections.Generic.List<DordaVik.Helper.FieldMapping> { new DordaVik.Helper.FieldMapping { Source = "data.result", Target = "result" } });
            stored.Save();
            try
            {
                Work(new JsonMappingForm(), f =>
                {
                    ListBox map = Field<ListBox>(f, "lstMap"), local = Field<ListBox>(f, "lstLocal");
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
                    // an array child mapped and taken back again, a fixed value under a new array
                    Field<ListBox>(f, "lstBase").SelectedItem = "diseinfo[].diag_code";
                    local.SelectedItem = "data.dise[].code";
                    Click(f, "btnMap_Click");
                    map.SelectedItem = "diseinfo[].diag_code>data.dise[].code";
                    Click(f, "lstMap_DoubleClick");
                    local.SelectedItem = "data.tags[].kind";
                    Click(f, "fixValue_Click");
                    Assert.Equal(new[] { "psn_no>data.psnNo", "data.tags[].kind>【X】" }, map.Items.Cast<string>());
                    Click(f, "btnTest_Click");
                    Assert.Equal("{\"data\":{\"psnNo\":\"1\",\"tags\":[{\"kind\":\"X\"}]}}", JObject.Parse(Field<RichTextBox>(f, "txtLocal").Text).ToString(Newtonsoft.Json.Formatting.None));
                    // the input list saved after the radio moved to output stays the input mapping
                    Field<RadioButton>(f, "radioOutput").Checked = true;
                    Click(f, "btnSave_Click");
                }, "X");
                var saved = new DordaVik.Helper.JsonMapper(name);
                Assert.Equal("result", saved.GetOutputMapping().Single().Target);
                Assert.Equal("X", saved.GetInputMapping().Single(m => m.Target == "data.tags[]").Child.Single().Value);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void JsonMapperWritesTopLevelArraysNestedValuesAndFannedOutTargets()
        {
            string name = "M" + new Random().Next(1000000);
            var mapper = new DordaVik.Helper.JsonMapper(name);
            mapper.SetInputMapping(new System.Collections.Generic.List<DordaVik.Helper.FieldMapping>
            {
                new DordaVik.Helper.FieldMapping { Source = "code", Target = "codes[].code" },
                new DordaVik.Helper.FieldMapping { Source = "psn", Target = "psn,info.psn" },
                new DordaVik.Helper.FieldMapping { Source = "addr", Target = "info.addr" },
            });
            mapper.Save();
            try
            {
                JObject result = mapper.MapRequest<JObject, JObject>(JObject.Parse("{\"code\":\"A\",\"psn\":\"1\",\"addr\":{\"city\":\"X\"}}"));
                Assert.Equal("{\"codes\":[{\"code\":\"A\"}],\"psn\":\"1\",\"info\":{\"psn\":\"1\",\"addr\":{\"city\":\"X\"}}}", result.ToString(Newtonsoft.Json.Formatting.None));
            }
            finally
            {
                File.Delete(Path.Combine(Path.GetTempPath(), "config", name + ".json"));
            }
        }
    }
}
