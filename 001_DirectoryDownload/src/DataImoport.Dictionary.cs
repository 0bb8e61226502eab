/*
 * Imports dictionary entries from a JSON array into the insurance service in batches of 50, and
 * moves a progress bar on each entry. Each entry's type, value, label, parent_value and vali_flag
 * are copied into a record. The operator, hospital and download-interface IDs are added from
 * GlobalVariables. Each batch is sent through applyDataToIris with entry code 09010011. Failed
 * batches are counted and their messages joined, and a finally block writes a log line with the
 * input and the result text.
 */
namespace DirectoryDownload
{
    using Newtonsoft.Json.Linq;
    using Sunny.UI;
    using System;

    internal partial class DataImoport
    {
        public JObject importDictinary(UIProcessBar uiProcessBar, JArray jaList)
        {
            int errorNum = 0;
            string errorMsg = "";
            string resultText = "";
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
                    dictEntry.updateUserID = GlobalVariables.operatorNO;
                    dictEntry.HospitalDr = GlobalVariables.hospitalDr;
                    dictEntry.InterfaceDr = GlobalVariables.interfaceDr_Download;
                    // A missing key yields a null token, so ToString throws and the catch returns
                    // an exception result; batches already sent are not undone.
                    dictEntry.Type = jaList[i]["type"].ToString();
                    dictEntry.Code = jaList[i]["value"].ToString();
                    dictEntry.Name = jaList[i]["label"].ToString();
                    dictEntry.Description = jaList[i]["parent_value"].ToString();
                    dictEntry.PinyinSearchCode = "";
                    dictEntry.ValiFlag = jaList[i]["vali_flag"].ToString();
                    dictEntry.UseFlag = 1;
                    values.Add(dictEntry);
                    int done = i + 1;
                    string entryCode = "09010011";
                    // For 120 entries, batches go out at done = 50 and 100, and the final 20 are
                    // sent by the check below when done = 120.
                    if ((done % 50) == 0)
                    {
                        if (i != 0)
                        {
                            JObject irisReturnJson = this.applyDataToIris(entryCode, values);
                            if (irisReturnJson["errorCode"].ToString() != "0")
                            {
                                errorNum++;
                                errorMsg = errorMsg + "\r\n" + irisReturnJson["errorMessage"].ToString();
                            }
                            values = new JArray();
                        }
                    }
                    // Sends the leftover partial batch on the last entry; when count is a multiple
                    // of 50, the block above has already sent everything.
                    if (((done == count) && ((done % 50) != 0)) && (done != 0))
                    {
                        JObject irisReturnJson = this.applyDataToIris(entryCode, values);
                        if (irisReturnJson["errorCode"].ToString() != "0")
                        {
                            errorNum++;
                            errorMsg = errorMsg + "\r\n" + irisReturnJson["errorMessage"].ToString();
                        }
                        values = new JArray();
                    }
                }
                // The returned code is minus the number of failed batches, e.g. -2 when two
                // batches failed; an empty list makes no calls and gives 0.
                result = DirectoryDownload.Helper.JsonHelper.getIrisReturnJson(0 - errorNum, errorMsg, new JObject());
                resultText = result.ToString();
                return result;
            }
            catch (Exception exception)
            {
                result = DirectoryDownload.Helper.JsonHelper.getIrisExceptionJson(-1, "importDictinary", exception.Message);
                resultText = result.ToString();
                return result;
            }
            finally
            {
                GlobalVariables.writeLog("importDictinary", jaList.ToString(), resultText);
            }
        }
    }
}
