/*
 * Turns the literal text "null" into an empty string and returns any other string unchanged.
 */
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace DirectoryDownload
{
    partial class DataImoport
    {
        string convertArrayNull(string arrayValue)
        {
            string converted = string.Empty;
            // Only the exact lowercase "null" matches, so "NULL" or a null reference goes to the
            // else branch and is returned as given.
            if (arrayValue == "null")
            {
                converted = "";
            }
            else
            {
                converted = arrayValue;
            }

            return converted;
        }
    }
}
