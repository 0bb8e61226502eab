/*
 * Appends text lines to the file LogName inside DirectoryPath, and offers helpers to create a
 * folder, create an empty file and delete a file. Every method swallows its exceptions, so a
 * failure shows only as a false return or as nothing happening.
 */
using System;
using System.IO;
using System.Linq;

namespace DirectoryDownload
{
    class Log
    {

        /// <summary>
        /// 文件夹路径,根目录不存在将自动创建
        /// </summary>
        public string DirectoryPath
        {
            get;
            set;
        }
        /// <summary>
        /// 日志名称,如果不存在自动创建
        /// </summary>
        public string LogName
        {
            get;
            set;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="DirectoryPath">文件夹路径</param>
        /// <param name="LogName">日志名称</param>
        public Log(string DirectoryPath, string LogName)
        {
            this.DirectoryPath = DirectoryPath;
            this.LogName = LogName;
        }
        /// <summary>
        /// 创建文件夹
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool CreateFolder(string path)
        {
            try
            {
                //判断文件夹是否存在
                if (Directory.Exists(path))
                {
                    return true;
                }
                //判断目标目录的父目录是否存在,如果不存在,则返回false
                if (!Directory.Exists(path.Substring(0, path.LastIndexOf("\\"))))
                {
                    return false;
                }
                //创建目录
                Directory.CreateDirectory(path);
                return true;
            }
            catch (Exception ex)//如果创建失败      
            {
                return false;
            }
        }
        /// <summary>
        /// 创建文件
        /// </summary>
        /// <param name="path">文件路径</param>      
        public void CreateFile(string path)
        {
            try
            {
                // The parent folder is found by cutting at the last backslash, so CreateFolder's
                // one-level rule applies to it. The file is created only when that call returns
                // true.
                if (CreateFolder(path.Substring(0, path.LastIndexOf("\\"))))
                {
                    if (!File.Exists(path))
                    {
                        FileStream fileStream = File.Create(path);
                        fileStream.Close();
                    }
                }
            }    
            catch (Exception ex)
            {
            }
        }
        public void DeleteFile(string path)
        {
            try
            {
                if (!File.Exists(path))
                    return;                
               File.Delete(path);             
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// 写入日志,参数为信息内容
        /// </summary>
        /// <param name="content"></param>
        public void Write(string content)
        {
            // The folder result is ignored. If the folder cannot be created, opening the stream
            // below throws and the catch drops the line.
            if (!Directory.Exists(DirectoryPath))
            {
                CreateFolder(DirectoryPath);
            }
          
            try
            {
                string path = DirectoryPath + "\\" + LogName;             
                // Append mode creates the file when it is missing and writes at its end, so
                // earlier lines are kept.
                FileStream fs = new FileStream(path, FileMode.Append, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                sw.WriteLine(content);
                sw.Close();
                fs.Close();
            }         
            catch(Exception ex)
            {

            }
          
        }
    }
}
