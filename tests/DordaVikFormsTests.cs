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

        /// <summary>
        /// Unlike the readers in the other test classes, this one also finds public fields.
        /// </summary>
        private static T Field<T>(object form, string name) =>
            (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);

        // Runs answer on the first shown form that matches, from inside the caller's modal loop.
        private static void Answer(Func<Form, bool> match, Action<Form> answer)
        {
            // The timer stops before calling answer, so answer runs once even while the form stays
            // open.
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
                // Sorting descending puts the 390 record in grid row 0. The dialog must still
                // report its index in the original array, 1.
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
            // When the cashier cancels, showSettlementForm returns -1 and gives the reason through
            // outParam. The shown table was captured before the cancel click.
            Assert.Equal(-1, new HisMainBusiness().showSettlementForm(setl, out string outParam));
            Assert.Equal("收款员取消", outParam);
            // The shown table lists the total medical fee first and the personal cash payment
            // second.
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

        [Fact]
        public void JsonMapperWritesTopLevelArraysNestedValuesAndFannedOutTargets()
        {
            // A random name keeps runs from sharing a configuration file. The finally deletes the
            // file from the temp config folder.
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
                // "codes[].code" wraps the value in a one-element array of objects. "psn,info.psn"
                // fans one source out to two targets, and the object value of addr is copied whole
                // under info.
                Assert.Equal("{\"codes\":[{\"code\":\"A\"}],\"psn\":\"1\",\"info\":{\"psn\":\"1\",\"addr\":{\"city\":\"X\"}}}", result.ToString(Newtonsoft.Json.Formatting.None));
            }
            finally
            {
                File.Delete(Path.Combine(Path.GetTempPath(), "config", name + ".json"));
            }
        }
    }
}
