/*
 * Maps one split row of the drug catalogue onto a JObject tagged with HisType 1, adding the
 * operator, hospital and interface ids from Global.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Variables;

namespace DordaVik
{
    partial class DataImoport
    {
        private JObject GetDrugsJsonByTxt(string[] arr)
        {
            // Index 84 is the highest one read, so arr needs at least 85 entries; column 9 feeds
            // both DosageFormCode and DrugSafetyStandardCode, and ValidFlag is a fixed 1, not
            // taken from any column.
            dynamic drug = new JObject();
            drug.ID = "";
            drug.updateUserID = Global.user.ID;
            drug.HospitalDr = Global.inf.hospitalDr; drug.InterfaceDr = Global.inf.interfaceDr;
            drug.Code = arr[0]; drug.Name = arr[7]; drug.HisType = "1"; drug.HisTypeName = "药品";
            drug.LocateCode = ""; drug.LocateName = ""; drug.DosageFormCode = arr[9]; drug.DosageFormName = arr[10];
            drug.CategoryCode = arr[11]; drug.CategoryName = arr[12]; drug.Specification = arr[13]; drug.SpecificationCode = arr[14];
            // Only the two dates, SpecialFlag and LimitFlag go through convertArrayNull.
            drug.UnitOfPackag = arr[43]; drug.UnitOfValuation = arr[40]; drug.StartDate = convertArrayNull(arr[37]); drug.EndDate = convertArrayNull(arr[38]);
            drug.PinyinSearchCode = arr[51]; drug.Instructions = arr[36]; drug.ExceptContent = ""; drug.Connotation = ""; drug.ValidFlag = 1;
            drug.Note = arr[78]; drug.VersionNO = arr[83]; drug.VersionName = arr[84]; drug.UseFlag = 1; drug.DrugSafetyStandardCode = arr[9];
            drug.ApprovalNO = arr[56]; drug.SpecialFlag = convertArrayNull(arr[62]); drug.LimitFlag = convertArrayNull(arr[58]);
            drug.LimitRange = arr[57]; drug.UniqueRecordNO = arr[79]; drug.Manufacturers = arr[53];
            return drug;
        }
    }
}
