/*
 * Exposes option lists (enum value to display text) for payroll settings, plus two queries over an
 * Entities context's gateway submissions. Some option properties copy a dictionary held as a
 * static member of Entities, and the rest call EnumUtilities.GetValuesAndDescriptionsDict for
 * their enum type. Every option property is a getter with no backing field, so it builds a new
 * Dictionary on each read and shares no state with other callers. The two methods need a live
 * Entities instance, and they look at both its GatewaySubmissions set and its
 * Local<GatewaySubmission>() collection.
 */
using System.Collections.Generic;
using System.Linq;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Support {
  public class EntitiesHelper {
    /// <summary>
    /// ToDictionary copies each key/value pair into a new Dictionary, so a caller that adds,
    /// removes or relabels options changes only its own copy and leaves Entities.CountryOptions as
    /// it was. The copy is rebuilt on every read, so cache it if it is read in a loop. ToDictionary
    /// throws if the source yields the same key twice.
    /// </summary>
    public static Dictionary<Country, string> CountryOptions => Entities.CountryOptions.ToDictionary(e => e.Key, e => e.Value);
    public static Dictionary<NominalLedgerMappingTarget, string> NominalLedgerMappingTargetOptions => Entities.NominalLedgerMappingTargetOptions.ToDictionary(e => e.Key, e => e.Value);
    /// <summary>
    /// The enum-based options are also rebuilt on every read. What they contain and in what order
    /// comes from EnumUtilities.GetValuesAndDescriptionsDict, not from this class.
    /// </summary>
    public static Dictionary<SecondedStatus, string> SecondedStatusOptions => EnumUtilities.GetValuesAndDescriptionsDict<SecondedStatus>();
    public static Dictionary<StarterDeclaration, string> StarterDeclarationOptions => EnumUtilities.GetValuesAndDescriptionsDict<StarterDeclaration>();
    public static Dictionary<MaritalStatus, string> MaritalStatusOptions => EnumUtilities.GetValuesAndDescriptionsDict<MaritalStatus>();
    public static Dictionary<HoursWorkedStatus, string> HoursWorkedStatusOptions => EnumUtilities.GetValuesAndDescriptionsDict<HoursWorkedStatus>();
    public static Dictionary<PaymentMethod, string> PaymentMethodOptions => Entities.PaymentMethodOptions.ToDictionary(e => e.Key, e => e.Value);
    public static Dictionary<ReverseCalculationTarget, string> ReverseCalculationTargetOptions => EnumUtilities.GetValuesAndDescriptionsDict<ReverseCalculationTarget>();
    public static Dictionary<HmrcSenderType, string> HmrcSenderTypeOptions => EnumUtilities.GetValuesAndDescriptionsDict<HmrcSenderType>();
    public static Dictionary<AnnualLeaveEntitlementCalculationMethod, string> AnnualLeaveEntitlementCalculationMethodOptions => EnumUtilities.GetValuesAndDescriptionsDict<AnnualLeaveEntitlementCalculationMethod>();
    public static Dictionary<PaymentCalculationMethod, string> PaymentCalculationMethodOptions => EnumUtilities.GetValuesAndDescriptionsDict<PaymentCalculationMethod>();
    public static Dictionary<ContributionType, string> ContributionTypeOptions => EnumUtilities.GetValuesAndDescriptionsDict<ContributionType>();
    public static Dictionary<BenefitType, string> BenefitTypeOptions => EnumUtilities.GetValuesAndDescriptionsDict<BenefitType>();
    /// <summary>
    /// RepetitionMethod has two option sets. This one comes from the whole enum through
    /// EnumUtilities, while RepetitionMethodBasicOptions copies the separate list held in Entities.
    /// Pick the one matching the list the screen should offer.
    /// </summary>
    public static Dictionary<RepetitionMethod, string> RepetitionMethodOptions => EnumUtilities.GetValuesAndDescriptionsDict<RepetitionMethod>();
    public static Dictionary<RepetitionMethod, string> RepetitionMethodBasicOptions => Entities.RepetitionMethodBasicOptions.ToDictionary(e => e.Key, e => e.Value);
    public static Dictionary<LateReportingReason, string> LateReportingReasonOptions => EnumUtilities.GetValuesAndDescriptionsDict<LateReportingReason>();
    public static Dictionary<GatewaySubmissionStatus, string> GatewaySubmissionStatusOptions => EnumUtilities.GetValuesAndDescriptionsDict<GatewaySubmissionStatus>();
    public static Dictionary<AeContributionLevel, string> AeContributionLevelOptions => EnumUtilities.GetValuesAndDescriptionsDict<AeContributionLevel>();
    public static Dictionary<AeEarningsBasis, string> AeEarningsBasisOptions => EnumUtilities.GetValuesAndDescriptionsDict<AeEarningsBasis>();
    public static Dictionary<AeWorkerCategory, string> AeWorkerCategoryOptions => EnumUtilities.GetValuesAndDescriptionsDict<AeWorkerCategory>();
    public static Dictionary<AeStatus, string> AeStatusOptions => EnumUtilities.GetValuesAndDescriptionsDict<AeStatus>();
    public static Dictionary<NationalInsuranceTable, string> NationalInsuranceTableOptions => Entities.NationalInsuranceTableOptions.ToDictionary(e => e.Key, e => e.Value);
    public static Dictionary<GatewaySubmissionType, string> GatewaySubmissionTypeOptions => EnumUtilities.GetValuesAndDescriptionsDict<GatewaySubmissionType>();
    public static Dictionary<AttachmentOrderType, string> AttachmentOrderTypeOptions => EnumUtilities.GetValuesAndDescriptionsDict<AttachmentOrderType>();
    public static Dictionary<NationalInsuranceCircumstance, string> NationalInsuranceCircumstanceOptions => EnumUtilities.GetValuesAndDescriptionsDict<NationalInsuranceCircumstance>();
    public static Dictionary<StudentLoanPlan, string> StudentLoanPlanOptions => EnumUtilities.GetValuesAndDescriptionsDict<StudentLoanPlan>();
    public static Dictionary<SubcontractorType, string> SubcontractorTypeOptions => EnumUtilities.GetValuesAndDescriptionsDict<SubcontractorType>();
    public static Dictionary<SubcontractorTaxPaymentStatus, string> SubcontractorTaxPaymentStatusOptions =>
      Entities.SubcontractorTaxPaymentStatusOptions.ToDictionary(e => e.Key, e => e.Value);

    public static Dictionary<EmployeeCodingNoticeType, string> EmployeeCodingNoticeTypeOptions => EnumUtilities.GetValuesAndDescriptionsDict<EmployeeCodingNoticeType>();
    public static Dictionary<StateAidSector, string> StateAidSectorOptions => EnumUtilities.GetValuesAndDescriptionsDict<StateAidSector>();

    /// <summary>
    /// True if a submission with the given status is found in either GatewaySubmissions or
    /// Local&lt;GatewaySubmission&gt;(). With ||, the Local collection is only searched when the
    /// first search finds no match, so checking both catches a submission that appears in only one
    /// of the two.
    /// </summary>
    public static bool AnyGatewaySubmission(Entities entities, GatewaySubmissionStatus state) {
      return entities.GatewaySubmissions.Any(e => e.Status == state) || entities.Local<GatewaySubmission>().Any(e => e.Status == state);
    }

    /// <summary>
    /// ToList copies the Local collection into a new list, so the caller can enumerate or change
    /// that list without affecting the collection it came from.
    /// </summary>
    public static List<GatewaySubmission> LocalGatewaySubmissions(Entities entities) {
      return entities.Local<GatewaySubmission>().ToList();
    }

    /// <summary>
    /// These last option properties copy Entities' dictionaries in the same way as those above,
    /// giving a new copy on each read.
    /// </summary>
    public static Dictionary<FpsPayrollIdChange, string> FpsPayrollIdChangeOptions => Entities.FpsPayrollIdChangeOptions.ToDictionary(e => e.Key, e => e.Value);

    public static Dictionary<BenefitTaxAccountingMethod, string> BenefitTaxAccountingMethodOptions =>
      Entities.BenefitTaxAccountingMethodOptions.ToDictionary(e => e.Key, e => e.Value);

    public static Dictionary<MinimumWageProfile, string> MinimumWageProfileOptions => Entities.MinimumWageProfileOptions.ToDictionary(e => e.Key, e => e.Value);
  }
}
