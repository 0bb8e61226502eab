/*
 * Maps one tab-split day-surgery row into a catalogue JSON record, and holds the shared helper
 * that sends a batch of records to the insurance service. The helper wraps the batch with an entry
 * code and the operator ID. Batch importers build records with the row mappers, then call
 * applyDataToIris and read errorCode and errorMessage from its result.
 */
using DirectoryDownload.Helper;
using Microsoft.Win32.SafeHandles;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Data.SqlClient;

namespace DirectoryDownload
{
    partial class DataImoport
    {
        /// <summary>
        /// 读取和导入日间手术的限制类型
        /// </summary>
        private JObject GetDaySurgeryJsonByTxt(string[] arr)
        {
            // arr must hold at least 11 columns, since arr[10] is read; arr[0] is not used, and
            // HisType is always "8" whatever the row contains.
            dynamic json = new JObject();
            json.updateUserID = GlobalVariables.operatorNO;
            json.ID = "";
            json.HospitalDr = GlobalVariables.hospitalDr;
            json.InterfaceDr = GlobalVariables.interfaceDr_Download;
            json.Code = arr[1];
            json.Name = arr[2];
            json.HisType = "8";//日间手术限制
            json.HisTypeName = "日间手术";
            json.Connotation = arr[8];
            json.ValidFlag = arr[3];
            json.Note = arr[9];
            json.VersionNO = arr[7];
            json.VersionName = arr[10];
            json.UseFlag = 1;
            json.UniqueRecordNO = arr[4];

            return json;
        }

        #region Common
        //组装参数并且调用 ApplyDataToIris 共用方法
        private JObject applyDataToIris(string code, JArray jaParam)
        {
            JObject jo = new JObject();
            try
            {
                jo.Add(new JProperty("params", jaParam));
                jo.Add("code", code);
                jo.Add("updateUserID", GlobalVariables.operatorNO);

                InvokeHelper invoker = new InvokeHelper();
                return invoker.invokeInsuService(jo.ToString(), "applyDataToIris");
            }
            catch (Exception ex)
            {
                // An exception while building or sending becomes an error object with code -1, so
                // callers always receive a JObject to check.
                return JsonHelper.getIrisExceptionJson(-1, "applyDataToIris", ex.Message);
            }
        }
        #endregion
    }
}
