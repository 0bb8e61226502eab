/*
 * Reuses the inpatient registration form for outpatient registration, putting back the patient's
 * medical type and hiding the discharge controls and checkboxes.
 */
using System.Windows.Forms;
using DordaVik.Variables;

namespace DordaVik.Forms
{
    /// <summary>
    /// 门诊登记：与入院登记同一界面，去掉离院方式与危重、急诊
    /// </summary>
    public class OutpatientRegistration : InpatientRegistration
    {
        public OutpatientRegistration() : this(Global.pat.medType)
        {
        }

        // 入院登记构造时把空的医疗类别置为住院"21"，门诊保留原值
        private OutpatientRegistration(string medType)
        {
            Global.pat.medType = medType;
            Text = "门诊登记";
            foreach (Control control in dblkcbxExitway.Parent.Controls)
            {
                if (control.Text == "离院方式")
                {
                    control.Visible = false;
                }
            }
            dblkcbxExitway.Visible = false;
            chkDanger.Visible = false;
            chkEmergency.Visible = false;
        }
    }
}
