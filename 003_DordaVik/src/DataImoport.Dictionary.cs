/*
 * Turns a JSON array of dictionary entries into import records and sends them to applyDataToIris
 * in batches of 50 under one entry code, moving the progress bar forward once per entry. Each
 * failed batch adds one to an error count and appends its message, and the negated count is
 * returned as the result code. The finally block logs the input and the result text whether the
 * import succeeds or throws.
 */
namespace DordaVik
{
    using Newtonsoft.Json.Linq;
    using Sunny.UI;
    using System;
    using DordaVik.Variables;
    using DordaVik.Helper;

    partial class DataImoport
    {
        public JObject importDictionary(UIProcessBar uiProcessBar, JArray jaList, string dictCode)
        {
            int errorCount = 0;
            string errorMessage = "";
            string datas = "";
            JObject result = new JObject();
            try
            {
                JArray values = new JArray();
                int count = jaList.Count;
                uiProcessBar.Maximum = count;
                for (int i = 0; i < jaList.Count; i++)
                {
                    uiProcessBar.Value = i + 1;
                    dynamic dictEntry = new JObject();
                    dictEntry.ID = "";
                    dictEntry.updateUserID = Global.user.ID;
                    dictEntry.HospitalDr = Global.inf.hospitalDr;
                    dictEntry.InterfaceDr = Global.inf.interfaceDr;
                    // The entry's own type is used when present; dictCode is used only when the
                    // entry has no type property.
                    dictEntry.Type = jaList[i]["type"]?.ToString() ?? dictCode;
                    // value, label, parent_value and vali_flag must exist on each entry, or
                    // ToString on the missing token throws and the whole call returns the -1
                    // exception result.
                    dictEntry.Code = jaList[i]["value"].ToString();
                    dictEntry.Name = jaList[i]["label"].ToString();
                    dictEntry.Description = jaList[i]["parent_value"].ToString();
                    dictEntry.PinyinSearchCode = "";
                    dictEntry.ValiFlag = jaList[i]["vali_flag"].ToString();
                    dictEntry.UseFlag = 1;
                    values.Add(dictEntry);
                    int done = i + 1;
                    string entryCode = "09010011";
                    if ((done % 50) == 0)
                    {
                        if (i != 0)
                        {
                            JObject irisReturnJson = this.applyDataToIris(entryCode, values);
                            if (irisReturnJson["errorCode"].ToString() != "0")
                            {
                                errorCount++;
                                errorMessage = errorMessage + "\r\n" + irisReturnJson["errorMessage"].ToString();
                            }
                            values = new JArray();
                        }
                    }
                    // Sends the remaining partial batch at the last entry; e.g. 120 entries go out
                    // as 50, 50 and then 20, while 100 entries are fully sent by the block above.
                    if (((done == count) && ((done % 50) != 0)) && (done != 0))
                    {
                        JObject irisReturnJson = this.applyDataToIris(entryCode, values);
                        if (irisReturnJson["errorCode"].ToString() != "0")
                        {
                            errorCount++;
                            errorMessage = errorMessage + "\r\n" + irisReturnJson["errorMessage"].ToString();
                        }
                        values = new JArray();
                    }
                }
                // An empty array sends nothing and returns 0; two failed batches give -2.
                result = JsonHelper.setIrisReturnValue(0 - errorCount, errorMessage, new JObject());
                datas = result.ToString();
                return result;
            }
            catch (Exception exception)
            {
                result = JsonHelper.setExceptionJson(-1, "importDictinary", exception.Message);
                datas = result.ToString();
                return result;
            }
            finally
            {
                Global.writeLog("importDictinary", jaList.ToString(), datas);
            }
        }
    }
}
