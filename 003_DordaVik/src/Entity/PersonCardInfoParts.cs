namespace DordaVik.Entity
{
    /// <summary>
    /// 人员基本信息(1101 output.baseinfo)
    /// </summary>
    public class BaseInfo
    {
        public string certno { get; set; }
        public string psn_cert_type { get; set; }
    }

    /// <summary>
    /// 参保信息(1101 output.insuinfo)
    /// </summary>
    public class InsuInfo
    {
        public string insuplc_admdvs { get; set; }
        public string insuplc_name { get; set; }
        public string med_type { get; set; }
    }

    /// <summary>
    /// 身份信息(1101 output.idetinfo)
    /// </summary>
    public class IdetInfo
    {
    }

    /// <summary>
    /// 卡信息(1101 output.cardecinfo)
    /// </summary>
    public class CardInfo
    {
        public string cardno { get; set; }
        public string card_sn { get; set; }
        public string ecToken { get; set; }
    }
}
