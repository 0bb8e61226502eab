/*
 * Unlike PharmacyPreSettlementOutput, holds setldetail as a single object rather than a list.
 */
using System.Collections.Generic;

namespace DordaVik.Entity
{
    public class PharmacySettlementOutput
    {
        public SetlInfo setlinfo { get; set; }
        public SetlDetail setldetail { get; set; }
        public List<DetlCutInfo> detlcutinfo { get; set; }
    }
}
