using System;
using System.Collections.Generic;
using System.Linq;
using Belvovan.UK.Workings;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The auto enrolment actions taken on a payslip (the employee's status screens). Each stands from the payslip's
    /// period on: it is applied to the payslip and to the employee's open payslips of later periods, whose scheme
    /// contributions then follow (AeQualifyingScheme.OnChanged adds them to members' payslips and takes them off the
    /// others).
    /// </summary>
    public partial class Payslip
    {
        private static bool IsAeMember(AeStatus status)
        {
            return status == AeStatus.Enrolled || status == AeStatus.OptedIn || status == AeStatus.Joined;
        }

        /// <summary>
        /// This payslip, then the employee's open payslips of later periods.
        /// </summary>
        private List<Payslip> GetAePayslipsFromThisPeriod()
        {
            return new[] { this }.Concat(Employee.Payslips.Where(e => e != this && e.IsOpen && !e.IsScheduled && e.Period.EndDate > Period.EndDate).OrderBy(e => e.Period.EndDate)).ToList();
        }

        /// <summary>
        /// The payslip's enrolment while it is only an assessment (postponed, not yet a membership, opt-out or
        /// cessation); otherwise a new one.
        /// </summary>
        private AeEnrolment GetOrCreateAeEnrolment()
        {
            return AeEnrolment != null && AeEnrolment.MembershipDate == null && AeEnrolment.OptOutDate == null && AeEnrolment.CessationDate == null
                ? AeEnrolment
                : new AeEnrolment { Employee = Employee, AssessmentDate = AeAssessmentDate, DeferralDate = AeDeferralDate, SubmissionStatus = AeSubmissionStatus.NotSent };
        }

        /// <summary>
        /// The membership date an enrolment is offered with: the period's start when switching scheme, otherwise the
        /// deferral date of a postponement, or the assessment date.
        /// </summary>
        public DateTime AeDetermineAssessmentDate(bool isSwitching)
        {
            return isSwitching ? Period.StartDate : AeDeferralDate ?? AeAssessmentDate ?? Period.StartDate;
        }

        /// <summary>
        /// Makes the employee a member of the scheme (none: a scheme outside the program) from the date: an eligible
        /// jobholder is enrolled, a non-eligible jobholder opts in, an entitled worker joins (the category assessed,
        /// unless another is given). A member is switched to the scheme with the membership he has.
        /// </summary>
        public void AeEnrol(DateTime membershipDate, AeQualifyingScheme scheme, TaxReliefMethod taxReliefMethod, AeWorkerCategory? overridingAeWorkerCategory)
        {
            bool isSwitching = IsAeMember(AeStatus);
            AeWorkerCategory category = overridingAeWorkerCategory ?? AeWorkerCategory;
            AeStatus status = isSwitching ? AeStatus : category == AeWorkerCategory.EligibleJobholder ? AeStatus.Enrolled : category == AeWorkerCategory.NonEligibleJobholder ? AeStatus.OptedIn : AeStatus.Joined;

            AeEnrolment enrolment = isSwitching ? new AeEnrolment { Employee = Employee, AssessmentDate = AeEnrolment?.AssessmentDate, DeferralDate = AeEnrolment?.DeferralDate } : GetOrCreateAeEnrolment();
            enrolment.Scheme = scheme;
            enrolment.OverridingAeWorkerCategory = overridingAeWorkerCategory;
            enrolment.SubmissionStatus = scheme?.Account?.IsEnrolmentFileApplicable == true ? AeSubmissionStatus.Pending : AeSubmissionStatus.NotSent;
            if (status == AeStatus.Enrolled)
            {
                enrolment.EnrolmentDate = membershipDate;
            }
            else if (status == AeStatus.OptedIn)
            {
                enrolment.OptInDate = membershipDate;
            }
            else
            {
                enrolment.JoinDate = membershipDate;
            }

            List<Payslip> payslips = GetAePayslipsFromThisPeriod();
            List<AeQualifyingScheme> previousSchemes = payslips.Select(e => e.AeEnrolment?.Scheme).Where(e => e != null && e != scheme).Distinct().ToList();
            foreach (Payslip payslip in payslips)
            {
                payslip.AeEnrolment = enrolment;
                payslip.AeStatus = status;
            }

            scheme?.OnChanged(payslips, Employee, taxReliefMethod);
            previousSchemes.ForEach(e => e.OnChanged(payslips, Employee, taxReliefMethod));
            payslips.ForEach(e => e.Calculate());
        }

        /// <summary>
        /// Marks the employee as having opted out of, or ceased, membership on the date: the scheme contributions stop
        /// from this period, and an opt-out refunds on this payslip the contributions already taken under the
        /// enrolment.
        /// </summary>
        public void AeMarkAsOptedOutOrCeased(bool isCeased, DateTime date)
        {
            AeEnrolment enrolment = AeEnrolment ?? GetOrCreateAeEnrolment();
            if (isCeased)
            {
                enrolment.CessationDate = date;
            }
            else
            {
                enrolment.OptOutDate = date;
            }

            TaxReliefMethod taxReliefMethod = AeQualifyingSchemeDeductions.FirstOrDefault(e => e.Scheme == enrolment.Scheme)?.TaxReliefMethod ?? TaxReliefMethod.None;
            List<Payslip> payslips = GetAePayslipsFromThisPeriod();
            foreach (Payslip payslip in payslips)
            {
                // The later payslips carry no enrolment: the opt-out is reported from the one it was made on.
                payslip.AeEnrolment = payslip == this ? enrolment : null;
                payslip.AeStatus = isCeased ? AeStatus.Ceased : AeStatus.OptedOut;
            }

            enrolment.Scheme?.OnChanged(payslips, Employee, taxReliefMethod);
            if (!isCeased && enrolment.Scheme != null)
            {
                AddAeOptOutRefunds(enrolment);
            }

            payslips.ForEach(e => e.Calculate());
        }

        /// <summary>
        /// An addition for each tax relief method of the contributions taken on the enrolment's closed payslips: the
        /// employee's contributions are paid back (taxed when they were taken before tax, under a net pay
        /// arrangement), the employer's are recorded as its refund.
        /// </summary>
        private void AddAeOptOutRefunds(AeEnrolment enrolment)
        {
            List<AeQualifyingSchemeDeduction> deductions = enrolment.Payslips.Where(e => !e.IsOpen).SelectMany(e => e.AeQualifyingSchemeDeductions.Where(f => f.Scheme == enrolment.Scheme)).ToList();

            // Contributions taken from net pay, under relief at source or with no relief, are refunded alike.
            foreach (IGrouping<TaxReliefMethod, AeQualifyingSchemeDeduction> group in deductions.GroupBy(e => e.TaxReliefMethod == TaxReliefMethod.NetPayArrangement ? TaxReliefMethod.NetPayArrangement : TaxReliefMethod.ReliefAtSource))
            {
                decimal employeeAmount = group.Sum(e => e.TotalEmployeeContributionAmount);
                decimal employerAmount = group.Sum(e => e.TotalEmployerContributionAmount);
                if (employeeAmount == decimal.Zero && employerAmount == decimal.Zero)
                {
                    continue;
                }

                Additions.Add(new Addition
                {
                    Description = enrolment.Scheme.Name + " opt-out refund",
                    Amount = employeeAmount,
                    AeEmployerRefundAmount = employerAmount,
                    AeRefundTaxReliefMethod = group.Key,
                    IsPayeDeducted = group.Key == TaxReliefMethod.NetPayArrangement,
                    IsVisibleOnPayslip = true,
                    Order = AdditionsAndDeductions.Any() ? AdditionsAndDeductions.Max(e => e.Order) + 1 : 0,
                });
            }
        }

        /// <summary>
        /// Marks the employee as exempt from automatic enrolment.
        /// </summary>
        public void AeExempt()
        {
            GetAePayslipsFromThisPeriod().ForEach(e => e.AeStatus = AeStatus.Exempt);
        }

        /// <summary>
        /// Postpones the assessment made on the date until the deferral date: the payslips of the periods ending before it
        /// are postponed.
        /// </summary>
        public void AePostpone(DateTime assessmentDate, DateTime deferralDate)
        {
            AeEnrolment enrolment = GetOrCreateAeEnrolment();
            enrolment.AssessmentDate = assessmentDate;
            enrolment.DeferralDate = deferralDate;
            foreach (Payslip payslip in GetAePayslipsFromThisPeriod().Where(e => e == this || e.Period.EndDate < deferralDate))
            {
                payslip.AeEnrolment = enrolment;
                payslip.AeStatus = AeStatus.Postponed;
                payslip.AeAssessmentDate = assessmentDate;
                payslip.AeDeferralDate = deferralDate;
            }
        }

        /// <summary>
        /// The enrolment the employee last opted out of or ceased, up to this period.
        /// </summary>
        public AeEnrolment AeMostRecentOptedOutOrCeasedEnrolment
        {
            get
            {
                if (AeEnrolment?.OptOutDate != null || AeEnrolment?.CessationDate != null)
                {
                    return AeEnrolment;
                }

                return Employee.Enrolments.Where(e => (e.OptOutDate ?? e.CessationDate) != null && (e.OptOutDate ?? e.CessationDate) <= Period.EndDate).OrderBy(e => e.OptOutDate ?? e.CessationDate).LastOrDefault();
            }
        }

        /// <summary>
        /// Records whether the employee has been given the letter on the right to opt in or join.
        /// </summary>
        public void AeSetNejLetterStatus(bool isSent)
        {
            Employee.IsAeNejLetterSent = isSent;
        }

        /// <summary>
        /// Stops the warnings that the contributions of the membership are below the scheme's minimum (kept with the
        /// enrolment).
        /// </summary>
        public void AeIgnoreUnderContribution()
        {
            if (AeEnrolment == null)
            {
                return;
            }

            Dictionary<string, object> attributes = string.IsNullOrEmpty(AeEnrolment.Attributes) ? new Dictionary<string, object>() : CollectionUtilities.Deserialise(AeEnrolment.Attributes);
            attributes["IsUnderContributionIgnored"] = true;
            AeEnrolment.Attributes = attributes.Serialise();
        }

        /// <summary>
        /// Resets auto enrolment to this period: what was done from it on (enrolments, postponements, opt-outs and
        /// their refunds) is undone, and the employee is assessed again on these payslips.
        /// </summary>
        public void AeUnignore()
        {
            List<Payslip> payslips = GetAePayslipsFromThisPeriod();
            List<AeEnrolment> enrolments = payslips.Select(e => e.AeEnrolment).Where(e => e != null).Distinct().ToList();
            Entities context = Context ?? Employee.Context;
            foreach (Payslip payslip in payslips)
            {
                payslip.AeEnrolment = null;
                payslip.AeDeferralDate = null;
                foreach (Addition refund in payslip.Additions.Where(e => e.IsAeOptOutRefund).ToList())
                {
                    context.DeleteObject(refund);
                }

                payslip.AeAssess();
            }

            foreach (AeQualifyingScheme scheme in payslips.SelectMany(e => e.AeQualifyingSchemeDeductions).Select(e => e.Scheme).Distinct().ToList())
            {
                scheme.OnChanged(payslips, Employee, TaxReliefMethod.None);
            }

            foreach (AeEnrolment enrolment in enrolments.Where(e => !e.Payslips.Any()))
            {
                enrolment.Delete(context);
            }

            payslips.ForEach(e => e.Calculate());
        }

        /// <summary>
        /// The assessment of the worker for the period: before the staging date none; by age on the period's start
        /// and the pensionable pay of the period against the qualifying earnings limits, as AeAssessment makes it.
        /// </summary>
        private void AeAssess()
        {
            DateTime? stagingDate = (Context ?? Employee.Context)?.Employer.AeStagingDate;
            var periodType = Period.Type.ToWorkingsPeriodType();
            int? age = Employee.GetAge(Period.StartDate);
            AeAssessmentDate = Period.StartDate;
            if (stagingDate == null || Period.EndDate < stagingDate)
            {
                AeStatus = AeStatus.BeforeStagingDate;
            }
            else if (age < 16)
            {
                AeStatus = AeStatus.UnderAge;
            }
            else if (age >= 75)
            {
                AeStatus = AeStatus.OverAge;
            }
            else if (EmployeePensionablePay <= Constants.AutoEnrolment.QualifyingEarningsLowerLimit[periodType])
            {
                AeStatus = AeStatus.CanJoin;
                AeWorkerCategory = AeWorkerCategory.EntitledWorker;
            }
            else if (EmployeePensionablePay <= Constants.AutoEnrolment.QualifyingEarningsEligibleJobholderTrigger[periodType] || age < 22 || age >= Employee.RetirementAge)
            {
                AeStatus = AeStatus.CanOptIn;
                AeWorkerCategory = AeWorkerCategory.NonEligibleJobholder;
            }
            else
            {
                AeStatus = AeStatus.MustEnrol;
                AeWorkerCategory = AeWorkerCategory.EligibleJobholder;
            }
        }

        /// <summary>
        /// Puts the payslip in the National Insurance age band of the employee's age on its pay date, and its table
        /// letter with it.
        /// </summary>
        public void FixAge()
        {
            int? age = Employee.GetAge(GetEstimatedPayDate());
            if (age == null)
            {
                return;
            }

            NationalInsuranceAge = age < 16 ? NationalInsuranceAge.Under16
                : age < 21 ? NationalInsuranceAge.AtLeast16AndUnder21
                : age >= Employee.RetirementAge ? NationalInsuranceAge.AtLeastStatePensionAge
                : NationalInsuranceAge.AtLeast21AndUnderStatePensionAge;
            NationalInsuranceTable = this.DiscernNationalInsuranceTable();
            Calculate();
        }
    }
}
