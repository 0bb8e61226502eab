/*
 * Builds the JSON request envelope for a center transaction. The header fields come from shared
 * global state (interface settings, the current user, the patient and the current event), and the
 * caller's JSON text is nested under "input".
 */
using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DordaVik.Helper
{
    static partial class JsonHelper
    {
        #region 和中心交易配置接口用到的方法
        public static string setCenterInpar(string infno,string input)
        {
            dynamic jo = new JObject();

            jo.infno = infno;
            // The message id is the hospital number followed by an 18-digit timestamp down to
            // ten-thousandths of a second. It is stored on the current event first, so other code
            // can read the same id that is sent.
            Variables.Global.curEvt.msgid = Variables.Global.inf.hospitalNO + DateTime.Now.ToString("yyyyMMddHHmmssffff");
            jo.msgid = Variables.Global.curEvt.msgid;
            jo.mdtrtarea_admvs = Variables.Global.inf.areaCode;
            jo.insuplc_admdvs= Variables.Global.pat.insuplc_admdvs;
            jo.recer_sys_code = Variables.Global.inf.recivedSystem;
            jo.dev_safe_info = Variables.Global.inf.dev_safe_info;
            jo.cainfo = Variables.Global.inf.cainfo;
            jo.signtype = Variables.Global.inf.signatureType;
            jo.infver = Variables.Global.inf.version;
            jo.opter_type = Variables.Global.user.type;
            jo.opter = Variables.Global.user.ID;
            jo.opter_name = Variables.Global.user.name;
            jo.inf_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            jo.fixmedins_code = Variables.Global.inf.hospitalNO;
            jo.fixmedins_name = Variables.Global.inf.hospitalName;
            jo.sign_no = Variables.Global.curEvt.signno;
            //组合input

            JObject joInput = (JObject)JsonConvert.DeserializeObject(input);
            // The cast on the line above throws if the input text is a JSON array or a scalar
            // rather than an object.
            jo.Add("input", JObject.FromObject(joInput));

            // The parameterless ToString returns indented JSON text.
            return jo.ToString();

        }

        #endregion

    }
}
