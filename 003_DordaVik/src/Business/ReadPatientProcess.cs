/*
 * Reads patient information, shows an outpatient registration form built from it, then stores the
 * form's JSON output with the patient JSON nested inside.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Common;
using DordaVik.Entity;
using DordaVik.Forms;
using DordaVik.Variables;
using System;

namespace DordaVik.Business
{
    class ReadPatientProcess : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {

            String patInfo = "";
            PatientService ps = new PatientService();
            int code = ps.readPatientInfo(out patInfo);
            if (code != 0)
            {
                // Returns early on a nonzero read code and passes patInfo as the error detail.
                return Exception(code, "获取基本信息", patInfo);
            }

            if ("RegisterOP".Equals(Global.operationType))
            {
                Global.pat.medType = "12";
            }


            // Runs only after medType is set, so the form sees it.
            code = hBus.showOutPatRegisterForm(patInfo, out outParam);

            if (code != 0)
            {
                // The form's own nonzero code is replaced by -1.
                return Exception(-1, "显示登记面板", outParam);
            }



            // Both strings must parse as JSON objects, or Parse throws.
            JObject result = JObject.Parse(outParam);
            JObject patObj = JObject.Parse(patInfo);
            result["patInfo"] = patObj;
            outParam = result.ToString();

            return Success();
        }

    }
}
