namespace DordaVik.Entity
{
    /// <summary>
    /// 文件上传输入参数
    /// </summary>
    public class FileUploadInput
    {
        /// <summary>
        /// 文件二进制内容
        /// </summary>
        public byte[] file_data { get; set; }
        
        /// <summary>
        /// 文件名
        /// </summary>
        public string filename { get; set; }
        
        /// <summary>
        /// 定点医药机构编号
        /// </summary>
        public string fixmedins_code { get; set; }
    }
}
