namespace DordaVik.Entity
{
    /// <summary>
    /// 文件下载输入参数
    /// </summary>
    public class FileDownloadInput
    {
        /// <summary>
        /// 发送方报文流水号
        /// </summary>
        public string file_query_no { get; set; }
        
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
