/*
 * Reads and writes a Windows INI file through the kernel32 private-profile functions, and each
 * call uses whatever FullPath holds at that moment. Values are read into a 255-character buffer
 * and section names into a 32767-character block. Deletions are made as writes with a null key or
 * value.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace DordaVik.Common
{
    class IniFile
    {
        /// <summary>
        /// Can be changed after construction; every later call uses the new path.
        /// </summary>
        public string FullPath = "";   //INI文件名

        // 写INI文件
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        // 读INI文件
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern uint GetPrivateProfileSectionNames(IntPtr lpszReturnBuffer, uint nSize, string lpFileName);
        //构造方法
        public IniFile(string path)
        {
            FullPath = path;
        }

        //写入INI文件
        public void WriteValue(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, this.FullPath);
        }

        public string[] getAllSectionName()
        {
            // The block is allocated as MAX_BUFFER characters times sizeof(char), 2 bytes each,
            // which matches the size passed to the API in characters.
            uint MAX_BUFFER = 32767;    //默认为32767
            string[] result = new string[] { };
            //返回值
            IntPtr pReturnedString = Marshal.AllocCoTaskMem((int)MAX_BUFFER * sizeof(char));
            //初始化缓冲区
            uint bytesReturned = GetPrivateProfileSectionNames(pReturnedString, MAX_BUFFER, FullPath);
            //的确是有数据读到
            if (bytesReturned != 0)
            {
                // The returned count excludes the final NUL. Reading that many characters and
                // splitting on '\0' with empty entries dropped gives one string per section, e.g.
                // "a\0b\0" becomes ["a","b"].
                string sectionNames = Marshal.PtrToStringAuto(pReturnedString, (int)bytesReturned);
                result = sectionNames.Split(new char[1], System.StringSplitOptions.RemoveEmptyEntries);
            }
            // When the API returns 0, result stays an empty array.
            Marshal.FreeCoTaskMem(pReturnedString);
            //释放内存
            return result;
        }

        //读出INI文件
        public string ReadValue(string Section, string Key)
        {
            StringBuilder temp = new StringBuilder(255);
            // The empty default makes a missing section or key return "". Values longer than 254
            // characters are truncated to fit the 255-character buffer.
            GetPrivateProfileString(Section, Key, "", temp, 255, this.FullPath);
            return temp.ToString();
        }




        //删除ini文件下指定段落
        public void DeleteSection(string section)
        {
            // A null key makes the API remove the whole section with all its keys.
            WritePrivateProfileString(section, null, null, FullPath);
        }

        public void DeleteAllSection()
        {
            WritePrivateProfileString(null, null, null, FullPath);
        }

    }
}
