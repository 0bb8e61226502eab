using System;
using System.Windows.Forms;

namespace DordaVik.Common
{
    public class tools
    {
        public static string getDestPosStrBySpliter(string source, int pos, string spliter = "|")
        {
            string[] tmp = source.Split(new string[] { spliter }, StringSplitOptions.None);
            return tmp[pos - 1];
        }
    }
}
