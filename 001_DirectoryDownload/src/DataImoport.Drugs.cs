using Newtonsoft.Json.Linq;

namespace DirectoryDownload
{
    partial class DataImoport
    {
        private JObject GetDrugsJsonByTxt(string[] arr)
        {
            dynamic o2 = new JObject();
            o2.ID = "";
            o2.updateUserID = GlobalVariables.operatorNO;
            o2.HospitalDr = GlobalVariables.hospitalDr; o2.InterfaceDr = GlobalVariables.interfaceDr_Download;
            o2.Code = arr[0]; o2.Name = arr[7]; o2.HisType = "1"; o2.HisTypeName = "药品";
            o2.LocateCode = ""; o2.LocateName = ""; o2.DosageFormCode = arr[9]; o2.DosageFormName = arr[10];
            o2.CategoryCode = arr[11]; o2.CategoryName = arr[12]; o2.Specification = arr[13]; o2.SpecificationCode = arr[14];
            o2.UnitOfPackag = arr[43]; o2.UnitOfValuation = arr[40]; o2.StartDate = convertArrayNull(arr[37]); o2.EndDate = convertArrayNull(arr[38]);
            o2.PinyinSearchCode = arr[51]; o2.Instructions = arr[36]; o2.ExceptContent = ""; o2.Connotation = ""; o2.ValidFlag = 1;
            o2.Note = arr[78]; o2.VersionNO = arr[83]; o2.VersionName = arr[84]; o2.UseFlag = 1; o2.DrugSafetyStandardCode = arr[9];
            o2.ApprovalNO = arr[56]; o2.SpecialFlag = convertArrayNull(arr[62]); o2.LimitFlag = convertArrayNull(arr[58]);
            o2.LimitRange = arr[57]; o2.UniqueRecordNO = arr[79]; o2.Manufacturers = arr[53];
            return o2;
        }
    }
}
