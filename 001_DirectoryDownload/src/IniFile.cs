using System.Runtime.InteropServices;
using System.Text;

namespace DirectoryDownload
{
    class IniFile   //自定义IniFile类：用于ini配置文件操作
    {
        //系统API声明:   
        [DllImport("kernel32")]//返回0表示失败，非0为成功;   
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);//专门操作ini文件的专用api，需要引用的命名空间   
        [DllImport("kernel32")]//返回取得字符串缓冲区的长度;   
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);//专门操作ini文件的专用api       
        /// <summary>
        /// 定义API函数，读写INI文件
        /// 读:GetPrivateProfilestring;
        /// 写:WritePrivateProfilestring
        /// </summary>
        /// <param name="path">ini文件路径</param>

        public string FullPath;   //创建一个字符串类型的变量FullPath，用来承放路径,声明属性;           

        public IniFile(string path)  //构造器;
        { FullPath = path; }        //将变量path付给变量FullPath,这个变量即为文件的硬盘路径   
        /// <summary>
        /// 写入密钥
        /// </summary>
        /// <param name="Section">Section 写入在配置文件的节点名称</param>
        /// <param name="Key">Key 指定密钥名称</param>
        /// <param name="Value">Value 要写入的密钥值</param>
        public void WriteValue(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, FullPath);    //调用系统API中的WritePrivateProfileString类函数，引用命名空间就可以调用;
        } //WriteValue方法用来写入INI文件，两个参数为键名和变量值
    
        // 读取INI 
        /// <summary>
        /// 读取密钥
        /// </summary>
        /// <param name="Section">Section 从指定的节点名称读取，用于区分INI中不同的段</param>
        /// <param name="Key">Key 指定需要读取的密钥名称</param>
        public string ReadValue(string Section, string Key)
        {
            StringBuilder temp = new StringBuilder(255);  //声明一个StringBuilder变量temp,并在构造器中传参255个字符;用来承放读取的结果值;
            GetPrivateProfileString(Section, Key, "", temp, 255, FullPath);        //调用系统API中的GetPrivateProfileString类函数，引用命名空间就可以调用;
            return temp.ToString();
        }   //ReadValue方法用于读取INI文件中的变量值，参数为键名，结果返回一个字符串变量值类型
    }

}
