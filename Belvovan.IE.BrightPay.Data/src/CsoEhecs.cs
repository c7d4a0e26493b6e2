/*
 * Builds a quarterly statistical return from payroll data in an Entity Framework context and
 * writes it out as an XML file. CsoEhecs holds figures a user enters, such as leave costs,
 * vacancies, subsidies, quarter, return type and comments, and each of its field-backed properties
 * raises PropertyChanged through one helper that also clears a cached-calculation flag. Calculate
 * works out the quarter's date window, queries payslips and employees, and fills a
 * CsoEhecsSubmission with headcounts, wages, hours and costs split by job type and role, copying
 * the entered figures into matching fields. SaveXmlFile calls Calculate first and then writes
 * header attributes, company and declaration details, every decimal property of the submission,
 * and the comment text.
 */
using System;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Text;
using System.Xml;
using System.Reflection;
using Belvovan.IE.Workings;
using Belvovan.Utilities;

using System.Data.Entity.Core.Objects;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// Exposes INotifyPropertyChanged so a bound editor can track edits, and uses the same
    /// notifications to decide when Calculate must run again.
    /// </summary>
    public class CsoEhecs : INotifyPropertyChanged
    {
        /// <summary>
        /// Set to true at the end of a full Calculate run and back to false by OnPropertyChanged,
        /// so repeated calls reuse Submission until one of the notifying properties changes.
        /// </summary>
        private bool _isCalculated = false;
        /// <summary>
        /// Starts at 0 and must be set before Calculate; 1 to 4 gives a window inside the payroll
        /// year, since each step moves the start on by three months.
        /// </summary>
        private int _quarter = 0;
        private decimal _insurancePremiums = 0;
        /// <summary>
        /// Left at the enum's default value until set; SaveXmlFile only checks whether it is
        /// Amended or SupplementaryAmended.
        /// </summary>
        private CsoEhecsReturnType _returnType;
        private string _comments = null;
        /// <summary>
        /// Stays at DateTime.MinValue until assigned, and that value would then be written as the
        /// declaration date.
        /// </summary>
        private DateTime _date;
        private decimal _trainingCosts = 0;
        private decimal _recruitmentCosts = 0;
        private decimal _trainingSubsidies = 0;
        private decimal _otherSubsidies = 0;
        private decimal _refundsFromDepartments = 0;
        /// <summary>
        /// The maternity, sick and other leave fields for each role and full-time or part-time
        /// split are copied as entered into the Mat, Sic and OtL submission fields; none of them is
        /// derived from payslips.
        /// </summary>
        private decimal _fullTimeManagerMaternityLeave = 0;
        private decimal _fullTimeManagerSickLeave = 0;
        private decimal _fullTimeManagerOtherLeave = 0;
        private decimal _partTimeManagerMaternityLeave = 0;
        private decimal _partTimeManagerSickLeave = 0;
        private decimal _partTimeManagerOtherLeave = 0;
        private decimal _apprenticeManagerLeave = 0;
        /// <summary>
        /// The income continuance, redundancy and vacancy fields are copied one for one into the
        /// IncCt, Red and Vac submission fields for the matching role.
        /// </summary>
        private decimal _managerIncomeContinuanceInsurance = 0;
        private decimal _managerRedundancyPayments = 0;
        private decimal _managerJobVacancies = 0;
        private decimal _fullTimeClericalMaternityLeave = 0;
        private decimal _fullTimeClericalSickLeave = 0;
        private decimal _fullTimeClericalOtherLeave = 0;
        private decimal _partTimeClericalMaternityLeave = 0;
        private decimal _partTimeClericalSickLeave = 0;
        private decimal _partTimeClericalOtherLeave = 0;
        private decimal _apprenticeClericalLeave = 0;
        private decimal _clericalIncomeContinuanceInsurance = 0;
        private decimal _clericalRedundancyPayments = 0;
        private decimal _clericalJobVacancies = 0;
        private decimal _fullTimeOtherMaternityLeave = 0;
        private decimal _fullTimeOtherSickLeave = 0;
        private decimal _fullTimeOtherOtherLeave = 0;
        private decimal _partTimeOtherMaternityLeave = 0;
        private decimal _partTimeOtherSickLeave = 0;
        private decimal _partTimeOtherOtherLeave = 0;
        private decimal _apprenticeOtherLeave = 0;
        private decimal _otherIncomeContinuanceInsurance = 0;
        private decimal _otherRedundancyPayments = 0;
        private decimal _otherJobVacancies = 0;
        
        /// <summary>
        /// Decides the TypRt attribute in SaveXmlFile; changing it also clears the cached
        /// calculation through OnPropertyChanged, even though Calculate does not read it.
        /// </summary>
        public CsoEhecsReturnType ReturnType
        {
            get
            {
                return _returnType;
            }
            set
            {
                _returnType = value;

                OnPropertyChanged("ReturnType");
            }
        }

        /// <summary>
        /// Drives the date window in Calculate; changing it clears the cached flag, so the next
        /// Calculate or SaveXmlFile queries the context again for the new quarter.
        /// </summary>
        public int Quarter
        {
            get
            {
                return _quarter;
            }
            set
            {
                _quarter = value;

                OnPropertyChanged("Quarter");
            }
        }

        /// <summary>
        /// Copied into LibIns by Calculate without any change.
        /// </summary>
        public decimal InsurancePremiums
        {
            get
            {
                return _insurancePremiums;
            }
            set
            {
                _insurancePremiums = value;

                OnPropertyChanged("InsurancePremiums");
            }
        }

        /// <summary>
        /// Copied into TrExp by Calculate.
        /// </summary>
        public decimal TrainingCosts
        {
            get
            {
                return _trainingCosts;
            }
            set
            {
                _trainingCosts = value;

                OnPropertyChanged("TrainingCosts");
            }
        }

        /// <summary>
        /// Copied into OtExp by Calculate, the same submission field name pattern as other costs.
        /// </summary>
        public decimal RecruitmentCosts
        {
            get
            {
                return _recruitmentCosts;
            }
            set
            {
                _recruitmentCosts = value;

                OnPropertyChanged("RecruitmentCosts");
            }
        }

        /// <summary>
        /// Copied into TrSub by Calculate.
        /// </summary>
        public decimal TrainingSubsidies
        {
            get
            {
                return _trainingSubsidies;
            }
            set
            {
                _trainingSubsidies = value;

                OnPropertyChanged("TrainingSubsidies");
            }
        }

        /// <summary>
        /// Copied into OtSub by Calculate.
        /// </summary>
        public decimal OtherSubsidies
        {
            get
            {
                return _otherSubsidies;
            }
            set
            {
                _otherSubsidies = value;

                OnPropertyChanged("OtherSubsidies");
            }
        }

        /// <summary>
        /// Copied into Rfund by Calculate.
        /// </summary>
        public decimal RefundsFromDepartments
        {
            get
            {
                return _refundsFromDepartments;
            }
            set
            {
                _refundsFromDepartments = value;

                OnPropertyChanged("RefundsFromDepartments");
            }
        }

        public decimal FullTimeManagerMaternityLeave
        {
            get
            {
                return _fullTimeManagerMaternityLeave;
            }
            set
            {
                _fullTimeManagerMaternityLeave = value;

                OnPropertyChanged("FullTimeManagerMaternityLeave");
            }
        }

        public decimal FullTimeManagerSickLeave
        {
            get
            {
                return _fullTimeManagerSickLeave;
            }
            set
            {
                _fullTimeManagerSickLeave = value;

                OnPropertyChanged("FullTimeManagerSickLeave");
            }
        }

        public decimal FullTimeManagerOtherLeave
        {
            get
            {
                return _fullTimeManagerOtherLeave;
            }
            set
            {
                _fullTimeManagerOtherLeave = value;

                OnPropertyChanged("FullTimeManagerOtherLeave");
            }
        }

        public decimal PartTimeManagerMaternityLeave
        {
            get
            {
                return _partTimeManagerMaternityLeave;
            }
            set
            {
                _partTimeManagerMaternityLeave = value;

                OnPropertyChanged("PartTimeManagerMaternityLeave");
            }
        }

        public decimal PartTimeManagerSickLeave
        {
            get
            {
                return _partTimeManagerSickLeave;
            }
            set
            {
                _partTimeManagerSickLeave = value;

                OnPropertyChanged("PartTimeManagerSickLeave");
            }
        }

        public decimal PartTimeManagerOtherLeave
        {
            get
            {
                return _partTimeManagerOtherLeave;
            }
            set
            {
                _partTimeManagerOtherLeave = value;

                OnPropertyChanged("PartTimeManagerOtherLeave");
            }
        }

        public decimal ApprenticeManagerLeave
        {
            get
            {
                return _apprenticeManagerLeave;
            }
            set
            {
                _apprenticeManagerLeave = value;

                OnPropertyChanged("ApprenticeManagerLeave");
            }
        }

        public decimal ManagerIncomeContinuanceInsurance
        {
            get
            {
                return _managerIncomeContinuanceInsurance;
            }
            set
            {
                _managerIncomeContinuanceInsurance = value;

                OnPropertyChanged("ManagerIncomeContinuanceInsurance");
            }
        }

        public decimal ManagerRedundancyPayments
        {
            get
            {
                return _managerRedundancyPayments;
            }
            set
            {
                _managerRedundancyPayments = value;

                OnPropertyChanged("ManagerRedundancyPayments");
            }
        }

        public decimal ManagerJobVacancies
        {
            get
            {
                return _managerJobVacancies;
            }
            set
            {
                _managerJobVacancies = value;

                OnPropertyChanged("ManagerJobVacancies");
            }
        }

        public decimal FullTimeClericalMaternityLeave
        {
            get
            {
                return _fullTimeClericalMaternityLeave;
            }
            set
            {
                _fullTimeClericalMaternityLeave = value;

                OnPropertyChanged("FullTimeClericalMaternityLeave");
            }
        }

        public decimal FullTimeClericalSickLeave
        {
            get
            {
                return _fullTimeClericalSickLeave;
            }
            set
            {
                _fullTimeClericalSickLeave = value;

                OnPropertyChanged("FullTimeClericalSickLeave");
            }
        }

        public decimal FullTimeClericalOtherLeave
        {
            get
            {
                return _fullTimeClericalOtherLeave;
            }
            set
            {
                _fullTimeClericalOtherLeave = value;

                OnPropertyChanged("FullTimeClericalOtherLeave");
            }
        }

        public decimal PartTimeClericalMaternityLeave
        {
            get
            {
                return _partTimeClericalMaternityLeave;
            }
            set
            {
                _partTimeClericalMaternityLeave = value;

                OnPropertyChanged("PartTimeClericalMaternityLeave");
            }
        }

        public decimal PartTimeClericalSickLeave
        {
            get
            {
                return _partTimeClericalSickLeave;
            }
            set
            {
                _partTimeClericalSickLeave = value;

                OnPropertyChanged("PartTimeClericalSickLeave");
            }
        }

        public decimal PartTimeClericalOtherLeave
        {
            get
            {
                return _partTimeClericalOtherLeave;
            }
            set
            {
                _partTimeClericalOtherLeave = value;

                OnPropertyChanged("PartTimeClericalOtherLeave");
            }
        }

        public decimal ApprenticeClericalLeave
        {
            get
            {
                return _apprenticeClericalLeave;
            }
            set
            {
                _apprenticeClericalLeave = value;

                OnPropertyChanged("ApprenticeClericalLeave");
            }
        }

        public decimal ClericalIncomeContinuanceInsurance
        {
            get
            {
                return _clericalIncomeContinuanceInsurance;
            }
            set
            {
                _clericalIncomeContinuanceInsurance = value;

                OnPropertyChanged("ClericalIncomeContinuanceInsurance");
            }
        }

        public decimal ClericalRedundancyPayments
        {
            get
            {
                return _clericalRedundancyPayments;
            }
            set
            {
                _clericalRedundancyPayments = value;

                OnPropertyChanged("ClericalRedundancyPayments");
            }
        }

        public decimal ClericalJobVacancies
        {
            get
            {
                return _clericalJobVacancies;
            }
            set
            {
                _clericalJobVacancies = value;

                OnPropertyChanged("ClericalJobVacancies");
            }
        }

        public decimal FullTimeOtherMaternityLeave
        {
            get
            {
                return _fullTimeOtherMaternityLeave;
            }
            set
            {
                _fullTimeOtherMaternityLeave = value;

                OnPropertyChanged("FullTimeOtherMaternityLeave");
            }
        }

        public decimal FullTimeOtherSickLeave
        {
            get
            {
                return _fullTimeOtherSickLeave;
            }
            set
            {
                _fullTimeOtherSickLeave = value;

                OnPropertyChanged("FullTimeOtherSickLeave");
            }
        }

        public decimal FullTimeOtherOtherLeave
        {
            get
            {
                return _fullTimeOtherOtherLeave;
            }
            set
            {
                _fullTimeOtherOtherLeave = value;

                OnPropertyChanged("FullTimeOtherOtherLeave");
            }
        }

        public decimal PartTimeOtherMaternityLeave
        {
            get
            {
                return _partTimeOtherMaternityLeave;
            }
            set
            {
                _partTimeOtherMaternityLeave = value;

                OnPropertyChanged("PartTimeOtherMaternityLeave");
            }
        }

        public decimal PartTimeOtherSickLeave
        {
            get
            {
                return _partTimeOtherSickLeave;
            }
            set
            {
                _partTimeOtherSickLeave = value;

                OnPropertyChanged("PartTimeOtherSickLeave");
            }
        }

        public decimal PartTimeOtherOtherLeave
        {
            get
            {
                return _partTimeOtherOtherLeave;
            }
            set
            {
                _partTimeOtherOtherLeave = value;

                OnPropertyChanged("PartTimeOtherOtherLeave");
            }
        }

        public decimal ApprenticeOtherLeave
        {
            get
            {
                return _apprenticeOtherLeave;
            }
            set
            {
                _apprenticeOtherLeave = value;

                OnPropertyChanged("ApprenticeOtherLeave");
            }
        }

        public decimal OtherIncomeContinuanceInsurance
        {
            get
            {
                return _otherIncomeContinuanceInsurance;
            }
            set
            {
                _otherIncomeContinuanceInsurance = value;

                OnPropertyChanged("OtherIncomeContinuanceInsurance");
            }
        }

        public decimal OtherRedundancyPayments
        {
            get
            {
                return _otherRedundancyPayments;
            }
            set
            {
                _otherRedundancyPayments = value;

                OnPropertyChanged("OtherRedundancyPayments");
            }
        }

        public decimal OtherJobVacancies
        {
            get
            {
                return _otherJobVacancies;
            }
            set
            {
                _otherJobVacancies = value;

                OnPropertyChanged("OtherJobVacancies");
            }
        }

        /// <summary>
        /// Written after the Data element as the Comment element; a null value gives an element
        /// with no content.
        /// </summary>
        public string Comments
        {
            get
            {
                return _comments;
            }
            set
            {
                _comments = value;

                OnPropertyChanged("Comments");
            }
        }

        /// <summary>
        /// Only formatted into the declaration's Date element; Calculate does not use it.
        /// </summary>
        public DateTime Date
        {
            get
            {
                return _date;
            }
            set
            {
                _date = value;

                OnPropertyChanged("Date");
            }
        }

        /// <summary>
        /// A plain auto-property with no notification, so assigning it leaves the cached flag as it
        /// is; Calculate creates one when it is null and otherwise overwrites the existing
        /// instance's fields.
        /// </summary>
        public CsoEhecsSubmission Submission { get; set; }

        /// <summary>
        /// Reads payslips and employees from the given context and fills Submission; if the flag is
        /// already set it returns at once, even when called with a different context or after the
        /// underlying data has changed.
        /// </summary>
        public void Calculate(Entities context)
        {
            // Skips the queries entirely once a result exists; only a call to OnPropertyChanged
            // makes the next call recompute.
            if (_isCalculated) return;

            // Offsets the payroll calendar start by three months per quarter after the first; if
            // that start were 1 January, Quarter 3 gives (3 - 1) * 3 = 6 months, so 1 July.
            var startOfQuarter = Constants.StartOfPayrollCalendar.AddMonths((Quarter - 1) * 3);

            // Ends on the day before the next quarter starts, so 1 July plus 3 months minus 1 day
            // gives 30 September, and the inclusive <= checks below cover the whole last day only
            // when compared values carry no later time of day.
            var endOfQuarter = startOfQuarter.AddMonths(3).AddDays(-1);

            // Takes closed, non-excluded payslips paid inside the window and drops those where
            // both Pay and CostToEmployer are zero; the filter runs in the database and ToList
            // materialises the results so later lookups run in memory.
            var allPayslips = context.Payslips.Where
            (e =>
                !e.CsoIsExcluded &&

                !e.IsOpen &&
                
                !(e.Pay == 0 && e.CostToEmployer == 0) &&

                 e.PayDate >= startOfQuarter &&

                 e.PayDate <= endOfQuarter
            ).ToList();

            // Payslips paid purely by hourly lines; their normal hours come from the hourly
            // payment rows themselves.
            var nonDailyPayslips = allPayslips.Where
            (e =>
                   e.HourlyPayments.Any() &&
                 !e.PeriodPayments.Any() &&
                 !e.DailyPayments.Any() &&
                 !e.PiecePayments.Any()
            ).ToList();

            // Any payslip with a period, daily or piece payment lands here, even if it also has
            // hourly lines, so the two lists never share a payslip; a payslip with none of the
            // four payment kinds is in neither list and adds no hours below.
            var dailyPayslips = allPayslips.Where
            (e =>
                   e.PeriodPayments.Any() ||
                   e.DailyPayments.Any() ||
                   e.PiecePayments.Any()
            ).ToList();

            // For each employee in post on the first day of the quarter, a missing start or leave
            // date counting as open, picks the latest closed, non-excluded payslip whose period
            // began on or before that day. The role, job type and minimum wage flag come from that
            // payslip, not the employee record, and employees with no such payslip are dropped.
            // ToList pulls the employees first so the payslip lookup runs in memory over each
            // employee's Payslips collection.
            var startOfQuarterHeadcount = context.Employees.Where
            (e =>
                (!e.StartDate.HasValue || e.StartDate.Value <= startOfQuarter) &&

                (!e.LeaveDate.HasValue || e.LeaveDate.Value >= startOfQuarter)
            ).ToList().Select
            (e =>
                e.Payslips.OrderByDescending(f => f.Period.StartDate).FirstOrDefault
                (f =>
                       !f.CsoIsExcluded &&
                       !f.IsOpen &&
                        f.Period.StartDate <= startOfQuarter
                )
            ).Where(e => e != null).Select
            (e =>
                new { e.CsoJobType, e.CsoRole, e.CsoIsMinimumWage }
            ).ToList();

            // Same rule as the start headcount but tested against the last day of the quarter, so
            // someone leaving mid-quarter counts at the start but not at the end.
            var endOfQuarterHeadcount = context.Employees.Where
            (e =>
                (!e.StartDate.HasValue || e.StartDate.Value <= endOfQuarter) &&

                (!e.LeaveDate.HasValue || e.LeaveDate.Value >= endOfQuarter)
            ).ToList().Select
            (e =>
                e.Payslips.OrderByDescending(f => f.Period.StartDate).FirstOrDefault
                (f =>
                       !f.CsoIsExcluded &&
                       !f.IsOpen &&
                        f.Period.StartDate <= endOfQuarter
                )
            ).Where(e => e != null).Select
            (e =>
                new { e.CsoJobType, e.CsoRole, e.CsoIsMinimumWage }
            ).ToList();

            // Counts employees whose start date falls inside the window; an employee with no start
            // date fails both comparisons and is left out, and here the job type and role are read
            // from the employee rather than from a payslip.
            var newHires = context.Employees.Where
            (e =>
                !e.CsoIsExcluded &&

                e.StartDate >= startOfQuarter &&

                e.StartDate <= endOfQuarter
            ).ToList();

            // Reuses an existing submission object so any fields Calculate does not set keep their
            // earlier values.
            if (Submission == null)
            {
                Submission = new CsoEhecsSubmission();
            }

            // The Fst fields count the start-of-quarter headcount per role for full-time staff;
            // each role is counted separately, so a record with a role outside the three named
            // ones is counted in none of them.
            Submission.FstFtMg = startOfQuarterHeadcount.Count(e => e.CsoJobType == CsoJobType.FullTime && e.CsoRole == CsoRole.ManagerOrProfessional);

            Submission.FstFtCl = startOfQuarterHeadcount.Count(e => e.CsoJobType == CsoJobType.FullTime && e.CsoRole == CsoRole.ClericalOrSalesOrService);

            Submission.FstFtOt = startOfQuarterHeadcount.Count(e => e.CsoJobType == CsoJobType.FullTime && e.CsoRole == CsoRole.Other);

            // The Lst fields apply the same counting to the end-of-quarter headcount.
            Submission.LstFtMg = endOfQuarterHeadcount.Count(e => e.CsoJobType == CsoJobType.FullTime && e.CsoRole == CsoRole.ManagerOrProfessional);

            Submission.LstFtCl = endOfQuarterHeadcount.Count(e => e.CsoJobType == CsoJobType.FullTime && e.CsoRole == CsoRole.ClericalOrSalesOrService);

            Submission.LstFtOt = endOfQuarterHeadcount.Count(e => e.CsoJobType == CsoJobType.FullTime && e.CsoRole == CsoRole.Other);

            // The Hire fields count new starters in the quarter by the classification held on the
            // employee record.
            Submission.HireFtMg = newHires.Count(f => f.CsoJobType == CsoJobType.FullTime && f.CsoRole == CsoRole.ManagerOrProfessional);

            Submission.HireFtCl = newHires.Count(f => f.CsoJobType == CsoJobType.FullTime && f.CsoRole == CsoRole.ClericalOrSalesOrService);

            Submission.HireFtOt = newHires.Count(f => f.CsoJobType == CsoJobType.FullTime && f.CsoRole == CsoRole.Other);

            // Part-time counts follow the same start, end and hire pattern as the full-time block
            // above.
            Submission.FstPtMg = startOfQuarterHeadcount.Count(e => e.CsoJobType == CsoJobType.PartTime && e.CsoRole == CsoRole.ManagerOrProfessional);

            Submission.FstPtCl = startOfQuarterHeadcount.Count(e => e.CsoJobType == CsoJobType.PartTime && e.CsoRole == CsoRole.ClericalOrSalesOrService);

            Submission.FstPtOt = startOfQuarterHeadcount.Count(e => e.CsoJobType == CsoJobType.PartTime && e.CsoRole == CsoRole.Other);

            Submission.LstPtMg = endOfQuarterHeadcount.Count(e => e.CsoJobType == CsoJobType.PartTime && e.CsoRole == CsoRole.ManagerOrProfessional);

            Submission.LstPtCl = endOfQuarterHeadcount.Count(e => e.CsoJobType == CsoJobType.PartTime && e.CsoRole == CsoRole.ClericalOrSalesOrService);

            Submission.LstPtOt = endOfQuarterHeadcount.Count(e => e.CsoJobType == CsoJobType.PartTime && e.CsoRole == CsoRole.Other);

            Submission.HirePtMg = newHires.Count(f => f.CsoJobType == CsoJobType.PartTime && f.CsoRole == CsoRole.ManagerOrProfessional);

            Submission.HirePtCl = newHires.Count(f => f.CsoJobType == CsoJobType.PartTime && f.CsoRole == CsoRole.ClericalOrSalesOrService);

            Submission.HirePtOt = newHires.Count(f => f.CsoJobType == CsoJobType.PartTime && f.CsoRole == CsoRole.Other);

            // Apprentice and trainee numbers are the mean of end and start headcounts, divided by
            // 2m so the result keeps a half; 3 at the end and 4 at the start gives 3.5.
            Submission.AppMg = (endOfQuarterHeadcount.Count(f => f.CsoJobType == CsoJobType.TraineeOrApprentice && f.CsoRole == CsoRole.ManagerOrProfessional) +

                                startOfQuarterHeadcount.Count(f => f.CsoJobType == CsoJobType.TraineeOrApprentice && f.CsoRole == CsoRole.ManagerOrProfessional)) / 2m;

            Submission.AppCl = (endOfQuarterHeadcount.Count(f => f.CsoJobType == CsoJobType.TraineeOrApprentice && f.CsoRole == CsoRole.ClericalOrSalesOrService) +

                                startOfQuarterHeadcount.Count(f => f.CsoJobType == CsoJobType.TraineeOrApprentice && f.CsoRole == CsoRole.ClericalOrSalesOrService)) / 2m;

            Submission.AppOt = (endOfQuarterHeadcount.Count(f => f.CsoJobType == CsoJobType.TraineeOrApprentice && f.CsoRole == CsoRole.Other) +

                                startOfQuarterHeadcount.Count(f => f.CsoJobType == CsoJobType.TraineeOrApprentice && f.CsoRole == CsoRole.Other)) / 2m;

            // Staff of job type Other are averaged the same way as apprentices: 2 at start and 1
            // at end gives 1.5.
            Submission.OtPerMg = (endOfQuarterHeadcount.Count(f => f.CsoJobType == CsoJobType.Other && f.CsoRole == CsoRole.ManagerOrProfessional) +

                                  startOfQuarterHeadcount.Count(f => f.CsoJobType == CsoJobType.Other && f.CsoRole == CsoRole.ManagerOrProfessional)) / 2m;

            Submission.OtPerCl = (endOfQuarterHeadcount.Count(f => f.CsoJobType == CsoJobType.Other && f.CsoRole == CsoRole.ClericalOrSalesOrService) +

                                  startOfQuarterHeadcount.Count(f => f.CsoJobType == CsoJobType.Other && f.CsoRole == CsoRole.ClericalOrSalesOrService)) / 2m;

            Submission.OtPerOt = (endOfQuarterHeadcount.Count(f => f.CsoJobType == CsoJobType.Other && f.CsoRole == CsoRole.Other) +

                                  startOfQuarterHeadcount.Count(f => f.CsoJobType == CsoJobType.Other && f.CsoRole == CsoRole.Other)) / 2m;

            // Vacancy figures are not derived from payroll; they come straight from the entered
            // properties.
            Submission.VacMg = ManagerJobVacancies;

            Submission.VacCl = ClericalJobVacancies;

            Submission.VacOt = OtherJobVacancies;
            
            // Counts end-of-quarter full-time and part-time staff whose chosen payslip carries the
            // minimum wage flag; apprentices and job type Other are not included.
            Submission.NMWMg = endOfQuarterHeadcount.Count(e =>
                                                (e.CsoJobType == CsoJobType.FullTime || e.CsoJobType == CsoJobType.PartTime) &&
                                                e.CsoRole == CsoRole.ManagerOrProfessional &&
                                                e.CsoIsMinimumWage);

            Submission.NMWCl = endOfQuarterHeadcount.Count(e =>
                                                (e.CsoJobType == CsoJobType.FullTime || e.CsoJobType == CsoJobType.PartTime) &&
                                                e.CsoRole == CsoRole.ClericalOrSalesOrService &&
                                                e.CsoIsMinimumWage);

            Submission.NMWOt = endOfQuarterHeadcount.Count(e =>
                                               (e.CsoJobType == CsoJobType.FullTime || e.CsoJobType == CsoJobType.PartTime) &&
                                               e.CsoRole == CsoRole.Other &&
                                               e.CsoIsMinimumWage);

            // Regular wages sum CsoRegularWages over all payslips in the window for each role,
            // with full-time and part-time kept separate.
            Submission.RegWgFtMg = allPayslips.Where(e => e.CsoJobType == CsoJobType.FullTime && e.CsoRole == CsoRole.ManagerOrProfessional).Sum(e => e.CsoRegularWages);

            Submission.RegWgFtCl = allPayslips.Where(e => e.CsoJobType == CsoJobType.FullTime && e.CsoRole == CsoRole.ClericalOrSalesOrService).Sum(e => e.CsoRegularWages);

            Submission.RegWgFtOt = allPayslips.Where(e => e.CsoJobType == CsoJobType.FullTime && e.CsoRole == CsoRole.Other).Sum(e => e.CsoRegularWages);

            // Overtime wages are summed from CsoOvertimeWages in the same way as regular wages.
            Submission.OvrtFtMg = allPayslips.Where(e => e.CsoJobType == CsoJobType.FullTime && e.CsoRole == CsoRole.ManagerOrProfessional).Sum(e => e.CsoOvertimeWages);

            Submission.OvrtFtCl = allPayslips.Where(e => e.CsoJobType == CsoJobType.FullTime && e.CsoRole == CsoRole.ClericalOrSalesOrService).Sum(e => e.CsoOvertimeWages);

            Submission.OvrtFtOt = allPayslips.Where(e => e.CsoJobType == CsoJobType.FullTime && e.CsoRole == CsoRole.Other).Sum(e => e.CsoOvertimeWages);

            // The IrrB fields are set to zero rather than calculated, so a value left from an
            // earlier run is replaced.
            Submission.IrrBFtMg = 0;

            Submission.IrrBFtCl = 0;

            Submission.IrrBFtOt = 0;

            // Part-time regular and overtime wages mirror the full-time sums, filtered on
            // PartTime.
            Submission.RegWgPtMg = allPayslips.Where(e => e.CsoJobType == CsoJobType.PartTime && e.CsoRole == CsoRole.ManagerOrProfessional).Sum(e => e.CsoRegularWages);

            Submission.RegWgPtCl = allPayslips.Where(e => e.CsoJobType == CsoJobType.PartTime && e.CsoRole == CsoRole.ClericalOrSalesOrService).Sum(e => e.CsoRegularWages);

            Submission.RegWgPtOt = allPayslips.Where(e => e.CsoJobType == CsoJobType.PartTime && e.CsoRole == CsoRole.Other).Sum(e => e.CsoRegularWages);

            Submission.OvrtPtMg = allPayslips.Where(e => e.CsoJobType == CsoJobType.PartTime && e.CsoRole == CsoRole.ManagerOrProfessional).Sum(e => e.CsoOvertimeWages);

            Submission.OvrtPtCl = allPayslips.Where(e => e.CsoJobType == CsoJobType.PartTime && e.CsoRole == CsoRole.ClericalOrSalesOrService).Sum(e => e.CsoOvertimeWages);

            Submission.OvrtPtOt = allPayslips.Where(e => e.CsoJobType == CsoJobType.PartTime && e.CsoRole == CsoRole.Other).Sum(e => e.CsoOvertimeWages);

            Submission.IrrBPtMg = 0;

            Submission.IrrBPtCl = 0;

            Submission.IrrBPtOt = 0;

            // Apprentice pay uses CsoTotalWages, a single total, rather than splitting regular and
            // overtime as the full-time and part-time fields do.
            Submission.AppWgMg = allPayslips.Where(e => e.CsoJobType == CsoJobType.TraineeOrApprentice && e.CsoRole == CsoRole.ManagerOrProfessional).Sum(e => e.CsoTotalWages);

            Submission.AppWgCl = allPayslips.Where(e => e.CsoJobType == CsoJobType.TraineeOrApprentice && e.CsoRole == CsoRole.ClericalOrSalesOrService).Sum(e => e.CsoTotalWages);

            Submission.AppWgOt = allPayslips.Where(e => e.CsoJobType == CsoJobType.TraineeOrApprentice && e.CsoRole == CsoRole.Other).Sum(e => e.CsoTotalWages);

            // Normal hours add the non-overtime hourly lines of purely hourly payslips to
            // CsoHoursPerPeriod of the other payslips; for example 150 hourly hours plus two
            // payslips of 39 hours each gives 228.
            Submission.CHrsFtMg = nonDailyPayslips.Where(e => e.CsoJobType == CsoJobType.FullTime && e.CsoRole == CsoRole.ManagerOrProfessional).SelectMany
            (e => e.HourlyPayments.Where(f => !f.IsOvertime)).Sum(e => e.Hours) +

                                  dailyPayslips.Where(e => e.CsoJobType == CsoJobType.FullTime && e.CsoRole == CsoRole.ManagerOrProfessional).Sum(e => e.CsoHoursPerPeriod);

            Submission.CHrsFtCl = nonDailyPayslips.Where(e => e.CsoJobType == CsoJobType.FullTime && e.CsoRole == CsoRole.ClericalOrSalesOrService).SelectMany
            (e => e.HourlyPayments.Where(f => !f.IsOvertime)).Sum(e => e.Hours) +

                                  dailyPayslips.Where(e => e.CsoJobType == CsoJobType.FullTime && e.CsoRole == CsoRole.ClericalOrSalesOrService).Sum(e => e.CsoHoursPerPeriod);

            Submission.CHrsFtOt = nonDailyPayslips.Where(e => e.CsoJobType == CsoJobType.FullTime && e.CsoRole == CsoRole.Other).SelectMany
            (e => e.HourlyPayments.Where(f => !f.IsOvertime)).Sum(e => e.Hours) +

                                  dailyPayslips.Where(e => e.CsoJobType == CsoJobType.FullTime && e.CsoRole == CsoRole.Other).Sum(e => e.CsoHoursPerPeriod);

            // Overtime hours use OvertimeHoursWorked from every payslip in the window, whichever
            // list it falls into.
            Submission.OTHrFtMg = allPayslips.Where(e => e.CsoJobType == CsoJobType.FullTime && e.CsoRole == CsoRole.ManagerOrProfessional).Sum(e => e.OvertimeHoursWorked);

            Submission.OTHrFtCl = allPayslips.Where(e => e.CsoJobType == CsoJobType.FullTime && e.CsoRole == CsoRole.ClericalOrSalesOrService).Sum(e => e.OvertimeHoursWorked);

            Submission.OTHrFtOt = allPayslips.Where(e => e.CsoJobType == CsoJobType.FullTime && e.CsoRole == CsoRole.Other).Sum(e => e.OvertimeHoursWorked);

            // Part-time normal hours combine the two payslip lists exactly as the full-time
            // figures do.
            Submission.CHrsPtMg = nonDailyPayslips.Where(e => e.CsoJobType == CsoJobType.PartTime && e.CsoRole == CsoRole.ManagerOrProfessional).SelectMany
            (e => e.HourlyPayments.Where(f => !f.IsOvertime)).Sum(e => e.Hours) +

                                  dailyPayslips.Where(e => e.CsoJobType == CsoJobType.PartTime && e.CsoRole == CsoRole.ManagerOrProfessional).Sum(e => e.CsoHoursPerPeriod);

            Submission.CHrsPtCl = nonDailyPayslips.Where(e => e.CsoJobType == CsoJobType.PartTime && e.CsoRole == CsoRole.ClericalOrSalesOrService).SelectMany
            (e => e.HourlyPayments.Where(f => !f.IsOvertime)).Sum(e => e.Hours) +

                                  dailyPayslips.Where(e => e.CsoJobType == CsoJobType.PartTime && e.CsoRole == CsoRole.ClericalOrSalesOrService).Sum(e => e.CsoHoursPerPeriod);

            Submission.CHrsPtOt = nonDailyPayslips.Where(e => e.CsoJobType == CsoJobType.PartTime && e.CsoRole == CsoRole.Other).SelectMany
            (e => e.HourlyPayments.Where(f => !f.IsOvertime)).Sum(e => e.Hours) +

                                  dailyPayslips.Where(e => e.CsoJobType == CsoJobType.PartTime && e.CsoRole == CsoRole.Other).Sum(e => e.CsoHoursPerPeriod);

            Submission.OTHrPtMg = allPayslips.Where(e => e.CsoJobType == CsoJobType.PartTime && e.CsoRole == CsoRole.ManagerOrProfessional).Sum(e => e.OvertimeHoursWorked);

            Submission.OTHrPtCl = allPayslips.Where(e => e.CsoJobType == CsoJobType.PartTime && e.CsoRole == CsoRole.ClericalOrSalesOrService).Sum(e => e.OvertimeHoursWorked);

            Submission.OTHrPtOt = allPayslips.Where(e => e.CsoJobType == CsoJobType.PartTime && e.CsoRole == CsoRole.Other).Sum(e => e.OvertimeHoursWorked);

            // Apprentice normal hours use the same two-list rule, so payslips with no payment
            // lines of any kind still add nothing.
            Submission.CHrsApMg = nonDailyPayslips.Where(e => e.CsoJobType == CsoJobType.TraineeOrApprentice && e.CsoRole == CsoRole.ManagerOrProfessional).SelectMany
            (e => e.HourlyPayments.Where(f => !f.IsOvertime)).Sum(e => e.Hours) +

                                  dailyPayslips.Where(e => e.CsoJobType == CsoJobType.TraineeOrApprentice && e.CsoRole == CsoRole.ManagerOrProfessional).Sum(e => e.CsoHoursPerPeriod);

            Submission.CHrsApCl = nonDailyPayslips.Where(e => e.CsoJobType == CsoJobType.TraineeOrApprentice && e.CsoRole == CsoRole.ClericalOrSalesOrService).SelectMany
            (e => e.HourlyPayments.Where(f => !f.IsOvertime)).Sum(e => e.Hours) +

                                  dailyPayslips.Where(e => e.CsoJobType == CsoJobType.TraineeOrApprentice && e.CsoRole == CsoRole.ClericalOrSalesOrService).Sum(e => e.CsoHoursPerPeriod);

            Submission.CHrsApOt = nonDailyPayslips.Where(e => e.CsoJobType == CsoJobType.TraineeOrApprentice && e.CsoRole == CsoRole.Other).SelectMany
            (e => e.HourlyPayments.Where(f => !f.IsOvertime)).Sum(e => e.Hours) +

                                  dailyPayslips.Where(e => e.CsoJobType == CsoJobType.TraineeOrApprentice && e.CsoRole == CsoRole.Other).Sum(e => e.CsoHoursPerPeriod);

            // Apprentice overtime hours are summed from all payslips of that job type, as for the
            // other groups.
            Submission.OTHrApMg = allPayslips.Where(e => e.CsoJobType == CsoJobType.TraineeOrApprentice && e.CsoRole == CsoRole.ManagerOrProfessional).Sum(e => e.OvertimeHoursWorked);

            Submission.OTHrApCl = allPayslips.Where(e => e.CsoJobType == CsoJobType.TraineeOrApprentice && e.CsoRole == CsoRole.ClericalOrSalesOrService).Sum(e => e.OvertimeHoursWorked);

            Submission.OTHrApOt = allPayslips.Where(e => e.CsoJobType == CsoJobType.TraineeOrApprentice && e.CsoRole == CsoRole.Other).Sum(e => e.OvertimeHoursWorked);

            // Takes TotalHoursWorked from purely hourly payslips plus CsoHoursPerPeriod from the
            // others and scales by 11.75 / 100; 400 hours gives 400 * 11.75 / 100 = 47.
            // TotalHoursWorked here may include overtime, unlike the normal-hours sums above.
            Submission.ALFtMg = (nonDailyPayslips.Where(e => e.CsoJobType == CsoJobType.FullTime && e.CsoRole == CsoRole.ManagerOrProfessional).Sum(e => e.TotalHoursWorked) +

                                dailyPayslips.Where(e => e.CsoJobType == CsoJobType.FullTime && e.CsoRole == CsoRole.ManagerOrProfessional).Sum(e => e.CsoHoursPerPeriod)) * 11.75m / 100;

            Submission.ALFtCl = (nonDailyPayslips.Where(e => e.CsoJobType == CsoJobType.FullTime && e.CsoRole == CsoRole.ClericalOrSalesOrService).Sum(e => e.TotalHoursWorked) +

                                dailyPayslips.Where(e => e.CsoJobType == CsoJobType.FullTime && e.CsoRole == CsoRole.ClericalOrSalesOrService).Sum(e => e.CsoHoursPerPeriod)) * 11.75m / 100;

            Submission.ALFtOt = (nonDailyPayslips.Where(e => e.CsoJobType == CsoJobType.FullTime && e.CsoRole == CsoRole.Other).Sum(e => e.TotalHoursWorked) +

                                dailyPayslips.Where(e => e.CsoJobType == CsoJobType.FullTime && e.CsoRole == CsoRole.Other).Sum(e => e.CsoHoursPerPeriod)) * 11.75m / 100;

            // Full-time leave costs other than the computed figure are passed through from the
            // entered properties.
            Submission.MatFtMg = FullTimeManagerMaternityLeave;

            Submission.MatFtCl = FullTimeClericalMaternityLeave;

            Submission.MatFtOt = FullTimeOtherMaternityLeave;

            Submission.SicFtMg = FullTimeManagerSickLeave;

            Submission.SicFtCl = FullTimeClericalSickLeave;

            Submission.SicFtOt = FullTimeOtherSickLeave;

            Submission.OtLFtMg = FullTimeManagerOtherLeave;

            Submission.OtLFtCl = FullTimeClericalOtherLeave;

            Submission.OtLFtOt = FullTimeOtherOtherLeave;

            // Part-time figure uses the same hours sum and 11.75 / 100 scaling as the full-time
            // one; 160 hours gives 18.8.
            Submission.ALPtMg = (nonDailyPayslips.Where(e => e.CsoJobType == CsoJobType.PartTime && e.CsoRole == CsoRole.ManagerOrProfessional).Sum(e => e.TotalHoursWorked) +

                                dailyPayslips.Where(e => e.CsoJobType == CsoJobType.PartTime && e.CsoRole == CsoRole.ManagerOrProfessional).Sum(e => e.CsoHoursPerPeriod)) * 11.75m / 100;

            Submission.ALPtCl = (nonDailyPayslips.Where(e => e.CsoJobType == CsoJobType.PartTime && e.CsoRole == CsoRole.ClericalOrSalesOrService).Sum(e => e.TotalHoursWorked) +

                                dailyPayslips.Where(e => e.CsoJobType == CsoJobType.PartTime && e.CsoRole == CsoRole.ClericalOrSalesOrService).Sum(e => e.CsoHoursPerPeriod)) * 11.75m / 100;

            Submission.ALPtOt = (nonDailyPayslips.Where(e => e.CsoJobType == CsoJobType.PartTime && e.CsoRole == CsoRole.Other).Sum(e => e.TotalHoursWorked) +

                                dailyPayslips.Where(e => e.CsoJobType == CsoJobType.PartTime && e.CsoRole == CsoRole.Other).Sum(e => e.CsoHoursPerPeriod)) * 11.75m / 100;

            // Part-time leave costs are passed through from the entered properties.
            Submission.MatPtMg = PartTimeManagerMaternityLeave;

            Submission.MatPtCl = PartTimeClericalMaternityLeave;

            Submission.MatPtOt = PartTimeOtherMaternityLeave;

            Submission.SicPtMg = PartTimeManagerSickLeave;

            Submission.SicPtCl = PartTimeClericalSickLeave;

            Submission.SicPtOt = PartTimeOtherSickLeave;

            Submission.OtLPtMg = PartTimeManagerOtherLeave;

            Submission.OtLPtCl = PartTimeClericalOtherLeave;

            Submission.OtLPtOt = PartTimeOtherOtherLeave;

            // Apprentice figure applies the same scaling; its entered apprentice leave properties
            // are not read here.
            Submission.LApMg = (nonDailyPayslips.Where(e => e.CsoJobType == CsoJobType.TraineeOrApprentice && e.CsoRole == CsoRole.ManagerOrProfessional).Sum(e => e.TotalHoursWorked) +

                                dailyPayslips.Where(e => e.CsoJobType == CsoJobType.TraineeOrApprentice && e.CsoRole == CsoRole.ManagerOrProfessional).Sum(e => e.CsoHoursPerPeriod)) * 11.75m / 100;

            Submission.LApCl = (nonDailyPayslips.Where(e => e.CsoJobType == CsoJobType.TraineeOrApprentice && e.CsoRole == CsoRole.ClericalOrSalesOrService).Sum(e => e.TotalHoursWorked) +

                                dailyPayslips.Where(e => e.CsoJobType == CsoJobType.TraineeOrApprentice && e.CsoRole == CsoRole.ClericalOrSalesOrService).Sum(e => e.CsoHoursPerPeriod)) *
                                11.75m / 100;

            Submission.LApOt = (nonDailyPayslips.Where(e => e.CsoJobType == CsoJobType.TraineeOrApprentice && e.CsoRole == CsoRole.Other).Sum(e => e.TotalHoursWorked) +
                                dailyPayslips.Where(e => e.CsoJobType == CsoJobType.TraineeOrApprentice && e.CsoRole == CsoRole.Other).Sum(e => e.CsoHoursPerPeriod)) *
                                11.75m / 100;

            // Employer pension is summed per role across all job types, apprentices and Other
            // included.
            Submission.PenMg = allPayslips.Where(e => e.CsoRole == CsoRole.ManagerOrProfessional).Sum(e => e.EmployerPension);

            Submission.PenCl = allPayslips.Where(e => e.CsoRole == CsoRole.ClericalOrSalesOrService).Sum(e => e.EmployerPension);

            Submission.PenOt = allPayslips.Where(e => e.CsoRole == CsoRole.Other).Sum(e => e.EmployerPension);

            // Copied from the entered premiums without any split by role.
            Submission.LibIns = InsurancePremiums;

            // Employer PRSI for full-time and part-time staff only; apprentices go into SSecAp
            // below, and payslips of job type Other feed neither field.
            Submission.PRSIMg = allPayslips.Where(e =>
                e.CsoRole == CsoRole.ManagerOrProfessional && (e.CsoJobType == CsoJobType.FullTime || e.CsoJobType == CsoJobType.PartTime)).Sum(e => e.EmployerPrsi);

            Submission.PRSICl = allPayslips.Where(e =>
                e.CsoRole == CsoRole.ClericalOrSalesOrService && (e.CsoJobType == CsoJobType.FullTime || e.CsoJobType == CsoJobType.PartTime)).Sum(e => e.EmployerPrsi);

            Submission.PRSIOt = allPayslips.Where(e =>
                e.CsoRole == CsoRole.Other && (e.CsoJobType == CsoJobType.FullTime || e.CsoJobType == CsoJobType.PartTime)).Sum(e => e.EmployerPrsi);

            Submission.IncCtMg = ManagerIncomeContinuanceInsurance;

            Submission.IncCtCl = ClericalIncomeContinuanceInsurance;

            Submission.IncCtOt = OtherIncomeContinuanceInsurance;

            Submission.RedMg = ManagerRedundancyPayments;

            Submission.RedCl = ClericalRedundancyPayments;

            Submission.RedOt = OtherRedundancyPayments;

            // OtSoc fields are fixed at zero on every run.
            Submission.OtSocMg = 0;

            Submission.OtSocCl = 0;

            Submission.OtSocOt = 0;

            // Employer PRSI for apprentices, per role.
            Submission.SSecApMg = allPayslips.Where(e =>
                e.CsoRole == CsoRole.ManagerOrProfessional && e.CsoJobType == CsoJobType.TraineeOrApprentice).Sum(e => e.EmployerPrsi);

            Submission.SSecApCl = allPayslips.Where(e =>
                e.CsoRole == CsoRole.ClericalOrSalesOrService && e.CsoJobType == CsoJobType.TraineeOrApprentice).Sum(e => e.EmployerPrsi);

            Submission.SSecApOt = allPayslips.Where(e =>
                e.CsoRole == CsoRole.Other && e.CsoJobType == CsoJobType.TraineeOrApprentice).Sum(e => e.EmployerPrsi);

            // Adds NotionalPay of each vehicle benefit on full-time and part-time payslips; a
            // payslip with no vehicle benefits adds zero.
            Submission.CarMg = allPayslips.Where(e =>
                e.CsoRole == CsoRole.ManagerOrProfessional && (e.CsoJobType == CsoJobType.FullTime || e.CsoJobType == CsoJobType.PartTime)).SelectMany(e => e.VehicleBenefits).Sum(e => e.NotionalPay);

            Submission.CarCl = allPayslips.Where(e =>
                e.CsoRole == CsoRole.ClericalOrSalesOrService && (e.CsoJobType == CsoJobType.FullTime || e.CsoJobType == CsoJobType.PartTime)).SelectMany(e => e.VehicleBenefits).Sum(e => e.NotionalPay);

            Submission.CarOt = allPayslips.Where(e =>
                e.CsoRole == CsoRole.Other && (e.CsoJobType == CsoJobType.FullTime || e.CsoJobType == CsoJobType.PartTime)).SelectMany(e => e.VehicleBenefits).Sum(e => e.NotionalPay);

            // Stks and VHI fields are fixed at zero on every run.
            Submission.StksMg = 0;

            Submission.StksCl = 0;

            Submission.StksOt = 0;

            Submission.VHIMg = 0;

            Submission.VHICl = 0;

            Submission.VHIOt = 0;

            // Accommodation benefits are summed the same way as vehicle benefits.
            Submission.HseMg = allPayslips.Where(e =>
                e.CsoRole == CsoRole.ManagerOrProfessional && (e.CsoJobType == CsoJobType.FullTime || e.CsoJobType == CsoJobType.PartTime)).SelectMany(e => e.AccommodationBenefits).Sum(e => e.NotionalPay);

            Submission.HseCl = allPayslips.Where(e =>
                e.CsoRole == CsoRole.ClericalOrSalesOrService && (e.CsoJobType == CsoJobType.FullTime || e.CsoJobType == CsoJobType.PartTime)).SelectMany(e => e.AccommodationBenefits).Sum(e => e.NotionalPay);

            Submission.HseOt = allPayslips.Where(e =>
                e.CsoRole == CsoRole.Other && (e.CsoJobType == CsoJobType.FullTime || e.CsoJobType == CsoJobType.PartTime)).SelectMany(e => e.AccommodationBenefits).Sum(e => e.NotionalPay);

            // Other benefits add loan, one-off and annual benefit notional pay; each kind is
            // summed in its own pass, so a benefit in two collections would count twice.
            Submission.OtBenMg = allPayslips.Where(e =>
            e.CsoRole == CsoRole.ManagerOrProfessional && (e.CsoJobType == CsoJobType.FullTime || e.CsoJobType == CsoJobType.PartTime)).SelectMany(e => e.LoanBenefits).Sum(e => e.NotionalPay) +

                                  allPayslips.Where(e =>
            e.CsoRole == CsoRole.ManagerOrProfessional && (e.CsoJobType == CsoJobType.FullTime || e.CsoJobType == CsoJobType.PartTime)).SelectMany(e => e.OneOffBenefits).Sum(e => e.NotionalPay) +

                                  allPayslips.Where(e =>
            e.CsoRole == CsoRole.ManagerOrProfessional && (e.CsoJobType == CsoJobType.FullTime || e.CsoJobType == CsoJobType.PartTime)).SelectMany(e => e.AnnualBenefits).Sum(e => e.NotionalPay);

            Submission.OtBenCl = allPayslips.Where(e =>
            e.CsoRole == CsoRole.ClericalOrSalesOrService && (e.CsoJobType == CsoJobType.FullTime || e.CsoJobType == CsoJobType.PartTime)).SelectMany(e => e.LoanBenefits).Sum(e => e.NotionalPay) +

                                  allPayslips.Where(e =>
            e.CsoRole == CsoRole.ClericalOrSalesOrService && (e.CsoJobType == CsoJobType.FullTime || e.CsoJobType == CsoJobType.PartTime)).SelectMany(e => e.OneOffBenefits).Sum
                                  (e => e.NotionalPay) +

                                  allPayslips.Where(e =>
            e.CsoRole == CsoRole.ClericalOrSalesOrService && (e.CsoJobType == CsoJobType.FullTime || e.CsoJobType == CsoJobType.PartTime)).SelectMany(e => e.AnnualBenefits).Sum(e => e.NotionalPay);

            Submission.OtBenOt = allPayslips.Where(e =>
                e.CsoRole == CsoRole.Other && (e.CsoJobType == CsoJobType.FullTime || e.CsoJobType == CsoJobType.PartTime)).SelectMany(e => e.LoanBenefits).Sum(e => e.NotionalPay) +

                                 allPayslips.Where(e =>
                e.CsoRole == CsoRole.Other && (e.CsoJobType == CsoJobType.FullTime || e.CsoJobType == CsoJobType.PartTime)).SelectMany(e => e.OneOffBenefits).Sum(e => e.NotionalPay) +

                                 allPayslips.Where(e =>
                e.CsoRole == CsoRole.Other && (e.CsoJobType == CsoJobType.FullTime || e.CsoJobType == CsoJobType.PartTime)).SelectMany(e => e.AnnualBenefits).Sum(e => e.NotionalPay);

            // Cost and subsidy figures are passed through last; their field names do not line up
            // with the source names, so RecruitmentCosts lands in OtExp.
            Submission.TrExp = TrainingCosts;

            Submission.OtExp = RecruitmentCosts;

            Submission.TrSub = TrainingSubsidies;

            Submission.OtSub = OtherSubsidies;

            Submission.Rfund = RefundsFromDepartments;

            // Marks the result as current only after every field is set, so an exception part way
            // through leaves the flag false and the next call starts again.
            _isCalculated = true;
        }

        /// <summary>
        /// Writes the return to the named file, creating or overwriting it; any earlier result for
        /// the quarter is reused unless a property changed since.
        /// </summary>
        public void SaveXmlFile(string filename, Entities context)
        {
            // Must come first, because the Data section reads every value from Submission and
            // would fail on a null object if Calculate had never run.
            Calculate(context);

            // Taken from this assembly, so the reported version changes with the data library
            // build rather than with any caller.
            var executingAssemblyVersion = Assembly.GetExecutingAssembly().GetName().Version;

            // Uses an ISO-8859-1 encoding, so characters outside that set in names or comments
            // cannot be encoded as themselves; the using block closes the file when writing ends.
            using (var writer = new XmlTextWriter(filename, Encoding.GetEncoding("iso-8859-1")))
            {
                writer.WriteStartDocument();

                writer.WriteStartElement("EHECS");

                // Only the two amended return types give "A"; every other value, including the
                // default, gives "O".
                writer.WriteAttributeString("TypRt", (ReturnType == CsoEhecsReturnType.Amended ||
                                                      ReturnType == CsoEhecsReturnType.SupplementaryAmended) ?
                                                                                                            "A" : "O");
                // The year comes from the payroll calendar start, not from Date or the quarter
                // window, so it matches the year that Calculate measured.
                writer.WriteAttributeString("Yr", Constants.StartOfPayrollCalendar.Year.ToString());

                writer.WriteAttributeString("Qtr", Quarter.ToString());

                writer.WriteAttributeString("SoftwareName", "BrightPay");

                writer.WriteAttributeString("SoftwareVersion", string.Format("{0}.{1}.{2}", executingAssemblyVersion.Major,
                                                                             executingAssemblyVersion.Minor,
                                                                             executingAssemblyVersion.Build));

                writer.WriteAttributeString("VendorName", "Belvovan Software Ltd");

                writer.WriteAttributeString("VendorPhone", "01-5550123");

                writer.WriteStartElement("Company");

                // Employer details are read from the same context used for Calculate;
                // context.Employer must not be null.
                writer.WriteElementString("Name", context.Employer.Name);

                writer.WriteElementString("Addr1", context.Employer.AddressLine1);

                writer.WriteElementString("Addr2", context.Employer.AddressLine2);

                writer.WriteElementString("Addr3", context.Employer.AddressLine3);

                writer.WriteElementString("Addr4", context.Employer.AddressLine4);

                // Always written with a null value, which gives an element with no content.
                writer.WriteElementString("Addr5", null);

                // Always sent as "0", whatever the employer data says.
                writer.WriteElementString("ChgAd", "0");

                writer.WriteElementString("CBR", context.Employer.CsoEnterpriseNumber);

                writer.WriteEndElement();

                writer.WriteStartElement("Declaration");

                writer.WriteElementString("Contact", context.Employer.CsoContactName);

                writer.WriteElementString("Phone", context.Employer.CsoContactPhoneNumber);

                writer.WriteElementString("Email", context.Employer.CsoContactEmailAddress);

                // Formats the declaration date as two-digit day, two-digit month and four-digit
                // year with no separators.
                writer.WriteElementString("Date", Date.ToString("ddMMyyyy"));

                writer.WriteElementString("Position", context.Employer.CsoContactPosition);

                writer.WriteEndElement();

                writer.WriteStartElement("Data");

                // Reflects over public properties whose type is exactly decimal; properties of any
                // other type, including decimal?, are not written, and GetProperties does not
                // guarantee an order, so element order follows what the runtime returns.
                var decimalProperties = typeof(CsoEhecsSubmission).GetProperties().Where(e => e.PropertyType == typeof(decimal));

                foreach (var decimalProperty in decimalProperties)
                {
                    // Writes an XML comment before the element only when the property has a
                    // DescriptionAttribute.
                    if (Belvovan.Utilities.ReflectionUtilities.HasAttribute<DescriptionAttribute>(decimalProperty))
                    {
                        writer.WriteComment(decimalProperty.Name + " = " + decimalProperty.GetCustomAttribute<DescriptionAttribute>().Description);
                    }

                    // Reads from Submission as Calculate left it; the unboxing cast only succeeds
                    // because the property type was filtered to decimal.
                    var decimalValue = (decimal)decimalProperty.GetValue(Submission);

                    // Whole numbers are written without decimals and anything else with two
                    // places: 47m gives "47", 3.5m gives "3.50", and -3.5m gives "-3.50" because
                    // -3.5 - Math.Floor(-3.5) is 0.5.
                    writer.WriteElementString(decimalProperty.Name, decimalValue - Math.Floor(decimalValue) == decimal.Zero ? decimalValue.ToString("F0") : decimalValue.ToString("F02"));
                }

                writer.WriteEndElement();

                // Written after Data closes, so Comment sits directly under the root element.
                writer.WriteElementString("Comment", Comments);

                // Closes the root element; WriteEndDocument then closes any elements still open.
                writer.WriteEndElement();

                writer.WriteEndDocument();
            }
        }

        /// <summary>
        /// Raised by OnPropertyChanged for each field-backed property, but not for Submission.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Each setter passes its name explicitly, so the CallerMemberName default only matters for
        /// a caller that omits it.
        /// </summary>
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // Clears the cache before notifying, so a handler that calls Calculate or SaveXmlFile
            // during the event sees the flag already cleared and recomputes.
            _isCalculated = false;

            // Raises the event only when at least one handler is attached; with none, only the
            // flag is cleared.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
