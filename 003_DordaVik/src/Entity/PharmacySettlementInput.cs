/*
 * Pairs one druginfo object with a drugdetail list, which is null unless set.
 */
using System.Collections.Generic;

namespace DordaVik.Entity
{

    public class PharmacySettlementInput
    {
        public DrugInfo druginfo { get; set; }
        public List<DrugDetail> drugdetail { get; set; }
    }
}
