/*
 * Reads a tab-separated file and builds one JSON record per line with the builder chosen by
 * direcType. The records go to applyDataToIris in batches of size under entry code 09010035, and
 * the progress bar moves once per line. Failed batches are counted, and their messages are
 * collected into the returned result.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sunny.UI;
using System.Windows.Forms;
using DordaVik.Helper;

namespace DordaVik
{
    partial class DataImoport
    {
        public JObject importDataToIrisByTxt(string txtPath, int size, int direcType, UIProcessBar processBar)
        {
            // Counts batches whose reply errorCode is not "0". The result code is 0 minus this
            // count, so two failed batches give -2.
            int entryErrorNum = 0;
            string entryErrorNumMsg = "";
            try
            {
                // The whole file is read at once. An empty file skips the loop and returns code 0
                // with no message.
                string[] lines = System.IO.File.ReadAllLines(txtPath);
                dynamic jsonArray = new JArray();
                int count = lines.Length;
                processBar.Maximum = count;
                for (int i = 0; i < count; i++)
                {
                    processBar.Value = i + 1;
                    // DoEvents lets the form repaint the progress bar while this loop holds the UI
                    // thread.
                    Application.DoEvents();
                    string line = lines[i];
                    string[] columns = line.Split('\t');
                    string entryCode = string.Empty;
                    // A direcType outside 1 to 8 adds nothing, yet the batch checks below still
                    // run.
                    switch (direcType)
                    {
                        case 1:
                            jsonArray.Add(GetDrugsJsonByTxt(columns));
                            break;
                        case 2:
                            jsonArray.Add(GetMedicalServiceJsonByTxt(columns));
                            break;
                        case 3:
                            jsonArray.Add(GetMaterialJsonByTxt(columns));
                            break;
                        case 4:
                            jsonArray.Add(GetDiagnoseJsonByTxt(columns));
                            break;
                        case 5:
                            jsonArray.Add(GetOperationJsonByTxt(columns));
                            break;
                        case 6:
                            jsonArray.Add(GetChronicDiseaseJsonByTxt(columns));
                            break;
                        case 7:
                            jsonArray.Add(GetDRGsJsonByTxt(columns));
                            break;
                        case 8:
                            jsonArray.Add(GetDaySurgeryJsonByTxt(columns));
                            break;
                    }
                    entryCode = "09010035";
                    int n = i + 1;
                    if (n % size == 0 && i != 0)
                    {
                        JObject irisReturnJson = applyDataToIris(entryCode, jsonArray);
                        if (irisReturnJson["errorCode"].ToString() != "0")
                        {
                            entryErrorNum = entryErrorNum + 1;
                            // The line break goes in front of all the text gathered so far, and
                            // the new message follows it.
                            entryErrorNumMsg = "\r\n" + entryErrorNumMsg + irisReturnJson["errorMessage"].ToString();
                        }
                        jsonArray = new JArray();
                    }
                    if (n == count && n % size != 0)
                    {
                        JObject irisReturnJson = applyDataToIris(entryCode, jsonArray);
                         if (irisReturnJson["errorCode"].ToString() != "0")
                         {
                             entryErrorNum = entryErrorNum + 1;
                             entryErrorNumMsg = "\r\n" + entryErrorNumMsg + irisReturnJson["errorMessage"].ToString();
                         }
                         jsonArray = new JArray();
                    }
                }
                return JsonHelper.setIrisReturnValue((0 - entryErrorNum), entryErrorNumMsg, new JObject());
            }
            catch (Exception ex)
            {
                // An exception ends the loop, so lines after the failing one are never processed.
                return JsonHelper.setExceptionJson(-1, "importDataToIrisByTxt", ex.Message);
            }
        }

        /// <summary>
        /// Only the exact text "null" becomes an empty string. Any other value, including null, is
        /// returned as it is.
        /// </summary>
        string convertArrayNull(string arrayValue)
        {
            string value = string.Empty;
            if (arrayValue == "null")
            {
                value = "";
            }
            else
            {
                value = arrayValue;
            }

            return value;
        }
    }
}
