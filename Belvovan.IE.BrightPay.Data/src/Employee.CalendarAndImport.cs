/*
 * Employee-side calendar, leave and import logic. Calendar queries scan the Days collection to
 * count sick days, find runs of sick days next to a range, mark parenting leave and group days
 * into calendar events. The period-type switch keeps PeriodType and PeriodTypeAssociations in step
 * with which payslips are closed. The import hooks normalise imported data and turn the temporary
 * Import_* values into real settings. OnImport is the shared first step of both import paths, and
 * each Import_* value is cleared once it has been applied so that a later pass does not apply it
 * again.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Belvovan.BrightPay.Cloud.Common;
using Belvovan.BrightPay.Cloud.Data;
using Belvovan.IE.Workings;
using Belvovan.Utilities;
using Belvovan.Utilities.Documents;

namespace Belvovan.IE.BrightPay.Data
{
    public partial class Employee : IPayslipOrEmployee
    {
        /// <summary>
        /// Recalculates leave-to-date only on closed payslips whose period overlaps the inclusive
        /// range fromDate..toDate. Open payslips are left alone.
        /// </summary>
        public void UpdateAnnualLeaveToDate(DateTime fromDate, DateTime toDate)
        {
            // With no closed payslips there is nothing to update, and GetMostRecentlyClosedPayslip
            // is never reached.
            if (!HasClosedPayslips)
            {
                return;
            }

            var mostRecentlyClosedPayslip = GetMostRecentlyClosedPayslip();

            // A range that starts after the last closed period's end cannot overlap any closed
            // payslip, so the scan is skipped.
            if (fromDate > mostRecentlyClosedPayslip.Period.EndDate)
            {
                return;
            }

            // The list is copied with ToList before the loop, so the loop does not run over the
            // live Payslips query while each payslip recalculates.
            foreach (var payslip in Payslips.Where(e => !e.IsOpen && e.Period.EndDate >= fromDate && e.Period.StartDate <= toDate).ToList())
            {
                payslip.CalculateAnnualLeaveToDate();
            }
        }

        /// <summary>
        /// Uses the employee's override when one is set, and falls back to 0.08m otherwise.
        /// </summary>
        private decimal GetAnnualLeaveHoursRatio()
        {
            return OverridingAnnualLeaveHoursRatio ?? 0.08m;
        }

        /// <summary>
        /// Flags the day returned by CreateDay for each date from StartDate to EndDate inclusive.
        /// No existing day is ever cleared here.
        /// </summary>
        public void UpdateParentingDays(IParentingLeave parentingLeave)
        {
            for (var currentDate = parentingLeave.StartDate; currentDate <= parentingLeave.EndDate; currentDate = currentDate.AddDays(1))
            {
                var day = CreateDay(currentDate);

                day.IsParentingLeave = true;
            }
        }

        /// <summary>
        /// Walks the whole span covered by both the old and the new range, so days that fall out of
        /// the leave are cleared as well as new days set. For example, old 1–10 and new 5–12 visits
        /// 1–12: days 1–4 become false and days 5–12 become true. If the two ranges are disjoint,
        /// the dates between them are also visited and set false.
        /// </summary>
        public void UpdateParentingDays(IParentingLeave parentingLeave, DateTime previousStartDate, DateTime previousEndDate)
        {
            for (var currentDate = DateTimeUtilities.Min(parentingLeave.StartDate, previousStartDate); currentDate <= DateTimeUtilities.Max(parentingLeave.EndDate, previousEndDate); currentDate = currentDate.AddDays(1))
            {
                var day = CreateDay(currentDate);

                day.IsParentingLeave = currentDate >= parentingLeave.StartDate && currentDate <= parentingLeave.EndDate;
            }
        }

        /// <summary>
        /// Both period bounds are inclusive. A day counts only if it is both sick and certified.
        /// </summary>
        public int CountCertifiedSickDaysInPeriod(Period period)
        {
            return Days.Count(e => e.IsSick && e.IsCertified && e.Date >= period.StartDate && e.Date <= period.EndDate);
        }

        /// <summary>
        /// Collects the unbroken run of sick days just before the earliest of the given days,
        /// walking backwards one date at a time. For example, given days 10–12 with sick days on 9
        /// and 8 but not on 7, it returns [9, 8] in that descending order. Min throws on an empty
        /// days sequence.
        /// </summary>
        public List<Day> FindPrecedingSickDays(IEnumerable<Day> days)
        {
            var result = new List<Day>();
            var currentDate = days.Min(e => e.Date).AddDays(-1);

            while (true)
            {
                // The first date that has no sick day ends the run, so a single gap stops the
                // search.
                var day = Days.FirstOrDefault(e => e.Date == currentDate && e.IsSick);

                if (day == null)
                {
                    break;
                }

                result.Add(day);
                currentDate = currentDate.AddDays(-1);
            }

            return result;
        }

        /// <summary>
        /// Mirror of FindPrecedingSickDays. It walks forward from the day after the latest given
        /// day and returns the run in ascending order. Max throws on an empty sequence.
        /// </summary>
        public List<Day> FindFollowingSickDays(IEnumerable<Day> days)
        {
            var result = new List<Day>();
            var currentDate = days.Max(e => e.Date).AddDays(1);

            while (true)
            {
                var day = Days.FirstOrDefault(e => e.IsSick && e.Date == currentDate);

                if (day == null)
                {
                    break;
                }

                result.Add(day);
                currentDate = currentDate.AddDays(1);
            }

            return result;
        }

        /// <summary>
        /// Recalculates SSP only when the open payslip is eligible and has no requested-days value.
        /// A null open payslip or a non-null SspRequestedDays leaves it unchanged.
        /// </summary>
        public void CheckAndRecalculateSspOfOpenPayslip()
        {
            var openPayslip = GetOpenPayslip();

            if (openPayslip?.SspIsEligible == true && openPayslip.SspRequestedDays == null)
            {
                openPayslip.CalculateSsp();
            }
        }

        /// <summary>
        /// Builds events by taking each relevant day in date order and, for each requested type,
        /// either skipping it or opening a new event that spans the matching range around it.
        /// Leaving ofTypes null means every CalendarEventType value is used.
        /// </summary>
        public List<CalendarEvent> GetCalendarEvents(DateTime fromDate, DateTime toDate, List<CalendarEventType> ofTypes = null)
        {
            var result = new List<CalendarEvent>();

            if (ofTypes == null)
            {
                ofTypes = Enum.GetValues(typeof(CalendarEventType)).Cast<CalendarEventType>().ToList();
            }

            // Only days with a day count, a sick flag or parenting leave can start an event.
            // Sorting by date ensures the first day seen for a range is the one that opens its
            // event.
            var days = Days
                .Where(e => e.Date >= fromDate && e.Date <= toDate && (e.IsNumberOfDaysApplicable || e.IsSick || e.IsParentingLeave))
                .OrderBy(e => e.Date)
                .ToList();

            foreach (var day in days)
            {
                foreach (var eventType in ofTypes)
                {
                    if (!eventType.IsDay(day))
                    {
                        continue;
                    }

                    // This day already lies inside an event of the same type built from an earlier
                    // day, so creating another would duplicate it.
                    if (result.Any(e => e.Type == eventType && day.Date >= e.FromDate && day.Date <= e.ToDate))
                    {
                        continue;
                    }

                    // FindRange on the day gathers neighbouring days of the same type, limited to
                    // the requested window so an event never reaches past fromDate or toDate. The
                    // first and last entries become the event's start and end dates.
                    var matchingDays = day.FindRange(e => eventType.IsDay(e) && e.Date >= fromDate && e.Date <= toDate);

                    // The day total sums NumberOfDays only for days that pass the same filter used
                    // above. The hour total sums NumberOfHours only where hours are applicable,
                    // and every other day adds zero.
                    result.Add(
                        new CalendarEvent(
                            eventType,
                            matchingDays[0].Date,
                            matchingDays[matchingDays.Count - 1].Date,
                            matchingDays.Sum(e => e.IsNumberOfDaysApplicable || e.IsSick || e.IsParentingLeave ? e.NumberOfDays : decimal.Zero),
                            matchingDays.Sum(e => e.IsNumberOfHoursApplicable ? e.NumberOfHours : decimal.Zero)
                        )
                    );
                }
            }

            // The review date becomes a single-date event when it falls inside the window,
            // whatever ofTypes contains.
            if (NextReviewDate.HasValue && NextReviewDate.Value >= fromDate && NextReviewDate.Value <= toDate)
            {
                result.Add(new CalendarEvent(CalendarEventType.Review, NextReviewDate.Value));
            }

            return result;
        }

        /// <summary>
        /// Returns the non-empty notes in the inclusive window, keyed by date. ToDictionary throws
        /// if two days in the window share a date.
        /// </summary>
        public Dictionary<DateTime, string> GetCalendarNotes(DateTime fromDate, DateTime toDate)
        {
            return Days.Where(e => e.Date >= fromDate && e.Date <= toDate && !string.IsNullOrEmpty(e.Notes))
                       .OrderBy(e => e.Date)
                       .ToDictionary(e => e.Date, e => e.Notes);
        }

        /// <summary>
        /// This is needed for BrightPay Wages as Period type will change in the middle of the year
        /// </summary>
        public void ChangePeriodType(Period startingPeriod, bool updatePeriodPayments)
        {
            // Stored before any of the checks below, so it is already set when the same-type
            // exception is thrown.
            IsUpdatePeriodPaymentsOnSwitch = updatePeriodPayments;

            // A non-null PeriodType means the employee is on a single type. Null means the history
            // is held in PeriodTypeAssociations instead.
            if (PeriodType != null)
            {
                if (startingPeriod.Type == PeriodType)
                {
                    throw new Exception("An employee cannot be switched to the period type that he/she is already on.");
                }

                // Any stale associations are removed before the single-type case builds new ones.
                foreach (var existingAssociation in PeriodTypeAssociations.ToList())
                {
                    Context.DeleteObject(existingAssociation);
                }

                // With nothing closed yet, history need not be kept, so the type is simply
                // replaced.
                if (!HasClosedPayslips)
                {
                    PeriodType = startingPeriod.Type;
                }
                else
                {
                    // Closed period numbers are sorted so the first and last give the range
                    // already paid on the old type. For example, closed weeks 1–20 give an old
                    // association from 1 to 20 at Order 1. A switch starting at month 6 then gives
                    // a new association from 6 to the last month at Order 2.
                    var periodNumbers = Payslips.Where(e => !e.IsOpen).Select(e => e.Period.Number).OrderBy(e => e).ToList();

                    PeriodTypeAssociations.Add(new EmployeePeriodTypeAssociation { PeriodType = PeriodType, FromNumber = periodNumbers[0], ToNumber = periodNumbers[periodNumbers.Count - 1], Order = 1 });
                    PeriodTypeAssociations.Add(new EmployeePeriodTypeAssociation { PeriodType = startingPeriod.Type, FromNumber = startingPeriod.Number, ToNumber = startingPeriod.Type.Periods.Max(e => e.Number), Order = 2 });

                    // Null PeriodType marks the employee as split across the associations.
                    PeriodType = null;
                }
            }
            else
            {
                // The association with the highest Order is the latest type in use.
                var association = PeriodTypeAssociations.OrderBy(e => e.Order).LastOrDefault();

                // Latest associations that have no closed payslip at or after their FromNumber
                // were never paid on. They are deleted, and the next-highest is examined until one
                // that was paid is found or none remain.
                while (association != null && !Payslips.Any(e => !e.IsOpen && e.Period.Type == association.PeriodType && e.Period.Number >= association.FromNumber))
                {
                    Context.DeleteObject(association);

                    association = PeriodTypeAssociations.OrderBy(e => e.Order).LastOrDefault();
                }

                // With every association removed, the employee goes back to a single type.
                if (association == null)
                {
                    PeriodType = startingPeriod.Type;
                }
                else if (PeriodTypeAssociations.Count == 1 && association.PeriodType == startingPeriod.Type)
                {
                    Context.DeleteObject(association);

                    PeriodType = startingPeriod.Type;
                }
                else if (association.PeriodType == startingPeriod.Type)
                {
                    association.ToNumber = startingPeriod.Type.Periods.Max(e => e.Number);
                }
                else
                {
                    // The current association is closed at its last closed payslip. A new
                    // association with the next Order then starts at startingPeriod and runs to
                    // that type's last period.
                    association.ToNumber = Payslips.Where(e => !e.IsOpen && e.Period.Type == association.PeriodType).Max(e => e.Period.Number);

                    PeriodTypeAssociations.Add(new EmployeePeriodTypeAssociation { PeriodType = startingPeriod.Type, FromNumber = startingPeriod.Number, ToNumber = startingPeriod.Type.Periods.Max(e => e.Number), Order = association.Order + 1 });
                }
            }

            // Runs after every branch, once the type and association changes are in place.
            AssertPayslips();
        }

        public void RefreshNumberOfUnsentExpenses()
        {
            // Counts items that are both submittable and still unsent, and stores the result in
            // the cached NumberOfUnsentExpenses.
            NumberOfUnsentExpenses = ISubmittableBenefitableItems.Count(e => e.IsSubmittable && e.IsUnsent());
        }

        /// <summary>
        /// Returns null when the employee has neither an email address nor a document password, so
        /// callers get no option for that employee. Either value alone is enough to produce one.
        /// </summary>
        public RecipientOption GetRecipientOption(bool isSelected = false)
        {
            var emailAddress = PrimaryEmailAddressValue;

            return !string.IsNullOrEmpty(emailAddress) || !string.IsNullOrEmpty(DocumentPassword)
                ? new RecipientOption("EMPLOYEE", FullName, emailAddress, DocumentPassword)
                {
                    IsSelectedByDefault = isSelected
                }
                : null;
        }

        /// <summary>
        /// Only the Modified and Unchanged states count. Added, Deleted and Detached entities
        /// return false.
        /// </summary>
        public bool IsInContext()
        {
            return EntityState == EntityState.Modified || EntityState == EntityState.Unchanged;
        }

        /// <summary>
        /// Runs the general previous-year import first, then replaces the carried-over leave with
        /// freshly calculated values.
        /// </summary>
        public void OnImportFromBrightPayPreviousYear()
        {
            OnImportFromPreviousYear();

            // When LeaveYearStartDay is anything other than 1, the leave year is taken from the
            // year before Constants.StartOfPayrollCalendar's year. Otherwise it is taken from that
            // year.
            var leaveYearStartDate = GetLeaveYearStartDate(LeaveYearStartDay != 1 ? Constants.StartOfPayrollCalendar.Year - 1 : Constants.StartOfPayrollCalendar.Year);
            CalculateAnnualLeaveCarryOver(leaveYearStartDate, out var numberOfAnnualLeaveDaysCarriedOver, out var numberOfAnnualLeaveHoursCarriedOver);

            NumberOfAnnualLeaveDaysFromPreviousYear = numberOfAnnualLeaveDaysCarriedOver;
            NumberOfAnnualLeaveHoursFromPreviousYear = numberOfAnnualLeaveHoursCarriedOver;

            // Imported adjustments are cleared so that only the calculated carry-over remains.
            IsAnnualLeaveAdjusted = false;
            NumberOfAnnualLeaveDaysAdjustment = 0;
            NumberOfAnnualLeaveHoursAdjustment = 0;
        }

        public void OnImportFromPreviousYear()
        {
            OnImport();

            // Only an unset gender is filled in. GenderDb is asked to guess from the first name,
            // any exception it throws is swallowed, and when there is no answer the code falls
            // back to Male.
            if (Gender == default(Gender))
            {
                bool? isMale = null;

                try
                {
                    isMale = GenderDb.IsMale(Name);
                }
                catch
                {
                    // Ignored
                }

                if (isMale == null)
                {
                    isMale = true;
                }

                Gender = isMale.Value ? Gender.Male : Gender.Female;
            }

            // Every employee imported from the previous year is put on the Emergency basis before
            // the calculator fixes credits and cut-off points.
            CalculationBasis = CalculationBasis.Emergency;

            Calculator.FixPayeCreditAndCutOffPoint(this);
            Calculator.FixUscCutOffPoints(this);

            // A zero employer PRSI-able pay is seeded from the employee figure. A non-zero value
            // is kept.
            if (StartingCumulativeEmployerPrsiablePay == decimal.Zero)
            {
                StartingCumulativeEmployerPrsiablePay = StartingCumulativeEmployeePrsiablePay;
            }
        }

        /// <summary>
        /// A newly added CSV employee goes through the full external-source import, without an
        /// employee list.
        /// </summary>
        public void OnAddFromCsv()
        {
            OnImportFromExternalSource();
        }

        public void OnUpdateFromCsv()
        {
            // Reads which properties the CSV update changed from the ObjectStateManager, so only
            // those name and address fields are re-cased. Name and Surname are not touched on this
            // path.
            var modifiedProperties = Context.ObjectStateManager.GetObjectStateEntry(this).GetModifiedProperties().ToList();

            if (modifiedProperties.Count > 0)
            {
                if (modifiedProperties.Contains(nameof(MiddleName)))
                {
                    MiddleName = MiddleName.ToNameCase();
                }

                if (modifiedProperties.Contains(nameof(AddressLine1)))
                {
                    AddressLine1 = AddressLine1.ToNameCase();
                }

                if (modifiedProperties.Contains(nameof(AddressLine2)))
                {
                    AddressLine2 = AddressLine2.ToNameCase();
                }

                if (modifiedProperties.Contains(nameof(AddressLine3)))
                {
                    AddressLine3 = AddressLine3.ToNameCase();
                }

                if (modifiedProperties.Contains(nameof(AddressLine4)))
                {
                    AddressLine4 = AddressLine4.ToNameCase();
                }
            }

            var openPayslip = GetOpenPayslip();

            // The open payslip is told its settings changed when it is modified itself or when any
            // of its department associations has a state other than Unchanged.
            if (openPayslip != null)
            {
                if (openPayslip.EntityState == EntityState.Modified || openPayslip.DepartmentAssociations.Any(e => e.EntityState != EntityState.Unchanged))
                {
                    openPayslip.OnSettingsChanged();
                }
            }

            // Without an imported department name nothing else is done, and Import_Department
            // keeps its value.
            if (string.IsNullOrEmpty(Import_Department))
            {
                return;
            }

            // Added-but-unsaved departments are included, so several employees in the same import
            // who name the same new department share one Department object. Matching trims the
            // input and ignores case.
            var departments = Context.Departments.AsEnumerable().Union(Context.ObjectStateManager.GetObjectStateEntries(EntityState.Added).Select(e => e.Entity).OfType<Department>()).ToList();
            var departmentName = Import_Department.Trim();
            var department = departments.FirstOrDefault(e => string.Compare(e.Name, departmentName, StringComparison.OrdinalIgnoreCase) == 0) ?? new Department
            {
                Name = departmentName
            };

            if (department != null)
            {
                // An open payslip with at most one department association has that association
                // reassigned, or a new primary one with weighting 1 linked to it. With more than
                // one association on the open payslip, control goes to the employee check below.
                if (openPayslip != null && openPayslip.DepartmentAssociations.Count <= 1)
                {
                    var departmentAssociation = openPayslip.DepartmentAssociations.FirstOrDefault();

                    if (departmentAssociation != null)
                    {
                        departmentAssociation.Department = department;
                    }
                    else
                    {
                        new PayslipDepartmentAssociation
                        {
                            Department = department,
                            Payslip = openPayslip,
                            IsPrimary = true,
                            Weighting = 1m
                        };
                    }
                }
                else if (DepartmentAssociations.Count <= 1)
                {
                    var departmentAssociation = DepartmentAssociations.FirstOrDefault();

                    if (departmentAssociation != null)
                    {
                        departmentAssociation.Department = department;
                    }
                    else
                    {
                        new EmployeeDepartmentAssociation
                        {
                            Department = department,
                            Employee = this,
                            IsPrimary = true,
                            Weighting = 1m
                        };
                    }
                }
            }

            // Cleared so the department is not applied a second time.
            Import_Department = null;
        }

        public void OnImportFromExternalSource(List<Employee> allEmployees = null)
        {
            // Name and Surname are required. OnImport re-cases both without a null check.
            if (string.IsNullOrEmpty(Name) || string.IsNullOrEmpty(Surname))
            {
                throw new Exception("Failed to read employee data.");
            }

            OnImport();

            // The employment id is matched against the supplied employee list only when there is
            // no Context. When a Context exists, the lookup further down uses it instead.
            if (!string.IsNullOrEmpty(Import_EmploymentId) && allEmployees != null && Context == null)
            {
                SetEmploymentId(allEmployees, Import_EmploymentId);

                Import_EmploymentId = null;
            }

            // Uses the same department lookup as OnUpdateFromCsv, but always adds a new primary
            // association with weighting 1 instead of reusing an existing one.
            if (!string.IsNullOrEmpty(Import_Department) && Context != null)
            {
                var departments = Context.Departments.AsEnumerable().Union(Context.ObjectStateManager.GetObjectStateEntries(EntityState.Added).Select(e => e.Entity).OfType<Department>()).ToList();
                var departmentName = Import_Department.Trim();
                var department = departments.FirstOrDefault(e => string.Compare(e.Name, departmentName, StringComparison.OrdinalIgnoreCase) == 0) ?? new Department
                {
                    Name = departmentName
                };

                var departmentAssociation = new EmployeeDepartmentAssociation
                {
                    Department = department,
                    Employee = this,
                    IsPrimary = true,
                    Weighting = 1m
                };

                Import_Department = null;
            }

            if (!string.IsNullOrEmpty(Import_EmploymentId) && Context != null)
            {
                SetEmploymentId(Context, Import_EmploymentId);

                Import_EmploymentId = null;
            }

            // A missing flag counts as false once either flag is present, and the A1 certificate
            // takes precedence. For example, exclusion true with A1 null gives ExclusionOrder,
            // while A1 true gives ExclusionOrderWithA1 whatever the exclusion flag says.
            if (Import_HasPayeExclusionOrder != null || Import_HasA1Certificate != null)
            {
                Import_HasPayeExclusionOrder ??= false;
                Import_HasA1Certificate ??= false;

                PayeStatus = Import_HasA1Certificate.Value
                                 ? PayeStatus.ExclusionOrderWithA1
                                 : Import_HasPayeExclusionOrder.Value ? PayeStatus.ExclusionOrder : PayeStatus.Ordinary;

                Import_HasPayeExclusionOrder = null;
                Import_HasA1Certificate = null;
            }

            if (Import_IsExemptFromUsc != null)
            {
                UscStatus = Import_IsExemptFromUsc.Value ? UscStatus.Exempt : UscStatus.Ordinary;

                Import_IsExemptFromUsc = null;
            }

            if (Import_IsExemptFromPrsi != null)
            {
                // An exemption turns only Ordinary into Other, so any other non-ordinary status is
                // kept. A false value always forces Ordinary.
                if (Import_IsExemptFromPrsi.Value)
                {
                    if (PrsiStatus == PrsiStatus.Ordinary)
                    {
                        PrsiStatus = PrsiStatus.Other;
                    }
                }
                else
                {
                    PrsiStatus = PrsiStatus.Ordinary;
                }

                Import_IsExemptFromPrsi = null;
            }

            // If any subclass and week-count pair is usable, the existing starting PRSI classes
            // are deleted and rebuilt from the usable pairs. A pair with a null subclass or zero
            // or negative weeks is skipped.
            if ((Import_PrsiSubclass1 != null && Import_InsurableWeeks1 > 0) || (Import_PrsiSubclass2 != null && Import_InsurableWeeks2 > 0) ||
                (Import_PrsiSubclass3 != null && Import_InsurableWeeks3 > 0) || (Import_PrsiSubclass4 != null && Import_InsurableWeeks4 > 0))
            {
                foreach (var startingCumulativePrsiClass in StartingCumulativePrsiClasses.ToList())
                {
                    Context.DeleteObject(startingCumulativePrsiClass);
                }

                if (Import_PrsiSubclass1 != null && Import_InsurableWeeks1 > 0)
                {
                    StartingCumulativePrsiClasses.Add(new StartingCumulativePrsiClass
                    {
                        PrisSubclass = Import_PrsiSubclass1,
                        NumberOfWeeks = Import_InsurableWeeks1
                    });
                }

                if (Import_PrsiSubclass2 != null && Import_InsurableWeeks2 > 0)
                {
                    StartingCumulativePrsiClasses.Add(new StartingCumulativePrsiClass
                    {
                        PrisSubclass = Import_PrsiSubclass2,
                        NumberOfWeeks = Import_InsurableWeeks2
                    });
                }

                if (Import_PrsiSubclass3 != null && Import_InsurableWeeks3 > 0)
                {
                    StartingCumulativePrsiClasses.Add(new StartingCumulativePrsiClass
                    {
                        PrisSubclass = Import_PrsiSubclass3,
                        NumberOfWeeks = Import_InsurableWeeks3
                    });
                }

                if (Import_PrsiSubclass4 != null && Import_InsurableWeeks4 > 0)
                {
                    StartingCumulativePrsiClasses.Add(new StartingCumulativePrsiClass
                    {
                        PrisSubclass = Import_PrsiSubclass4,
                        NumberOfWeeks = Import_InsurableWeeks4
                    });
                }

                // A proprietary director whose first imported subclass starts with "A" is changed
                // to non-proprietary.
                if (!string.IsNullOrEmpty(Import_PrsiSubclass1) && Import_PrsiSubclass1.StartsWith("A") && Directorship == Directorship.Proprietary)
                {
                    Directorship = Directorship.NonProprietary;
                }

                Import_PrsiSubclass1 = Import_PrsiSubclass2 = Import_PrsiSubclass3 = Import_PrsiSubclass4 = null;

                Import_InsurableWeeks1 = Import_InsurableWeeks2 = Import_InsurableWeeks3 = Import_InsurableWeeks4 = 0;
            }
            else if (Context?.Employer != null && Context.Employer.Profile == EmployerProfile.ContinueMidYear && StartingCumulativePrsiClasses.Count == 1 && !string.IsNullOrEmpty(_lastSetPrsiSubClassName))
            {
                StartingCumulativePrsiClasses.First().PrisSubclass = _lastSetPrsiSubClassName;
            }

            // Zero ASC-able pay defaults to gross pay. Zero employee PRSI-able pay sets both the
            // employee and employer figures to the USC-able pay.
            if (AscCalculationMethod != AscCalculationMethod.NotApplicable)
            {
                if (StartingCumulativeAscablePay == decimal.Zero)
                {
                    StartingCumulativeAscablePay = StartingCumulativeGrossPay;
                }

                if (StartingCumulativeEmployeePrsiablePay == decimal.Zero)
                {
                    StartingCumulativeEmployeePrsiablePay = StartingCumulativeEmployerPrsiablePay = StartingCumulativeUscablePay;
                }
            }

            if (Import_LeaveYearStartDate != null)
            {
                LeaveYearStartDay = GetLeaveYearStartDay(Import_LeaveYearStartDate.Value);

                Import_LeaveYearStartDate = null;
            }

            // Without a start date, every previous-employment figure is reset to zero.
            if (StartDate == null)
            {
                PreviousEmploymentPaye = decimal.Zero;
                PreviousEmploymentPayeablePay = decimal.Zero;
                PreviousEmploymentUsc = decimal.Zero;
                PreviousEmploymentUscablePay = decimal.Zero;
                PreviousEmploymentAsc = decimal.Zero;
                PreviousEmploymentAscablePay = decimal.Zero;
                PreviousEmploymentEmergencyWeeks = 0;
                PreviousEmploymentSspAllowedDays = decimal.Zero;
            }

            // Starting cumulative values are corrected only when a context exists and the employer
            // profile is not ContinueMidYear.
            if (Context != null && Context.Employer.Profile != EmployerProfile.ContinueMidYear)
            {
                FixStartingCumulativeValues();
            }
        }

        /// <summary>
        /// Shared first step of every import. It re-cases names and addresses, normalises the PPS
        /// number and treats years of 1900 or earlier as empty dates.
        /// </summary>
        private void OnImport()
        {
            Name = Name.ToNameCase();
            Surname = Surname.ToNameCase();

            AddressLine1 = AddressLine1.ToNameCase();
            AddressLine2 = AddressLine2.ToNameCase();
            AddressLine3 = AddressLine3.ToNameCase();
            AddressLine4 = AddressLine4.ToNameCase();

            FixAddress();

            // An empty PPS number clears HasPpsNumber before FixPpsNumber runs.
            if (string.IsNullOrEmpty(PpsNumber))
            {
                HasPpsNumber = false;
            }

            this.FixPpsNumber();

            if (DateOfBirth != null && DateOfBirth.Value.Year <= 1900)
            {
                DateOfBirth = null;
            }

            if (StartDate != null && StartDate.Value.Year <= 1900)
            {
                StartDate = null;
            }

            if (LeaveDate != null && LeaveDate.Value.Year <= 1900)
            {
                LeaveDate = null;
            }

            // Starter and leaver flags are updated last, so they use the cleaned StartDate and
            // LeaveDate.
            UpdateIsStarter();

            UpdateIsLeaver();
        }
    }
}
