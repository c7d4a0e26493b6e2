/*
 * Builds auto-enrolment assessment snapshots for an employee. GetAssessmentReview copies the
 * outcome already recorded on the earliest payslip with a settled status. GetAssessmentPreview
 * works out a fresh outcome from pay and age at a deferral or staging date, including qualifying
 * earnings and contribution amounts. Instances come only from these factories, which fill the
 * private setters of a blank object. GetEmployeesWithAssessments picks out employees whose
 * payslips carry an enrolment-related status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belvovan.UK.Workings;

namespace Belvovan.UK.BrightPay.Data
{
    public class AeAssessment
    {
        public Employee Employee { get; private set; }

        public DateTime? DeferralDate { get; private set; }

        public DateTime? AssessmentDate { get; private set; }

        public int? Age { get; private set; }

        public decimal AnnualPensionablePay { get; private set; }

        public string Status { get; private set; }

        public decimal PeriodQualifyingEarnings { get; private set; }

        public decimal EmployeeContributionAmount { get; private set; }

        public decimal EmployerContributionAmount { get; private set; }

        public PeriodType PeriodType { get; private set; }

        private AeAssessment()
        {
        }

        /// <summary>
        /// Returns null when neither payslip list has a payslip with a settled status. Otherwise
        /// the status text comes from the recorded status and worker category, and qualifying
        /// earnings and contributions stay zero.
        /// </summary>
        public static AeAssessment GetAssessmentReview(Employee employee)
        {
            // Past payslips are searched first, earliest period end first. Only if none qualifies
            // are unscheduled current payslips searched, also earliest first. Both are read
            // through IAssessmentPayslip, so the rest of the method treats them alike.
            var payslip = employee.PastPayslips.OrderBy(e => e.PeriodEndDate).FirstOrDefault(e => e.AeStatus != AeStatus.BeforeStagingDate
                    && e.AeStatus != AeStatus.Postponed
                    && e.AeStatus != AeStatus.Unknown) as IAssessmentPayslip
                ?? employee.Payslips.OrderBy(e => e.Period.EndDate).FirstOrDefault(e => !e.IsScheduled
                    && e.AeStatus != AeStatus.BeforeStagingDate
                    && e.AeStatus != AeStatus.Postponed
                    && e.AeStatus != AeStatus.Unknown);
            
            if (payslip != null)
            {
                var assessment = new AeAssessment { Employee = employee };

                assessment.DeferralDate = payslip.AeDeferralDate;
                assessment.AssessmentDate = payslip.AeAssessmentDate ?? payslip.PeriodStartDate;
                assessment.Age = employee.GetAge(assessment.AssessmentDate.Value);
                assessment.PeriodType = payslip.PeriodType;
                // Annualises the single period's pensionable pay and rounds it to the nearest
                // pound.
                assessment.AnnualPensionablePay = Constants.ConvertToAnnualAmount(payslip.EmployeePensionablePay, assessment.PeriodType).RoundToNearestPound();

                // Age-based statuses win over worker category. A payslip not under or over age and
                // not flagged entitled or non-eligible counts as an eligible jobholder.
                if (payslip.AeStatus == AeStatus.BeforeStagingDate || payslip.AeStatus == AeStatus.Postponed || payslip.AeStatus == AeStatus.Unknown)
                    assessment.Status = "Data not available";
                else if (payslip.AeStatus == AeStatus.UnderAge)
                    assessment.Status = "Not qualified (under 16)";
                else if (payslip.AeStatus == AeStatus.OverAge)
                    assessment.Status = "Not qualified (over 74)";
                else if (payslip.AeWorkerCategory == AeWorkerCategory.EntitledWorker)
                    assessment.Status = "Entitled worker";
                else if (payslip.AeWorkerCategory == AeWorkerCategory.NonEligibleJobholder)
                    assessment.Status = "Non-eligible jobholder";
                else
                    assessment.Status = "Eligible jobholder";

                return assessment;
            }

            return null;
        }

        /// <summary>
        /// When isOptInAllowed is false, a non-eligible jobholder is returned before qualifying
        /// earnings and contributions are worked out, so those stay zero. Entitled workers,
        /// under-16s and those aged 75 and over also get zero amounts.
        /// </summary>
        public static AeAssessment GetAssessmentPreview(Employee employee, Boolean isOptInAllowed = false)
        {
            var assessment = new AeAssessment { Employee = employee };
            // Only the first enrolment with a deferral date is used. Without one, the employer's
            // staging date is taken, and its Value throws if it is unset.
            var enrolment = employee.Enrolments.FirstOrDefault(e => e.DeferralDate != null);
            var assessmentDate = enrolment?.DeferralDate ?? employee.Context.Employer.AeStagingDate.Value;

            if (enrolment != null)
                assessment.DeferralDate = enrolment.DeferralDate.Value;

            // Prefers an unscheduled payslip whose period contains the assessment date, then the
            // open payslip, then the most recently closed one.
            var payslip = employee.Payslips.FirstOrDefault(e => !e.IsScheduled
                && e.Period.StartDate <= assessmentDate
                && e.Period.EndDate >= assessmentDate);

            if (payslip == null)
                payslip = employee.GetOpenPayslip() ?? employee.GetMostRecentlyClosedPayslip();

            // Age is set before the payslip check, so even a 'Data not available' result carries
            // it.
            assessment.Age = employee.GetAge(assessmentDate);

            if (payslip == null)
            {
                assessment.Status = "Data not available";
                return assessment;
            }

            var employeePensionablePay = payslip.EmployeePensionablePay;

            assessment.PeriodType = payslip.PeriodType;
            assessment.AnnualPensionablePay = Constants.ConvertToAnnualAmount(employeePensionablePay, assessment.PeriodType).RoundToNearestPound();

            // Thresholds are compared with single-period pay for the payslip's period type, not
            // the annual figure. Pay equal to the lower limit still counts as entitled.
            if (assessment.Age < 16)
                assessment.Status = "Not qualified (under 16)";
            else if (assessment.Age >= 75)
                assessment.Status = "Not qualified (over 74)";
            else if (employeePensionablePay <= Constants.AutoEnrolment.QualifyingEarningsLowerLimit[assessment.PeriodType])
                assessment.Status = "Entitled worker";
            else
            {
                // Pay not above the trigger, an age under 22, or an age at or above the employee's
                // retirement age makes a non-eligible jobholder.
                if (employeePensionablePay <= Constants.AutoEnrolment.QualifyingEarningsEligibleJobholderTrigger[assessment.PeriodType] || (assessment.Age < 22 || assessment.Age >= employee.RetirementAge))
                {
                    assessment.Status = "Non-eligible jobholder";

                    if (!isOptInAllowed)
                        return assessment;
                }

                else
                    assessment.Status = "Eligible jobholder";

                assessment.PeriodQualifyingEarnings = employeePensionablePay;

                // Example with period limits of 500 and 4,000: pay of 5,000 is capped to 4,000 and
                // then reduced by 500 to 3,500, while pay of 450 gives 0.
                var qeLower = Constants.AutoEnrolment.QualifyingEarningsLowerLimit[assessment.PeriodType];
                var qeUpper = Constants.AutoEnrolment.QualifyingEarningsUpperLimit[assessment.PeriodType];

                if (assessment.PeriodQualifyingEarnings > qeUpper)
                    assessment.PeriodQualifyingEarnings = qeUpper;

                assessment.PeriodQualifyingEarnings = (assessment.PeriodQualifyingEarnings > qeLower) ? assessment.PeriodQualifyingEarnings - qeLower : 0;
                assessment.PeriodQualifyingEarnings = Math.Max(0, assessment.PeriodQualifyingEarnings.RoundToNearestPenny());

                decimal er, ee;

                // Whole-percentage rates depend on the phase the assessment date falls in. Before
                // phase 2 both pay 1%. Before phase 3 the employer pays 2% and the employee 3%.
                // After that the employer pays 3% and the employee 5%.
                if (assessmentDate < Constants.AutoEnrolment.Phase2StartDate)
                {
                    er = 1;
                    ee = 1;
                }
                else if (assessmentDate < Constants.AutoEnrolment.Phase3StartDate)
                {
                    er = 2;
                    ee = 3;
                }
                else
                {
                    er = 3;
                    ee = 5;
                }

                // With 3,500 qualifying earnings in the last phase, the employee pays 3,500 × 0.05
                // = 175 and the employer 3,500 × 0.03 = 105, each passed through RoundUpPenny.
                assessment.EmployeeContributionAmount = (assessment.PeriodQualifyingEarnings * 0.01M * ee).RoundUpPenny();
                assessment.EmployerContributionAmount = (assessment.PeriodQualifyingEarnings * 0.01M * er).RoundUpPenny();
            }

            return assessment;
        }

        /// <summary>
        /// An employee is included if any past payslip, or any unscheduled current payslip, has one
        /// of the eight listed statuses. The filter is deferred until the result is enumerated.
        /// </summary>
        public static IEnumerable<Employee> GetEmployeesWithAssessments(Entities context)
        {
            return context.Employees.Where(e => e.PastPayslips.Any(f => f.AeStatus == AeStatus.MustEnrol
                        || f.AeStatus == AeStatus.Enrolled
                        || f.AeStatus == AeStatus.CanOptIn
                        || f.AeStatus == AeStatus.OptedIn
                        || f.AeStatus == AeStatus.CanJoin
                        || f.AeStatus == AeStatus.Joined
                        || f.AeStatus == AeStatus.OptedOut
                        || f.AeStatus == AeStatus.Ceased)
                    || e.Payslips.Any(f => !f.IsScheduled && (f.AeStatus == AeStatus.MustEnrol
                        || f.AeStatus == AeStatus.Enrolled
                        || f.AeStatus == AeStatus.CanOptIn
                        || f.AeStatus == AeStatus.OptedIn
                        || f.AeStatus == AeStatus.CanJoin
                        || f.AeStatus == AeStatus.Joined
                        || f.AeStatus == AeStatus.OptedOut
                        || f.AeStatus == AeStatus.Ceased)));
        }
    }
}
