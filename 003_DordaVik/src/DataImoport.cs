using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DordaVik.Common;
using DordaVik.Helper;
using DordaVik.Variables;
using Sunny.UI;
using System;
using System.Linq;
using System.Windows.Forms;

namespace DordaVik
{
    partial class DataImoport
    {
        /// <summary>
        /// 将医院从中心服务器下载到的数据导入到病历首页系统
        /// </summary>
        /// <returns></returns>
        public JObject importMedDataToIris(TradeEnum trade, JObject joRtn, UIProcessBar processBar)
        {
            /**
             * joRtn数据格式为 ：
             * {
             *   "result": "cipher字符串"
             * }
             * 解密后数据格式为：
             * 
             * {
             *      result:[{code:'',name:'',py:'',wb:''},{}...] //病历首页小字典，从下载数据中提取相关项目
             * }
             */
            JObject joResult = Utils.ConvertResponse<JObject>(trade, joRtn, true);

            // The status is checked on the raw response after conversion, and a failure returns
            // its message as the exception detail.
            if (JsonHelper.parseCenterRtnValue(joRtn, out string s) != 0)
                return JsonHelper.setExceptionJson(-1, "下载目录信息失败", s);


            JArray jaResult = JArray.Parse(JsonHelper.getDestValue(joResult, "result"));
            // An empty download is treated as nothing left to import and returns -1.
            if (jaResult.Count < 1)
            {
                return JsonHelper.setIrisReturnValue(-1, "没有更多的数据了!");
            }

            foreach (var jt in jaResult)
            {
                jt["updateUserID"] = Global.user.ID;
                jt["HospitalDr"] = Global.inf.hospitalDr;
                jt["InterfaceDr"] = Global.inf.interfaceDr;

                // {code:'',name:'',py:'',wb:''}
                /*
                 从征收系统下载出来的数据，有两种格式
                -ICPC-3编码-
                    "NationalCode": "P74001",
                    "Name": "急腹症(不包括外伤性腹痛)",
                    "Py": "JFZBBKWSXFW",
                    "Wb": "MTGIJSYYYY",
                    "Code": "1::",
                    "Type": "B",
                    "LocateCode": null,
                    "LocateName": ""
                -ICD-10编码-
                  "NationalCode": "H01.102",
                  "Name": "右眼睑疖",
                  "Py": "YYJJ",
                  "Wb": "KYMC",
                  "Code": "R00130245",
                  "Type": "B",
                  "LocateCode": "R00130245",
                  "LocateName": "右眼睑疖"
                 */

                if (string.IsNullOrEmpty(jt["Name"].Text()))
                {
                    // A missing Name is filled from LocateName only when LocateName has text, so
                    // the Name may stay empty.
                    if (!string.IsNullOrEmpty(jt["LocateName"].Text()))
                    {
                        jt["Name"] = jt["LocateName"];
                    }
                }

                //病历首页小字典ICPC-3也必须有代码项目，因此将国标码与代码合并
                if (trade == TradeEnum.ICPC3Treatment)
                {
                    if (string.IsNullOrEmpty(jt["Code"].Text()))
                    {
                        jt["Code"] = jt["NationalCode"];
                    }
                    else
                    {
                        // ICPC-3 entries get a combined code, for example NationalCode "P74001"
                        // and Code "1::" become "P74001-1::". When Code is empty, only the
                        // national code is used.
                        jt["Code"] = jt["NationalCode"]?.ToString() + "-" + jt["Code"]?.ToString();
                    }
                }
            }

            int rowCount = jaResult.Count;
            // Batches of fifty keep each call to applyDataToIris small. With 123 rows, two full
            // batches of 50 are sent, then one final batch of 23.
            int onceSize = 50;//每次50项，防止一次性传送量太大，追加时遗漏数据
            int fullBatches = rowCount / onceSize;

            processBar.Maximum = rowCount;
            JObject joApply;
            for (int i = 0; i < fullBatches; i++)
            {
                // The bar is advanced before each batch is sent, and DoEvents lets the form
                // repaint during the long loop. A failed batch stops the import with its error.
                processBar.Value = (i + 1) * onceSize;
                Application.DoEvents();
                joApply = applyDataToIris("09010035",
                    JArray.Parse(JsonHelper.toJsonString(jaResult.ToList().GetRange(i * onceSize, onceSize).ToArray())));
                if (JsonHelper.parseIrisRtnValue(joApply, out s) != 0)
                    return JsonHelper.setExceptionJson(-1, "导入目录信息失败", s);
            }

            processBar.Value = rowCount;
            Application.DoEvents();
            // The remainder batch is sent only when the row count is not a multiple of fifty, so
            // an exact multiple never sends an empty array.
            if ((rowCount % onceSize) != 0)
            {
                joApply = applyDataToIris("09010035",
                JArray.Parse(JsonHelper.toJsonString(jaResult.ToList().GetRange(fullBatches * onceSize, rowCount % onceSize).ToArray())));
                if (JsonHelper.parseIrisRtnValue(joApply, out s) != 0)
                    return JsonHelper.setExceptionJson(-1, "导入目录信息失败", s);
            }

            return JsonHelper.setIrisReturnValue(0, "成功");


        }

        /// <summary>
        /// Sends one batch with the given code and the current user ID. Any exception becomes a -1
        /// result instead of being thrown, and the caller stops on a failed result.
        /// </summary>
        private JObject applyDataToIris(string code, JArray jaParam)
        {
            JObject joParam = new JObject();
            JObject joRtn = new JObject();
            string sJParam = "";
            try
            {
                joParam.Add(new JProperty("params", jaParam));
                joParam.Add("code", code);
                joParam.Add("updateUserID", Global.user.ID);
                InvokeHelper helper = new InvokeHelper();

                joRtn = helper.invokeInsuService(joParam.ToString(), "applyDataToIris");


                sJParam = joRtn.ToString();
                return joRtn;
            }
            catch (Exception ex)
            {
                joRtn = JsonHelper.setExceptionJson(-1, "applyDataToIris", ex.Message);
                sJParam = joRtn.ToString();
                return joRtn;
            }
        }
    }
}
