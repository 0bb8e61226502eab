/*
 * Maps one split row of the materials catalogue, by fixed column positions, onto a JSON record
 * stamped with the operator, hospital and interface ids from GlobalVariables.
 */
using Newtonsoft.Json.Linq;

namespace DirectoryDownload
{
    partial class DataImoport
    {
        /// <summary>
        /// Expects arr to hold at least 71 columns, since index 70 is read; a shorter row throws
        /// IndexOutOfRangeException.
        /// </summary>
        private JObject GetMaterialJsonByTxt(string[] arr)
        {
            // Declared dynamic so each assignment adds a property to the JObject, in the order of
            // these lines.
            dynamic jsonObject = new JObject();
            jsonObject.updateUserID = GlobalVariables.operatorNO;
            jsonObject.ID = "";
            jsonObject.HospitalDr = GlobalVariables.hospitalDr;
            jsonObject.InterfaceDr = GlobalVariables.interfaceDr_Download;
            jsonObject.Code = arr[0];
            jsonObject.Name = arr[5];

            // The type code and its label are constants, so every row from this method is tagged
            // the same way.
            jsonObject.HisType = "3";
            jsonObject.HisTypeName = "材料";
            jsonObject.LocateCode = "";
            jsonObject.LocateName = "";
            jsonObject.DosageFormCode = "";
            jsonObject.DosageFormName = "";
            jsonObject.CategoryCode = "";
            jsonObject.CategoryName = "";
            jsonObject.Specification = arr[7];
            jsonObject.SpecificationCode = arr[6];
            jsonObject.UnitOfPackag = arr[15];
            // Only these columns go through convertArrayNull; the others are copied as raw
            // strings.
            jsonObject.UnitOfValuation = convertArrayNull(arr[35]);
            jsonObject.StartDate = convertArrayNull(arr[46]);
            jsonObject.EndDate = convertArrayNull(arr[47]);
            jsonObject.Instructions = arr[27];
            jsonObject.ExceptContent = "";
            jsonObject.Connotation = "";
            jsonObject.ValidFlag = arr[67];
            // Note repeats column 7, the same value as Specification.
            jsonObject.Note = arr[7];

            jsonObject.VersionNO = arr[69];
            jsonObject.VersionName = arr[70];
            jsonObject.UseFlag = 1;
            jsonObject.DrugSafetyStandardCode = "";
            jsonObject.ApprovalNO = "";
            jsonObject.SpecialFlag = "";
            jsonObject.LimitFlag = convertArrayNull(arr[33]);
            jsonObject.LimitRange = arr[34];
            jsonObject.UniqueRecordNO = arr[68];
            jsonObject.Manufacturers= arr[59];
            return jsonObject;
        }
    }
}
