/*
 * Plain data classes made only of string properties. OutpatientRegistrationOutput and
 * OutpatientRegistrationCancellationInput have the same three field names, in a different order.
 */
namespace DordaVik.Entity
{
    /// <summary>
    /// Has the same three fields as PharmacySettlementCancelInput.
    /// </summary>
    public class OutpatientSettlementCancellationInput
    {
        public string setl_id { get; set; }
        public string mdtrt_id { get; set; }
        public string psn_no { get; set; }
    }

    public class OutpatientRegistrationOutput
    {
        public string mdtrt_id { get; set; }
        public string psn_no { get; set; }
        public string ipt_otp_no { get; set; }
    }

    public class OutpatientRegistrationCancellationInput
    {
        public string psn_no { get; set; }
        public string mdtrt_id { get; set; }
        public string ipt_otp_no { get; set; }
    }
}
