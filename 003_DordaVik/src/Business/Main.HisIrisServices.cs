namespace DordaVik.Business
{
    /// <summary>
    /// Has no members.
    /// </summary>
    partial class HisIrisServices
    {
    }
}
