/*
 * Long constants naming pension scheme type identifiers. The values skip 3 to 6, so code must not
 * treat them as a contiguous range or an index.
 */
namespace Belvovan.UK.BrightPay.Data
{
    public static class PensionSchemeTypeId
    {
        public const long Stakeholder = 1;

        public const long ContractedOutSalaryRelated = 2;

        public const long ContractedInSalaryRelated = 7;

        public const long PersonalPensionPlan = 8;

        public const long GroupPersonalPensionPlan = 9;

        public const long Other = 10;

        public const long FreeStandingAdditionalVoluntaryContribution = 11;
    }
}
