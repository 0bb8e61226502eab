using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace DirectoryDownload
{
    partial class DataImoport
    {
        string convertArrayNull(string arrayValue)
        {
            string arrayValueEMPTY = string.Empty;
            if (arrayValue == "null")
            {
                arrayValueEMPTY = "";
            }
            else
            {
                arrayValueEMPTY = arrayValue;
            }

            return arrayValueEMPTY;
        }
    }
}
