/*
 * Copies fixed columns of one split catalogue row, shared session values from GlobalVariables and
 * fixed type values onto a single JObject.
 */
using System.Windows.Forms;
using System.Data.SqlClient;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace DirectoryDownload
{
    partial class DataImoport
    {
        /// <summary>
        /// 转换手术主数据
        /// </summary>
        /// <param name="arr"></param>
        /// <returns></returns>
        private JObject GetOperationJsonByTxt(string[] arr)
        {
            // Declaring it dynamic lets each assignment below add a JSON property of that name.
            dynamic inData = new JObject();
            inData.updateUserID = GlobalVariables.operatorNO;
            inData.ID = "";
            inData.HospitalDr = GlobalVariables.hospitalDr;
            inData.InterfaceDr = GlobalVariables.interfaceDr_Download;
            // The row must hold at least 24 fields, since index 23 is read; a shorter array throws
            // IndexOutOfRangeException.
            inData.Code = arr[10];
            inData.Name = arr[11];
            // Every row gets the same type code and name.
            inData.HisType = "5";
            inData.HisTypeName = "手术";
            inData.ValidFlag = arr[18];
            inData.Note = arr[17];
            inData.VersionNO = arr[22];
            inData.VersionName = arr[23];
            inData.UseFlag = 1;
            inData.UniqueRecordNO = arr[19];
            return inData;
        }
    }
}
