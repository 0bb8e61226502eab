/*
 * Turns one split text row from the chronic-disease catalogue into a JSON object for import. It
 * reads selected columns by index, and the operator, hospital and download interface come from
 * GlobalVariables. Fields this catalogue does not supply are set to empty strings, so every record
 * has the same property set.
 */
using Newtonsoft.Json.Linq;

namespace DirectoryDownload
{
    /// <summary>
    /// 数据集接口
    /// </summary>
    internal partial class DataImoport
    {
        /// <summary>
        /// 慢病
        /// </summary>
        private JObject GetChronicDiseaseJsonByTxt(string[] arr)
        {
            // Declaring it dynamic lets each assignment below add a JSON property, in assignment
            // order.
            dynamic jObject = new JObject();

            jObject.updateUserID         = GlobalVariables.operatorNO;
            jObject.ID               = "";
            jObject.HospitalDr       = GlobalVariables.hospitalDr;
            jObject.InterfaceDr      = GlobalVariables.interfaceDr_Download;
            // Columns 0, 1, 4, 5, 6, 9, 10, 11, 14 and 15 are read, so a row with fewer than 16
            // fields throws IndexOutOfRangeException.
            jObject.Code             = arr[0];
            jObject.Name             = arr[1];
            jObject.HisType          = "6";     //his类型 慢病专用
            jObject.HisTypeName      = "慢性病";
            jObject.LocateCode       = "";
            jObject.LocateName       = "";
            jObject.DosageFormCode   = "";
            jObject.DosageFormName   = "";
            jObject.CategoryCode     = arr[14];
            jObject.CategoryName     = arr[15];
            jObject.Specification    = "";
            jObject.SpecificationCode= "";
            jObject.UnitOfPackag     = "";
            jObject.UnitOfValuation  = "";
            jObject.StartDate        = "";
            jObject.EndDate          = "";
            jObject.Instructions     = "";
            jObject.ExceptContent    = "";
            jObject.Connotation      = arr[10];
            jObject.ValidFlag        = arr[5];
            jObject.Note             = arr[4];
            jObject.VersionNO        = arr[9];
            jObject.VersionName       = arr[11];
            // Written as the number 1, not the string "1" that the other fields use.
            jObject.UseFlag             = 1;
            jObject.DrugSafetyStandardCode = "";
            jObject.ApprovalNO             = "";
            jObject.SpecialFlag            = "";
            jObject.LimitFlag              = "";
            jObject.LimitRange             = "";
            jObject.UniqueRecordNO         = arr[6];
            jObject.Manufacturers          = "";

            return jObject;
        }
    }
}
