namespace DordaVik.Business
{
    /// <summary>
    /// Has no members.
    /// </summary>
    internal class IrisServices
    {
    }
}
