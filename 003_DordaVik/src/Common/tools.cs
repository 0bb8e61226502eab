/*
 * Small WinForms-side helpers. They pick one field from a delimited string, unzip a file and
 * report 0 or -1 with error text, and show a form as a dialog owned by a host window when one is
 * found.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

namespace DordaVik.Common
{
    public class tools
    {
        /// <summary>
        /// 根据分割符截取字符串
        /// </summary>
        /// <param name="source">原始字符串</param>
        /// <param name="pos">第几个返回值</param>
        /// <param name="spliter">分割符</param>
        /// <returns>目标子串</returns>
        public static string getDestPosStrBySpliter(string source, int pos, string spliter = "|")
        {
            string[] splitStr = source.Split(new string[] { spliter }, StringSplitOptions.None);
            // pos is 1-based. For "a||c", pos 2 gives "" because empty fields are kept, and pos 3
            // gives "c". pos 0, or a pos past the last field, throws IndexOutOfRangeException.
            return splitStr[pos - 1];
        }

        /// <summary>
        /// 解压zip文件
        /// </summary>
        /// <param name="sourcePath"></param>
        /// <param name="destPath"></param>
        /// <param name="error"></param>
        /// <returns>0/-1</returns>
        public static int ExtractFile(string sourcePath, string destPath, out string error)
        {
            error = "";
            try
            {
                if (!File.Exists(sourcePath))
                {
                    error = "原始文件不存在";
                    return -1;
                }
                // ExtractToDirectory throws when an entry's file already exists in destPath. The
                // catch reports that as -1.
                ZipFile.ExtractToDirectory(sourcePath, destPath);
                return 0;
            }
            catch (Exception ex)
            {
                error = "提取文件异常：" + ex.Message;
                return -1;
            }
        }

        public static DialogResult ShowAppDialog(Form winForm)
        {
            // The handle comes from WinApi.GetWindowHandle for "prBrowser". A zero handle means no
            // owner window was found, and the form is then shown without an owner.
            IntPtr mainWindowHd = WinApi.GetWindowHandle("prBrowser");
            DialogResult dialogResult = DialogResult.None;
            if (mainWindowHd != IntPtr.Zero)
            {
                // WindowWrapper passes the handle as the owner, so the dialog stays modal over
                // that window.
                dialogResult = winForm.ShowDialog(new WindowWrapper(mainWindowHd));
            }
            else
            {
                dialogResult = winForm.ShowDialog();
            }

            return dialogResult;
        }
    }
}
