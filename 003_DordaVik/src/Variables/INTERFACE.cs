/*
 * Has one member, valued 1, for the national healthcare security interface.
 */
namespace DordaVik
{
    /// <summary>
    /// 医保接口(值为接口记录ID，与Global.inf.interfaceDr比较)
    /// </summary>
    public enum INTERFACE
    {
        国家医疗保障局 = 1
    }
}
