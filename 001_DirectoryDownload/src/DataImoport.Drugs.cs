/*
 * Maps one tab-split drug row into a catalogue record with HisType "1". Values come from fixed
 * column positions, and the operator, hospital and download-interface IDs come from
 * GlobalVariables.
 */
using Newtonsoft.Json.Linq;

namespace DirectoryDownload
{
    partial class DataImoport
    {
        private JObject GetDrugsJsonByTxt(string[] arr)
        {
            // The highest index read is arr[84], so a row needs at least 85 columns or
            // IndexOutOfRangeException is thrown. DosageFormCode and DrugSafetyStandardCode both
            // take arr[9], and ValidFlag is fixed at 1 rather than read from the row.
            dynamic record = new JObject();
            record.ID = "";
            record.updateUserID = GlobalVariables.operatorNO;
            record.HospitalDr = GlobalVariables.hospitalDr; record.InterfaceDr = GlobalVariables.interfaceDr_Download;
            record.Code = arr[0]; record.Name = arr[7]; record.HisType = "1"; record.HisTypeName = "药品";
            record.LocateCode = ""; record.LocateName = ""; record.DosageFormCode = arr[9]; record.DosageFormName = arr[10];
            record.CategoryCode = arr[11]; record.CategoryName = arr[12]; record.Specification = arr[13]; record.SpecificationCode = arr[14];
            record.UnitOfPackag = arr[43]; record.UnitOfValuation = arr[40]; record.StartDate = convertArrayNull(arr[37]); record.EndDate = convertArrayNull(arr[38]);
            record.PinyinSearchCode = arr[51]; record.Instructions = arr[36]; record.ExceptContent = ""; record.Connotation = ""; record.ValidFlag = 1;
            record.Note = arr[78]; record.VersionNO = arr[83]; record.VersionName = arr[84]; record.UseFlag = 1; record.DrugSafetyStandardCode = arr[9];
            record.ApprovalNO = arr[56]; record.SpecialFlag = convertArrayNull(arr[62]); record.LimitFlag = convertArrayNull(arr[58]);
            record.LimitRange = arr[57]; record.UniqueRecordNO = arr[79]; record.Manufacturers = arr[53];
            return record;
        }
    }
}
