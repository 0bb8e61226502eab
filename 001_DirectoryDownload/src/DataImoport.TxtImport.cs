/*
 * Reads a tab-separated catalogue file and turns each line into a record with the mapper chosen by
 * direcType. The records go to the insurance service in batches of size through applyDataToIris,
 * with entry code 09010035. The progress bar tracks lines, failed batches are counted and their
 * messages collected, and any exception yields an error result with code -1.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Concurrent;
using DirectoryDownload.Helper;
using Sunny.UI;
using System.Windows.Forms;

namespace DirectoryDownload
{
    partial class DataImoport
    {
        public JObject importDataToIrisByTxt(string txtPath, int size, int direcType, UIProcessBar processBar)
        {
            int entryErrorNum = 0;
            string entryErrorNumMsg = "";
            try
            {
                // The whole file is loaded at once; an empty file skips the loop and returns zero
                // failures.
                string[] lines = System.IO.File.ReadAllLines(txtPath);
                dynamic jsonArray = new JArray();
                int count = lines.Length;
                processBar.Maximum = count;
                for (int i = 0; i < count; i++)
                {
                    processBar.Value = (i + 1);
                    // Lets the progress bar repaint while this loop runs on the UI thread.
                    Application.DoEvents();
                    string line = lines[i];
                    string[] arrLines = line.Split('\t');
                    string entryCode = string.Empty;
                    // direcType 1 to 8 selects the mapper; any other value adds no record, but the
                    // line still counts toward the batch checks below.
                    switch (direcType)
                    {
                        case 1:
                            jsonArray.Add(GetDrugsJsonByTxt(arrLines));
                            break;
                        case 2:
                            jsonArray.Add(GetMedicalServiceJsonByTxt(arrLines));
                            break;
                        case 3:
                            jsonArray.Add(GetMaterialJsonByTxt(arrLines));
                            break;
                        case 4:
                            jsonArray.Add(GetDiagnoseJsonByTxt(arrLines));
                            break;
                        case 5:
                            jsonArray.Add(GetOperationJsonByTxt(arrLines));
                            break;
                        case 6:
                            jsonArray.Add(GetChronicDiseaseJsonByTxt(arrLines));
                            break;
                        case 7:
                            jsonArray.Add(GetDRGsJsonByTxt(arrLines));
                            break;
                        case 8:
                            jsonArray.Add(GetDaySurgeryJsonByTxt(arrLines));
                            break;
                    }
                    entryCode = "09010035";
                    int done = i + 1;
                    // A size of 0 makes this modulo throw DivideByZeroException, which the catch
                    // below handles. With size 100 and 250 lines, batches go out at done = 100 and
                    // 200, and the last 50 at done = 250.
                    if (done % size == 0 && i != 0)
                    {
                        JObject irisReturnJson = applyDataToIris(entryCode, jsonArray);
                        if (irisReturnJson["errorCode"].ToString() != "0")
                        {
                            entryErrorNum = entryErrorNum + 1;
                            entryErrorNumMsg = "\r\n" + entryErrorNumMsg + irisReturnJson["errorMessage"].ToString();
                        }
                        jsonArray = new JArray();
                    }
                    // Sends the remaining partial batch on the last line.
                    if (done == count && done % size != 0)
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
                // The returned code is minus the number of failed batches.
                return JsonHelper.getIrisReturnJson((0 - entryErrorNum), entryErrorNumMsg, new JObject());
            }
            catch (Exception ex)
            {
                return JsonHelper.getIrisExceptionJson(-1, "importDataToIrisByTxt", ex.Message);
            }
        }
    }
}
