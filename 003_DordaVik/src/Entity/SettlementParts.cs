/*
 * Declares empty classes named for parts of a settlement output. None has members, so each can
 * serve only as a type name.
 */
namespace DordaVik.Entity
{
    /// <summary>
    /// 结算输出的组成部分(只作类型，未读取字段)
    /// </summary>
    public class SettleInfo { }
    public class SettleDetail { }
    public class SettlementInfo { }
    public class SettlementFundItem { }
    public class DetailCutInfo { }
    public class SetlInfo { }
    public class SetlDetail { }
    public class DetlCutInfo { }
    public class DrugInfo { }
    public class DrugDetail { }
    public class InpatientPreSettlementInfoOutput { }
}
