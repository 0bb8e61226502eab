/*
 * Appends text lines to the file LogName inside DirectoryPath, creating missing folders first.
 * CreateFolder walks up the path one backslash segment at a time until it finds an existing
 * ancestor. It then creates each level on the way back down. CreateFile and Write both rely on it
 * for the target folder.
 */
using System;
using System.IO;

namespace DordaVik.Common
{
    class Log
    {
        public string DirectoryPath { get; set; }
        public string LogName { get; set; }
        public Log(string DirectoryPath, string LogName)
        {
            this.DirectoryPath = DirectoryPath;
            this.LogName = LogName;
        }

        /// <summary>
        /// 创建文件夹
        /// </summary>
        public bool CreateFolder(string path)
        {
            try
            {
                if (Directory.Exists(path))
                    return true;
                // Cuts at the last backslash, so "C:\logs\x\a" first checks "C:\logs\x". A path
                // with no backslash makes Substring(0, -1) throw, and the catch rethrows that to
                // the caller.
                string sPath = path.Substring(0, path.LastIndexOf(@"\"));
                if (Directory.Exists(sPath) || CreateFolder(sPath))
                {
                    Directory.CreateDirectory(path);
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 创建文件
        /// </summary>
        public void CreateFile(string path)
        {
            try
            {
                // Errors from CreateFolder, including the no-backslash case, are swallowed here,
                // so CreateFile fails silently.
                if (CreateFolder(path.Substring(0, path.LastIndexOf(@"\"))))
                {
                    if (!File.Exists(path))
                    {
                        FileStream fs = File.Create(path);
                        // The stream from File.Create is closed at once so the new empty file is
                        // not held open.
                        fs.Close();
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// 删除文件
        /// </summary>
        public void DeleteFile(string path)
        {
            try
            {                
                if (!File.Exists(path))
                    return;
                File.Delete(path);
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// 写入
        /// </summary>
        /// <param name="content"></param>
        public void Write(string content)
        {
            // This check and CreateFolder sit outside the try, so folder errors reach the caller
            // while file write errors below are ignored.
            if (!Directory.Exists(DirectoryPath))
            {
                CreateFolder(DirectoryPath);
            }

            try
            {
                string path = DirectoryPath + "\\" + LogName;
                // FileMode.Append creates the file if it is missing and writes at its end, so each
                // call adds one line after the existing content.
                FileStream fs = new FileStream(path, FileMode.Append, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                sw.WriteLine(content);
                sw.Close();
                fs.Close();
            }
            catch (Exception)
            {

            }
        }

    }
}
