/*
 * Groups one setlinfo object with setldetail and detlcutinfo lists, which stay null until
 * assigned.
 */
using System.Collections.Generic;

namespace DordaVik.Entity
{
    public class PharmacyPreSettlementOutput
    {
        public SettlementInfo setlinfo { get; set; }
        public List<SettlementFundItem> setldetail { get; set; }
        public List<DetailCutInfo> detlcutinfo { get; set; }
    }
}
