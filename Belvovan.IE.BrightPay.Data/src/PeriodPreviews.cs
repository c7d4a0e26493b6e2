/*
 * Holds one pay period's dates and flags when its pay date falls outside the current payroll
 * calendar year. It also converts PrsiType values two ways: to a one-letter class name and to a
 * PrsiClass from the workings library. The two conversions do not agree for every type.
 * ToClassName returns null for unlisted types such as CoiMinister, while ToPrsiClass falls back to
 * A.
 */
using System;
using Belvovan.IE.Workings;

namespace Belvovan.IE.BrightPay.Data
{
    public class PeriodPreview
    {
        public int Number { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        /// <summary>
        /// Null means no pay date is set yet, which IsWarning treats as no warning.
        /// </summary>
        public DateTime? PayDate { get; set; }

        public bool IsBeforeMidYearStart { get; set; }

        /// <summary>
        /// The pay date must lie in the half-open range from StartOfPayrollCalendar up to but not
        /// including StartOfFollowingPayrollCalendar. A pay date exactly on the following
        /// calendar's start therefore raises a warning.
        /// </summary>
        public bool IsWarning
        {
            get 
            { 
                if (PayDate.HasValue == false)
                {
                    return false;
                }
                return PayDate < Constants.StartOfPayrollCalendar || PayDate >= Constants.StartOfFollowingPayrollCalendar; 
            }
        }
    }

    public static class PrsiTypeExtensions
    {
        //Gets the BP class for the type
        public static string ToClassName(this PrsiType prsiType)
        {
            // Each PrsiType appears in only one branch, so the order of these checks does not
            // change the result.
            if (prsiType == PrsiType.Employee || prsiType == PrsiType.CommunityEmploymentParticipant)
            {
                return "A";
            }
            if (prsiType == PrsiType.EmployeeInSubsidiaryEmployment || prsiType == PrsiType.EmployeeAtStatePensionAge)
            {
                return "J";
            }
            if (prsiType == PrsiType.EmployerUnder16 || prsiType == PrsiType.EmployeeWithOccupationalPension || prsiType == PrsiType.SelfEmployedAtStatePensionAge)
            {
                return "M";
            }
            if (prsiType == PrsiType.OfficeHolder)
            {
                return "K";
            }
            if (prsiType == PrsiType.PublicSectorClassB)
            {
                return "B";
            }
            if (prsiType == PrsiType.PublicSectorClassC)
            {
                return "C";
            }
            if (prsiType == PrsiType.PublicSectorClassD)
            {
                return "D";
            }
            if (prsiType == PrsiType.PublicSectorClassH)
            {
                return "H";
            }
            if (prsiType == PrsiType.SelfEmployed)
            {
                return "S";
            }

            // Any type not matched above gets null, including CoiMinister, so callers must handle
            // a missing class name.
            return null;
        }

        //Converts the BP PRSI Type to the workings one
        public static PrsiClass ToPrsiClass(this PrsiType prsiType)
        {
            if (prsiType == PrsiType.Employee)
            {
                return PrsiClass.A;
            }
            if (prsiType == PrsiType.CommunityEmploymentParticipant)
            {
                // Community employment participants map to AC here but to "A" in ToClassName.
                return PrsiClass.AC;
            }
            if (prsiType == PrsiType.EmployeeInSubsidiaryEmployment || prsiType == PrsiType.EmployeeAtStatePensionAge)
            {
                return PrsiClass.J;
            }
            if (prsiType == PrsiType.EmployerUnder16 || prsiType == PrsiType.EmployeeWithOccupationalPension || prsiType == PrsiType.SelfEmployedAtStatePensionAge)
            {
                return PrsiClass.M;
            }
            if (prsiType == PrsiType.OfficeHolder)
            {
                return PrsiClass.K;
            }
            if (prsiType == PrsiType.PublicSectorClassB)
            {
                return PrsiClass.B;
            }
            if (prsiType == PrsiType.PublicSectorClassC)
            {
                return PrsiClass.C;
            }
            if (prsiType == PrsiType.PublicSectorClassD)
            {
                return PrsiClass.D;
            }
            if (prsiType == PrsiType.PublicSectorClassH)
            {
                return PrsiClass.H;
            }
            if (prsiType == PrsiType.CoiMinister)
            {
                return PrsiClass.E;
            }
            if (prsiType == PrsiType.SelfEmployed)
            {
                return PrsiClass.S;
            }
            // Unmatched types default to class A rather than null, unlike ToClassName.
            return PrsiClass.A;
        }
    }
}
