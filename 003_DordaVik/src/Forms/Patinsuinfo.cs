namespace DordaVik.Forms {
    /// <summary>
    /// Patient insurance details from the reply. Codes such as PsnCertType are kept as strings, so
    /// compare them as text like "1", not as numbers. Age, Brdy and Balc also stay as text.
    /// insuplcAdmdvs uses a casing different from Settlement.insuplc_admdvs; each one binds only to
    /// the key spelled its own way.
    /// </summary>
    public class Patinsuinfo {

        /// <summary>
        /// 证件类型
        /// 1=居民身份证
        /// 2=居住证
        /// 3=出生证
        /// </summary>
        public string PsnCertType { get; set; }
        /// <summary>
        /// 证件号码
        /// </summary>
        public string PsnCertNO { get; set; }

        public string Gend { get; set; }
        /// <summary>
        /// 民族
        /// </summary>
        public string Naty { get; set; }
        /// <summary>
        /// 生日
        /// </summary>
        public string Brdy { get; set; }

        public string Age { get; set; }
        /// <summary>
        /// 账户余额
        /// </summary>
        public string Balc { get; set; }

        public string PsnType { get; set; }
        /// <summary>
        /// 公务员标识
        /// </summary>
        public string Cvlservflag { get; set; }

        public string insuplcAdmdvs { get; set; }

        public string EmpName { get; set; }
        /// <summary>
        /// 医保身份类别
        /// </summary>
        public string PsnIdettype { get; set; }
        /// <summary>
        /// 医保身份标识 险种
        /// </summary>
        public string PsnTypeLv { get; set; }
    }
}
