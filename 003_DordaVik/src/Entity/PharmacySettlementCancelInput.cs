/*
 * Carries setl_id, mdtrt_id and psn_no, matching OutpatientSettlementCancellationInput field for
 * field.
 */
namespace DordaVik.Entity
{
    public class PharmacySettlementCancelInput
    {
        public string setl_id { get; set; }
        public string mdtrt_id { get; set; }
        public string psn_no { get; set; }
    }
}
