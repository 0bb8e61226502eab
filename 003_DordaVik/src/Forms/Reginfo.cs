namespace DordaVik.Forms
{
  /// <summary>
  /// Registration details from the reply. Every field is a string, RegDate included, so any date
  /// parsing and its format rules belong to the caller. Property names must keep matching the reply
  /// keys for binding to work.
  /// </summary>
  public  class Reginfo
    {
        /// <summary>
        /// 关联医师组code
        /// </summary>
        public string AttendDoctorNO { get; set; }
        /// <summary>
        /// 主治医生
        /// </summary>
        public string ChiefPhyDocName { get; set; }
        /// <summary>
        /// 对应科室代码
        /// </summary>
        public string AdmitDepartmentCode { get; set; }
        /// <summary>
        /// 挂号医生科室名称
        /// </summary>
        public string AdmitDepartmentName { get; set; }

        public string AdmBed { get; set; }

        public string AdmNo { get; set; }
        /// <summary>
        /// 主要诊断code
        /// </summary>
        public string MainDiagCode { get; set; }
        /// <summary>
        /// 主要诊断name
        /// </summary>
        public string MainDiagName { get; set; }
        /// <summary>
        /// 挂号日期
        /// </summary>
        public string RegDate { get; set; }

        public string ConerName { get; set; }

        public string Tel { get; set; }
    }
}
