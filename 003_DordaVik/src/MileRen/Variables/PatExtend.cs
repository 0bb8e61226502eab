namespace MileRen.Variables
{
    public struct PatExtend
    {
        /// <summary>
        /// 授权人编号
        /// </summary>
        public string prm_auther_no;

        /// <summary>
        /// 授权人身份证
        /// </summary>
        public string prm_auther_certno;

        /// <summary>
        /// 授权人姓名
        /// </summary>
        public string prm_auther_name;

        /// <summary>
        /// 授权人参保地编码
        /// </summary>
        public string prm_auther_insu_admdvs;

        //是否是跨省异地就医患者  true 跨省异地  false本省
        public bool isMutualAid;

        //病人参保区划代码--医疗机构所在区划范围内取 3702；全省范围取 YKA092
        public string ykc296;

        //异地就医批次号
        public string prm_yabtch;
    }
}
