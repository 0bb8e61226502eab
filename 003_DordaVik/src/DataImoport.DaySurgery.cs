/*
 * Maps one split row of the day-surgery catalogue onto a JObject tagged with HisType 8, adding the
 * operator, hospital and interface ids from Global.
 */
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
            // Index 10 is the highest one read, so arr needs at least 11 entries; positions 0, 5
            // and 6 are not used.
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
    }
}
