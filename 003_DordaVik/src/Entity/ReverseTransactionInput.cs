/*
 * Carries psn_no, omsgid and oinfno strings, which are all null until set.
 */
namespace DordaVik.Entity
{
    public class ReverseTransactionInput
    {
        public string psn_no { get; set; }
        public string omsgid { get; set; }
        public string oinfno { get; set; }
    }
}
