using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using DordaVik.Variables;
using DordaVik.Helper;

namespace DordaVik
{
    partial class DataImoport
    {
        /// <summary>
        /// 读取和导入日间手术的限制类型
        /// </summary>
        private JObject GetDaySurgeryJsonByTxt(string[] arr)
        {
            dynamic json = new JObject();
            json.updateUserID = Global.user.ID;
            json.ID = "";
            json.HospitalDr = Global.inf.hospitalDr;
            json.InterfaceDr = Global.inf.interfaceDr;
            json.Code = arr[1].ToString();
            json.Name = arr[2].ToString();
            json.HisType = "8";//日间手术限制
            json.HisTypeName = "日间手术";
            json.Connotation = arr[8].ToString();
            json.ValidFlag = arr[3].ToString();
            json.Note = arr[9].ToString();
            json.VersionNO = arr[7].ToString();
            json.VersionName = arr[10].ToString();
            json.UseFlag = 1;
            json.UniqueRecordNO = arr[4].ToString();

            return json;
        }
    }
}
