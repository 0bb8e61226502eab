namespace DordaVik.Forms
{
  public  class Classification
    {
        /// <summary>
        /// 药品费-合计
        /// </summary>
        public string cwfSummat { get; set; }
        /// <summary>
        /// 药品费-范围内
        /// </summary>
        public string cwfInScope { get; set; }
        /// <summary>
        /// 药品费-先自付
        /// </summary>
        public string cwfPreSelfPay { get; set; }
        /// <summary>
        /// 药品费-超限价自费金额
        /// </summary>
        public string cwfOverLimit { get; set; }
        /// <summary>
        /// 药品费-全自费金额
        /// </summary>
        public string cwfFullOwnPay { get; set; }
        /// <summary>
        /// 诊查费-合计
        /// </summary>
        public string zcfSummat { get; set; }
        /// <summary>
        /// 诊查费-范围内
        /// </summary>
        public string zcfInScope { get; set; }
        /// <summary>
        /// 诊查费-先自付
        /// </summary>
        public string zcfPreSelfPay { get; set; }
        /// <summary>
        ///诊查费-超限价自费金额
        /// </summary>
        public string zcfOverLimit { get; set; }
        /// <summary>
        /// 诊查费-全自费金额
        /// </summary>
        public string zcfFullOwnPay { get; set; }
        /// <summary>
        /// 检查费-合计
        /// </summary>
        public string jcfSummat { get; set; }
        /// <summary>
        /// 检查费-范围内
        /// </summary>
        public string jcfInScope { get; set; }
        /// <summary>
        /// 检查费-先自付
        /// </summary>
        public string jcfPreSelfPay { get; set; }
        /// <summary>
        /// 检查费-超限价自费金额
        /// </summary>
        public string jcfOverLimit { get; set; }
        /// <summary>
        /// 检查费-全自费金额
        /// </summary>
        public string jcfFullOwnPay { get; set; }
        /// <summary>
        /// 化验费-合计
        /// </summary>
        public string hyfSummat { get; set; }
        /// <summary>
        /// 化验费-范围内
        /// </summary>
        public string hyfInScope { get; set; }
        /// <summary>
        /// 化验费-先自付
        /// </summary>
        public string hyfPreSelfPay { get; set; }
        /// <summary>
        /// 化验费-超限价自费金额
        /// </summary>
        public string hyfOverLimit { get; set; }
        /// <summary>
        /// 化验费-全自费金额
        /// </summary>
        public string hyfFullOwnPay { get; set; }
        /// <summary>
        /// 治疗费-合计
        /// </summary>
        public string zlfSummat { get; set; }
        /// <summary>
        /// 治疗费-范围内
        /// </summary>
        public string zlfInScope { get; set; }
        /// <summary>
        /// 治疗费-先自付
        /// </summary>
        public string zlfPreSelfPay { get; set; }
        /// <summary>
        /// 治疗费-超限价自费金额
        /// </summary>
        public string zlfOverLimit { get; set; }
        /// <summary>
        /// 治疗费-全自费金额
        /// </summary>
        public string zlfFullOwnPay { get; set; }
        /// <summary>
        /// 手术费-合计
        /// </summary>
        public string ssfSummat { get; set; }
        /// <summary>
        /// 手术费-范围内
        /// </summary>
        public string ssfInScope { get; set; }
        /// <summary>
        /// 手术费-先自付
        /// </summary>
        public string ssfPreSelfPay { get; set; }
        /// <summary>
        /// 手术费-超限价自费金额
        /// </summary>
        public string ssfOverLimit { get; set; }
        /// <summary>
        /// 手术费-全自费金额
        /// </summary>
        public string ssfFullOwnPay { get; set; }
        /// <summary>
        /// 护理费-合计
        /// </summary>
        public string hlfSummat { get; set; }
        /// <summary>
        /// 护理费-范围内
        /// </summary>
        public string hlfInScope { get; set; }
        /// <summary>
        /// 护理费-先自付
        /// </summary>
        public string hlfPreSelfPay { get; set; }
        /// <summary>
        /// 护理费-超限价自费金额
        /// </summary>
        public string hlfOverLimit { get; set; }
        /// <summary>
        /// 护理费-全自费金额
        /// </summary>
        public string hlfFullOwnPay { get; set; }
        /// <summary>
        /// 卫生材料费-合计
        /// </summary>
        public string wsclfSummat { get; set; }
        /// <summary>
        /// 卫生材料费-范围内
        /// </summary>
        public string wsclfInScope { get; set; }
        /// <summary>
        /// 卫生材料费-先自付
        /// </summary>
        public string wsclfPreSelfPay { get; set; }
        /// <summary>
        /// 卫生材料费-超限价自费金额
        /// </summary>
        public string wsclfOverLimit { get; set; }
        /// <summary>
        /// 卫生材料费-全自费金额
        /// </summary>
        public string wsclfFullOwnPay { get; set; }
        /// <summary>
        /// 西药费-合计
        /// </summary>
        public string xyfSummat { get; set; }
        /// <summary>
        /// 西药费-范围内
        /// </summary>
        public string xyfInScope { get; set; }
        /// <summary>
        /// 西药费-先自付
        /// </summary>
        public string xyfPreSelfPay { get; set; }
        /// <summary>
        /// 西药费-超限价自费金额
        /// </summary>
        public string xyfOverLimit { get; set; }
        /// <summary>
        /// 西药费-全自费金额
        /// </summary>
        public string xyfFullOwnPay { get; set; }
        /// <summary>
        /// 中药饮片费-合计
        /// </summary>
        public string zyypfSummat { get; set; }
        /// <summary>
        /// 中药饮片费-范围内
        /// </summary>
        public string zyypfInScope { get; set; }
        /// <summary>
        /// 中药饮片费-先自付
        /// </summary>
        public string zyypfPreSelfPay { get; set; }
        /// <summary>
        /// 中药饮片费-超限价自费金额
        /// </summary>
        public string zyypfOverLimit { get; set; }
        /// <summary>
        /// 中药饮片费-全自费金额
        /// </summary>
        public string zyypfFullOwnPay { get; set; }
        /// <summary>
        /// 中成药费-合计
        /// </summary>
        public string zcyfSummat { get; set; }
        /// <summary>
        /// 中成药费-范围内
        /// </summary>
        public string zcyfInScope { get; set; }
        /// <summary>
        /// 中成药费-先自付
        /// </summary>
        public string zcyfPreSelfPay { get; set; }
        /// <summary>
        /// 中成药费-超限价自费金额
        /// </summary>
        public string zcyfOverLimit { get; set; }
        /// <summary>
        /// 中成药费-全自费金额
        /// </summary>
        public string zcyfFullOwnPay { get; set; }
        /// <summary>
        /// 医保制剂费-合计
        /// </summary>
        public string ybzlfSummat { get; set; }
        /// <summary>
        /// 医保制剂费-范围内
        /// </summary>
        public string ybzlfInScope { get; set; }
        /// <summary>
        /// 医保制剂费-先自付
        /// </summary>
        public string ybzlfPreSelfPay { get; set; }
        /// <summary>
        /// 医保制剂费-超限价自费金额
        /// </summary>
        public string ybzlfOverLimit { get; set; }
        /// <summary>
        /// 医保制剂费-全自费金额
        /// </summary>
        public string ybzlfFullOwnPay { get; set; }
        /// <summary>
        /// 挂号费-合计
        /// </summary>
        public string ghfSummat { get; set; }
        /// <summary>
        /// 挂号费-范围内
        /// </summary>
        public string ghfInScope { get; set; }
        /// <summary>
        /// 挂号费-先自付
        /// </summary>
        public string ghfPreSelfPay { get; set; }
        /// <summary>
        /// 挂号费-超限价自费金额
        /// </summary>
        public string ghfOverLimit { get; set; }
        /// <summary>
        /// 挂号费-全自费金额
        /// </summary>
        public string ghfFullOwnPay { get; set; }
        /// <summary>
        /// 其他-合计
        /// </summary>
        public string qtSummat { get; set; }
        /// <summary>
        /// 其他-范围内
        /// </summary>
        public string qtInScope { get; set; }
        /// <summary>
        /// 其他-先自付
        /// </summary>
        public string qtPreSelfPay { get; set; }
        /// <summary>
        /// 其他-超限价自费金额
        /// </summary>
        public string qtOverLimit { get; set; }
        /// <summary>
        /// 其他-全自费金额
        /// </summary>
        public string qtFullOwnPay { get; set; }
        /// <summary>
        /// 合计-合计
        /// </summary>
        public string totalSummat { get; set; }
        /// <summary>
        /// 合计-范围内
        /// </summary>
        public string totalInScope { get; set; }
        /// <summary>
        /// 合计-先自付
        /// </summary>
        public string totalPreSelfPay { get; set; }
        /// <summary>
        /// 合计-超限价自费金额
        /// </summary>
        public string totalOverLimit { get; set; }
        /// <summary>
        /// 合计-全自费金额
        /// </summary>
        public string totalFullOwnPay { get; set; }
    }
}
