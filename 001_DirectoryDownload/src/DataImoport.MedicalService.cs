/*
 * Builds one JSON catalogue record from a split text row by filling a dynamic JObject. Operator,
 * hospital and download-interface IDs come from GlobalVariables, the other values come from fixed
 * column positions, and drug-only fields get empty strings.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DirectoryDownload
{
    internal partial class DataImoport
    {
        /// <summary>
        /// arr must hold at least 16 columns because arr[15] is read; a shorter row throws
        /// IndexOutOfRangeException and no record is returned.
        /// </summary>
        private JObject GetMedicalServiceJsonByTxt(string[] arr)
        {
            // Each member assignment on the dynamic JObject adds a property in assignment order,
            // so the serialized key order follows the lines below.
            dynamic data = new JObject();
            data.ID = "";
            data.updateUserID = GlobalVariables.operatorNO;
            data.HospitalDr = GlobalVariables.hospitalDr;
            data.InterfaceDr = GlobalVariables.interfaceDr_Download;
            data.Code = arr[0];
            data.Name = arr[9];
            // Every record built here is marked HisType "2" (诊疗), whatever the row contains.
            data.HisType = "2";
            data.HisTypeName = "诊疗";
            data.LocateCode = "";
            data.LocateName = "";
            data.DosageFormCode = arr[9];
            data.DosageFormName = arr[10];
            data.CategoryCode = arr[8];
            data.CategoryName = "";
            data.Specification = "";
            data.SpecificationCode = "";
            data.UnitOfPackag = "";
            data.UnitOfValuation = convertArrayNull(arr[3]);
            data.StartDate = convertArrayNull(arr[11]);
            data.EndDate = convertArrayNull(arr[12]);
            data.Instructions = arr[3];
            data.ExceptContent = arr[4];
            data.Connotation = arr[5];
            data.ValidFlag = arr[6];
            data.Note = arr[7];
            data.VersionNO = arr[14];
            data.VersionName = arr[15];
            // UseFlag is set as a number rather than a string, so it serializes as 1 instead of
            // "1".
            data.UseFlag = 1;
            data.DrugSafetyStandardCode = "";
            data.ApprovalNO = "";
            data.SpecialFlag = "";
            data.LimitFlag = "";
            data.LimitRange = "";
            data.UniqueRecordNO = arr[13];
            // The dynamic value is a JObject, so the conversion to the declared return type always
            // succeeds.
            return data;
        }
    }
}
