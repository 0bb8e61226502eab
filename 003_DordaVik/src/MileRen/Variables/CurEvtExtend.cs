namespace MileRen.Variables
{
    public struct CurEvtExtend
    {
        /// <summary>
        /// 是否打开互查提示页面
        /// </summary>
        public bool isOpenAnalysis;


        //mbmode == “mbmode”则按照互保医院的门诊逻辑上传

        //mbmode == “combine”则按照互保医院的联合手术逻辑上传

        public string centerMode;
        /// <summary>
        /// 基线上传模式调用
        /// </summary>
        public bool BaseLineMode;
    }
}
