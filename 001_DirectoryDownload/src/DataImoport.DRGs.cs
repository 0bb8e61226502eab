/*
 * Maps one split text line onto a JObject catalog record, adding the session's operator, hospital
 * and download interface IDs and a fixed DRG type.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;

namespace DirectoryDownload
{
    internal partial class DataImoport
    {
            /// <summary>
            /// The array needs at least 13 elements, because index 12 is read; positions 0, 3, 4, 7
            /// and 8 are ignored.
            /// </summary>
            private JObject GetDRGsJsonByTxt(string[] arr)
        {
            // Declared dynamic so each assignment below adds a property, in that order.
            dynamic jObject = new JObject();
            jObject.updateUserID = GlobalVariables.operatorNO;
            jObject.ID = "";
            jObject.HospitalDr = GlobalVariables.hospitalDr;
            jObject.InterfaceDr = GlobalVariables.interfaceDr_Download;
            jObject.Code = arr[1];
            jObject.Name = arr[2];
            jObject.HisType = "7";
            jObject.HisTypeName = "DRGs";
            jObject.Connotation = arr[10];
            jObject.ValidFlag = arr[5];
            jObject.Note = arr[11];
            jObject.VersionNO = arr[9];
            jObject.VersionName = arr[12];
            jObject.UseFlag = 1;
            jObject.UniqueRecordNO = arr[6];
            return jObject;
        }
    }
}
