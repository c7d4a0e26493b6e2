using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The pay frequency of a past payslip, numbered as the importer writes it (Week 0 to TwelveMonth 5).
    /// </summary>
    [EdmEnumType(NamespaceName = "BrightPayModel", Name = "PastPayslipPeriodType")]
    [DataContract]
    public enum PastPayslipPeriodType
    {
        [EnumMember] Week,
        [EnumMember] Fortnight,
        [EnumMember] FourWeek,
        [EnumMember] Month,
        [EnumMember] Quarter,
        [EnumMember] TwelveMonth
    }

    /// <summary>
    /// A payslip of the previous year's file, kept for the figures assessments look back on.
    /// </summary>
    public partial class PastPayslip : IAssessmentPayslip
    {
        /// <summary>
        /// The file's pay frequency of the same basis and length, or (where the file has none) one standing alone.
        /// </summary>
        PeriodType IAssessmentPayslip.PeriodType
        {
            get
            {
                PeriodTypeBasis basis = PeriodType <= PastPayslipPeriodType.FourWeek ? PeriodTypeBasis.Weekly : PeriodTypeBasis.Monthly;
                int length = PeriodType == PastPayslipPeriodType.Fortnight ? 2 : PeriodType == PastPayslipPeriodType.FourWeek ? 4
                    : PeriodType == PastPayslipPeriodType.Quarter ? 3 : PeriodType == PastPayslipPeriodType.TwelveMonth ? 12 : 1;

                return Employee?.Context?.PeriodTypes.AsEnumerable().FirstOrDefault(e => e.Basis == basis && e.Length == length)
                       ?? new PeriodType { Name = PeriodType.ToString(), Basis = basis, Length = length };
            }
        }

        /// <summary>
        /// A past payslip keeps no assessment date of its own (the assessment takes its period's start).
        /// </summary>
        DateTime? IAssessmentPayslip.AeAssessmentDate => null;
    }
}
