/*
 * Three output and cancellation-input class pairs for record types. Each output holds only
 * trt_dcla_detl_sn, and each cancellation input has that same field plus psn_no and memo.
 */
namespace DordaVik.Entity
{
    /// <summary>
    /// Unlike the other two cancellation inputs, this name starts with Cancel and does not end in
    /// CancellationInput.
    /// </summary>
    public class CancelChronicDiseaseRecordInput
    {
        public string trt_dcla_detl_sn { get; set; }
        public string psn_no { get; set; }
        public string memo { get; set; }
    }

    public class ChronicDiseaseRecordOutput
    {
        public string trt_dcla_detl_sn { get; set; }
    }

    public class HospitalTransferRecordOutput
    {
        public string trt_dcla_detl_sn { get; set; }
    }

    public class HospitalTransferRecordCancellationInput
    {
        public string trt_dcla_detl_sn { get; set; }
        public string psn_no { get; set; }
        public string memo { get; set; }
    }

    public class PersonFixedPointRecordOutput
    {
        public string trt_dcla_detl_sn { get; set; }
    }

    public class PersonFixedPointRecordCancellationInput
    {
        public string trt_dcla_detl_sn { get; set; }
        public string psn_no { get; set; }
        public string memo { get; set; }
    }
}
