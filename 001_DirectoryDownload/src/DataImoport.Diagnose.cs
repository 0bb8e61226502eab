/*
 * Builds one diagnosis record as a JObject from a catalogue line already split into fields, and
 * takes the operator, hospital and download-interface ids from GlobalVariables. Fields are read by
 * fixed position, so the array needs at least 24 entries or indexing throws.
 */
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace DirectoryDownload
{
    partial class DataImoport
    {
        /// <summary>
        /// 通过txt信息获取诊断数据信息
        /// </summary>
        private JObject GetDiagnoseJsonByTxt(string[] arr)
        {
            // Through dynamic, each assignment adds a property, and the JSON keeps them in
            // assignment order.
            dynamic jo = new JObject();
            jo.updateUserID = GlobalVariables.operatorNO;
            jo.ID = "";
            jo.HospitalDr = GlobalVariables.hospitalDr;
            jo.InterfaceDr = GlobalVariables.interfaceDr_Download;
            jo.Code = arr[10];
            jo.Name = arr[11];
            jo.HisType = "4";
            jo.HisTypeName = "诊断";
            jo.LocateCode = "";
            jo.LocateName = "";
            jo.DosageFormCode = "";
            jo.DosageFormName = "";
            jo.CategoryCode = "";
            jo.CategoryName = "";
            jo.Specification = "";
            jo.SpecificationCode = "";
            jo.UnitOfPackag = "";
            jo.UnitOfValuation = "";
            jo.StartDate = "";
            jo.EndDate = "";
            jo.Instructions = "";
            jo.ExceptContent = "";
            jo.Connotation = "";
            //有效标识：true—正常；false—无效
            jo.ValidFlag = arr[18]; 
            // ValidFlag above holds the raw text of field 18 and is not converted to a boolean.
            jo.Note = arr[17];
            jo.VersionNO = arr[22];
            jo.VersionName = arr[23];
            // UseFlag is stored as a number, unlike the string fields.
            jo.UseFlag = 1;//使用标识：1—正常；2—禁用
            jo.DrugSafetyStandardCode = "";
            jo.ApprovalNO = "";
            jo.SpecialFlag = "";
            jo.LimitFlag = "";
            jo.LimitRange = "";
            jo.UniqueRecordNO = arr[19];
            jo.Manufacturers = "";
                     
            // The dynamic value is cast back to JObject when it is returned.
            return jo;
        }
    }
}
