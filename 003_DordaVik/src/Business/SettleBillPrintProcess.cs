/*
 * Opens the settlement checklist form. With an empty insuAdmObj it shows the form unfiltered;
 * otherwise it passes in the visit object and prints directly when exactly one settlement record
 * is listed, and shows the dialog in every other case.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Forms;
using DordaVik.Helper;
using System.Data;
using System.Windows.Forms;

namespace DordaVik.Business
{
    internal class SettleBillPrintProcess : AbstractProcess
    {
        public override CallResult Process(JObject joInParam)
        {
            string insuAdmObj = JsonHelper.getDestValue(joInParam, "insuAdmObj");

            if (insuAdmObj == "")
            {
                SettlementChecklist fromSet = new SettlementChecklist();
                fromSet.ShowDialog();
                fromSet.Dispose();
            }
            else
            {
                JObject joAdmInfo = JObject.Parse(insuAdmObj);//就诊对象

                SettlementChecklist fromSet = new SettlementChecklist(joAdmInfo);
                string insutype = JsonHelper.getDestValue((JObject)Variables.Global.curEvt.jaSession[0], "groupID");

                // The form's constructor must fill dgvSettlRecord with a DataTable, because the
                // cast and the Rows count depend on it.
                DataTable dtSettlRecord = (DataTable)fromSet.dgvSettlRecord.DataSource;
                if (dtSettlRecord.Rows.Count == 1)
                {
                    fromSet.btnPrint_Click(null, null);
                }
                else
                {
                    fromSet.ShowDialog();
                }
                fromSet.Dispose();
            }
            // Returns code 0 with an empty message and no data on both paths.
            return IrisReturn("", null);
        }
    }
}
