/*
 * Lists business type codes; default(BusinessType) is M1, not the final NULL member.
 */
namespace DordaVik.Entity
{
    public enum BusinessType
    {
        M1, M2, M2C, M3, M3C, M4, M4C, M5, M5C, M6, M6C, M6Confirm, Z0, Z1, Z2, Z2C, Z3, Z3C, Z4, Z4C, Z5, Z5C, Z6, Z6C, NULL
    }
}
