/*
 * Applies an employee's PAD request to one payslip and exposes the employee's identifying text
 * fields in readable form. Each Process method reconciles one kind of payslip item with the
 * matching list in a ClientPadRequestEmployee. Payslip items whose Id is not listed in the request
 * are deleted through Context, entries with a nonzero ID that matches an item update it, and the
 * rest create new items on the payslip. The payment, addition and deduction methods share the
 * _padOrder counter, so items get rising Order values in the sequence they are handled. Failed
 * lookups in the piece, pension and savings methods are recorded with AddError on the request
 * instead of being thrown. The name and number properties cache a decoded value and store it as
 * Base64 text of a SecurityUtilities.Xor result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Text;
using Belvovan.BrightPay.Cloud.Client.Models;
using Belvovan.Utilities;
using Belvovan.Utilities.Importing;
using IEmployee=Belvovan.BrightPay.Cloud.Data.IEmployee;

namespace Belvovan.IE.BrightPay.Data
{
    public partial class Employee : EntityObject, INotifyAfterAdded, INotifyAfterDeleted, IEmployee, INotifyPropertyChanging, INotifyPropertyChanged, IPayslipOrEmployee, Belvovan.IE.Workings.IPayslipOrEmployee,
        IEntityWithContext, IEntityWithDepartmentAssociations, IEntity, IEntityWithHourlyRate, IEntityWithDailyRate, IEntityWithHourlyRates, IEntityWithDailyRates, IOnAdding, IOnSaving, IOnReverting, IHasCollectionTracking,
        IUpdateableImportable, IImportable, IBankPayee
    {
        public event EventHandler<ItemEventArgs<IEmployeeItem>> ItemAdded;

        public event EventHandler<ItemEventArgs<IEmployeeItem>> ItemRemoved;

        public event EventHandler StatePensionStatusChanged;

        public event EventHandler<ItemEventArgs<Day>> DayAdded;

        public event EventHandler HasPayslipsChanged;

        public event EventHandler CurrentPeriodChanged;

        #region PAD

        /// <summary>
        /// Syncs the payslip's period payments to the request: deletes unlisted ones, then updates
        /// or creates one per request entry in request order.
        /// </summary>
        private void ProcessPeriodPayments(ClientPadRequestEmployee padEmployee, Payslip payslip)
        {
            // IDs the request still holds; any payslip payment whose Id is absent here counts as
            // removed.
            var originalIDs = padEmployee.PeriodPayments.Select(p => p.PaymentID).ToList();
            // ToList fixes the removal set before DeleteObject runs, so deleting does not change
            // the collection while it is being enumerated.
            var removed = payslip.PeriodPayments.Where(pmt => !originalIDs.Contains(pmt.Id)).ToList();
            foreach (var payment in removed)
            {
                Context.PeriodPayments.DeleteObject(payment);
            }

            foreach (var padPeriodPayment in padEmployee.PeriodPayments)
            {
                // A PaymentID of 0 marks a new entry and skips the lookup, so it always creates an
                // item. A nonzero ID that no longer matches also falls through to creation.
                var matched = padPeriodPayment.PaymentID != 0 ? payslip.PeriodPayments.FirstOrDefault(p => p.Id == padPeriodPayment.PaymentID) : null;
                if (matched == null)
                {
                    matched = new PeriodPayment { Payslip = payslip };
                    Context.PeriodPayments.AddObject(matched);
                }

                matched.Amount = padPeriodPayment.UnitAmount;
                // Post-increment gives each item the current counter value, so the second item
                // handled gets one more than the first, continuing across all the Process calls
                // that use the counter.
                matched.Order = _padOrder++;

                UpdateDepartmentWeightings(matched, padPeriodPayment.Departments);
            }
        }

        /// <summary>
        /// Same delete-then-upsert pattern as period payments, plus rate handling: a RateID of -1
        /// selects the payslip's standard hourly rate, a known rate ID links a named rate, and an
        /// unknown rate ID falls back to a custom rate taken from the request's UnitAmount.
        /// </summary>
        private void ProcessHourlyPayments(ClientPadRequestEmployee padEmployee, Payslip payslip)
        {
            var originalIDs = padEmployee.HourlyPayments.Select(p => p.PaymentID).ToList();
            var removed = payslip.HourlyPayments.Where(pmt => !originalIDs.Contains(pmt.Id)).ToList();
            foreach (var payment in removed)
            {
                Context.HourlyPayments.DeleteObject(payment);
            }

            // Set before the loop so standard-rate payments calculated below use the request's
            // hourly rate, not the payslip's old one.
            payslip.HourlyRate = padEmployee.HourlyRate;

            foreach (var padHourlyPayment in padEmployee.HourlyPayments)
            {
                var changedRate = false;

                var usingStandardRate = padHourlyPayment.RateID == -1;
                HourlyRate hourlyRate = null;
                if (!usingStandardRate)
                {
                    // Looks up the named rate only when it is not the standard rate; a null result
                    // is handled below as a custom rate.
                    hourlyRate = Context.HourlyRates.Where(r => r.Id == padHourlyPayment.RateID).FirstOrDefault();
                }

                var matched = padHourlyPayment.PaymentID != 0 ? payslip.HourlyPayments.FirstOrDefault(p => p.Id == padHourlyPayment.PaymentID) : null;
                if (matched == null)
                {
                    matched = new HourlyPayment { Payslip = payslip };
                    Context.HourlyPayments.AddObject(matched);
                    // Only newly created payments get a named rate's settings copied in below.
                    // Existing payments keep their own settings even when their HourlyRateId is
                    // reassigned.
                    changedRate = true;
                }

                // Stops recalculation while Hours, Order, rate fields and weightings change; it is
                // cleared and Calculate runs once at the end of this iteration.
                matched.DisableCalculation = true;
                matched.Hours = padHourlyPayment.Units;
                matched.Order = _padOrder++;

                if (usingStandardRate)
                {
                    // Standard rate: clears any named or custom rate fields and keeps only the
                    // request's multiplier.
                    matched.HourlyRateId = null;
                    matched.IsUsingStandardRate = true;
                    matched.CustomRate = null;
                    matched.CustomDescription = null;
                    matched.CustomIsOvertime = null;
                    matched.Multiplier = padHourlyPayment.Multiplier;
                }
                else
                {
                    if (hourlyRate == null)
                    {
                        // The rate ID was not found, so the payment becomes a custom rate carrying
                        // the request's unit amount and is marked as not overtime.
                        matched.HourlyRateId = null;
                        matched.IsUsingStandardRate = false;
                        matched.CustomRate = padHourlyPayment.UnitAmount;
                        matched.CustomDescription = null;
                        matched.CustomIsOvertime = false;
                    }
                    else
                    {
                        matched.HourlyRateId = hourlyRate.Id;
                        matched.IsUsingStandardRate = false;
                        if (changedRate)
                        {
                            // Copies the rate's settings, then clears the custom fields so the
                            // named rate is used, taking the overtime flag from the rate itself.
                            matched.UseRateSettings(hourlyRate);
                            matched.CustomRate = null;
                            matched.CustomDescription = null;
                            matched.CustomIsOvertime = hourlyRate.IsOvertime;
                        }
                    }
                }

                UpdateDepartmentWeightings(matched, padHourlyPayment.Departments);

                // Calculation is turned back on before Calculate so the amount reflects every
                // field set above.
                matched.DisableCalculation = false;
                matched.Calculate();
            }
        }

        /// <summary>
        /// Mirrors ProcessHourlyPayments for daily payments: -1 selects the payslip's standard
        /// daily rate, a known rate ID links a named rate, and an unknown rate ID becomes a custom
        /// rate from UnitAmount.
        /// </summary>
        private void ProcessDailyPayments(ClientPadRequestEmployee padEmployee, Payslip payslip)
        {
            var originalIDs = padEmployee.DailyPayments.Select(p => p.PaymentID).ToList();
            var removed = payslip.DailyPayments.Where(pmt => !originalIDs.Contains(pmt.Id)).ToList();
            foreach (var payment in removed)
            {
                Context.DailyPayments.DeleteObject(payment);
            }

            // Assigned before the loop so standard-rate daily payments calculate against the
            // request's daily rate.
            payslip.DailyRate = padEmployee.DailyRate;

            foreach (var padDailyPayment in padEmployee.DailyPayments)
            {
                var changedRate = false;

                var usingStandardRate = padDailyPayment.RateID == -1;
                DailyRate dailyRate = null;
                if (!usingStandardRate)
                {
                    dailyRate = Context.DailyRates.Where(r => r.Id == padDailyPayment.RateID).FirstOrDefault();
                }

                var matched = padDailyPayment.PaymentID != 0 ? payslip.DailyPayments.FirstOrDefault(p => p.Id == padDailyPayment.PaymentID) : null;
                if (matched == null)
                {
                    matched = new DailyPayment { Payslip = payslip };
                    Context.DailyPayments.AddObject(matched);
                    // Marks the payment as new so a named rate's settings are applied only to it;
                    // existing daily payments keep their settings.
                    changedRate = true;
                }

                // Pauses calculation during the multi-field update; Calculate runs once after
                // weightings are set.
                matched.DisableCalculation = true;
                matched.Days = padDailyPayment.Units;
                matched.Order = _padOrder++;

                if (usingStandardRate)
                {
                    matched.DailyRateId = null;
                    matched.IsUsingStandardRate = true;
                    matched.CustomRate = null;
                    matched.CustomDescription = null;
                    matched.CustomIsOvertime = null;
                    matched.Multiplier = padDailyPayment.Multiplier;
                }
                else
                {
                    if (dailyRate == null)
                    {
                        matched.DailyRateId = null;
                        matched.IsUsingStandardRate = false;
                        matched.CustomRate = padDailyPayment.UnitAmount;
                        matched.CustomDescription = null;
                        matched.CustomIsOvertime = false;
                    }
                    else
                    {
                        matched.DailyRateId = dailyRate.Id;
                        matched.IsUsingStandardRate = false;
                        if (changedRate)
                        {
                            // Copies the named rate's settings and clears the custom overrides,
                            // taking the overtime flag from the rate.
                            matched.UseRateSettings(dailyRate);
                            matched.CustomRate = null;
                            matched.CustomDescription = null;
                            matched.CustomIsOvertime = dailyRate.IsOvertime;
                        }
                    }
                }

                UpdateDepartmentWeightings(matched, padDailyPayment.Departments);

                matched.DisableCalculation = false;
                matched.Calculate();
            }
        }

        /// <summary>
        /// Syncs piece payments. Each request entry must name an existing piece rate, and the rate
        /// and units always come from the request.
        /// </summary>
        private void ProcessPiecePayments(ClientPadRequestEmployee padEmployee, Payslip payslip)
        {
            var originalIDs = padEmployee.PiecePayments.Select(p => p.PaymentID).ToList();
            var removed = payslip.PiecePayments.Where(pmt => !originalIDs.Contains(pmt.Id)).ToList();
            foreach (var payment in removed)
            {
                Context.PiecePayments.DeleteObject(payment);
            }

            foreach (var padPiecePayment in padEmployee.PiecePayments)
            {
                // Unlike hourly and daily payments, there is no standard or custom fallback here:
                // a piece rate that cannot be found is an error.
                var pieceRate = Context.PieceRates.Where(r => r.Id == padPiecePayment.RateID).FirstOrDefault();
                if (pieceRate == null)
                {
                    // Records the error and returns. Deletions already made stay in place, and no
                    // later piece payment in the request is processed.
                    padEmployee.AddError("Piece rate not found for " + padPiecePayment.RateDescription, null);
                    return;
                }

                var matched = padPiecePayment.PaymentID != 0 ? payslip.PiecePayments.FirstOrDefault(p => p.Id == padPiecePayment.PaymentID) : null;
                if (matched == null)
                {
                    // New piece payments are built from the found rate; existing ones keep their
                    // link, and only Rate and Units are overwritten below.
                    matched = new PiecePayment(pieceRate) { Payslip = payslip };
                    Context.PiecePayments.AddObject(matched);
                }

                matched.DisableCalculation = true;
                // Rate and Units are set while calculation is disabled so Calculate sees both new
                // values together.
                matched.Rate = padPiecePayment.UnitAmount;
                matched.Units = padPiecePayment.Units;
                matched.Order = _padOrder++;

                UpdateDepartmentWeightings(matched, padPiecePayment.Departments);

                matched.DisableCalculation = false;
                matched.Calculate();
            }
        }

        /// <summary>
        /// Syncs additions by AdditionID, creating new ones from the request's addition type and
        /// amount.
        /// </summary>
        private void ProcessAdditions(ClientPadRequestEmployee padEmployee, Payslip payslip)
        {
            var originalIDs = padEmployee.Additions.Select(p => p.AdditionID).ToList();
            var removed = payslip.Additions.Where(add => !originalIDs.Contains(add.Id)).ToList();
            foreach (var addition in removed)
            {
                Context.Additions.DeleteObject(addition);
            }

            foreach (var padAddition in padEmployee.Additions)
            {
                // The type may be null when the ID matches no addition type; the addition is still
                // created and then takes its description from the request name.
                var type = Context.AdditionTypes.Where(t => t.Id == padAddition.AdditionTypeID).FirstOrDefault();
                var matched = padAddition.AdditionID != 0 ? payslip.Additions.FirstOrDefault(a => a.Id == padAddition.AdditionID) : null;
                if (matched == null)
                {
                    // The constructor takes the type and amount; Amount is still set below so
                    // existing additions get the request's value too.
                    matched = new Addition(type, padAddition.Amount) { Payslip = payslip };
                    Context.Additions.AddObject(matched);
                }
                matched.Order = _padOrder++;
                if (type == null)
                {
                    // Without a type there is no type description, so the request's name is used
                    // instead.
                    matched.Description = padAddition.Name;
                }
                matched.Amount = padAddition.Amount;

                UpdateDepartmentWeightings(matched, padAddition.Departments);
            }
        }

        /// <summary>
        /// Syncs deductions the same way as additions, keyed by DeductionID.
        /// </summary>
        private void ProcessDeductions(ClientPadRequestEmployee padEmployee, Payslip payslip)
        {
            var originalIDs = padEmployee.Deductions.Select(p => p.DeductionID).ToList();
            var removed = payslip.Deductions.Where(ded => !originalIDs.Contains(ded.Id)).ToList();
            foreach (var deduction in removed)
            {
                Context.Deductions.DeleteObject(deduction);
            }

            foreach (var padDeduction in padEmployee.Deductions)
            {
                // A null type still yields a deduction, described by the request's name as below.
                var type = Context.DeductionTypes.Where(t => t.Id == padDeduction.DeductionTypeID).FirstOrDefault();
                var matched = padDeduction.DeductionID != 0 ? payslip.Deductions.FirstOrDefault(d => d.Id == padDeduction.DeductionID) : null;
                if (matched == null)
                {
                    matched = new Deduction(type, padDeduction.Amount) { Payslip = payslip };
                    Context.Deductions.AddObject(matched);
                }
                matched.Order = _padOrder++;
                if (type == null)
                {
                    // With no matching type, the request's name becomes the description.
                    matched.Description = padDeduction.Name;
                }
                matched.Amount = padDeduction.Amount;

                UpdateDepartmentWeightings(matched, padDeduction.Departments);
            }
        }

        /// <summary>
        /// Updates existing pension scheme deductions only. Nothing is created or deleted, and only
        /// the employee's additional voluntary contribution amount is changed.
        /// </summary>
        private void ProcessPensionSchemes(ClientPadRequestEmployee padEmployee, Payslip payslip)
        {
            foreach (var padPensionScheme in padEmployee.PensionSchemes)
            {
                // Entries with an ID of 0 have no payslip deduction to update and are skipped
                // without error.
                if (padPensionScheme.PensionSchemeDeductionID != 0)
                {
                    var schemeDeduction = payslip.PensionSchemeDeductions.Where(d => d.Id == padPensionScheme.PensionSchemeDeductionID).FirstOrDefault();
                    if (schemeDeduction == null)
                    {
                        padEmployee.AddError("Unable to locate the pension deduction for " + padPensionScheme.Name, null);
                        continue;
                    }
                    // Each contribution type is compared as an int against the stored enum. Any
                    // difference records an error and leaves that scheme untouched, so a request
                    // cannot change how a contribution is worked out.
                    if (padPensionScheme.EmployeeContributionType != (int)schemeDeduction.EmployeeContributionType)
                    {
                        padEmployee.AddError("The employee contribution type has been modified for " + padPensionScheme.Name, null);
                        continue;
                    }
                    if (padPensionScheme.EmployerContributionType != (int)schemeDeduction.EmployerContributionType)
                    {
                        padEmployee.AddError("The employer contribution type has been modified for " + padPensionScheme.Name, null);
                        continue;
                    }
                    if (padPensionScheme.EmployeeOneOffContributionType != (int)schemeDeduction.EmployeeAdditionalVoluntaryContributionType)
                    {
                        padEmployee.AddError("The employee additional voluntary contribution type has been modified for " + padPensionScheme.Name, null);
                        continue;
                    }

                    // Reached only when all three contribution types match the stored deduction.
                    schemeDeduction.EmployeeAdditionalVoluntaryContribution = padPensionScheme.EmployeeOneOffContribution;
                }
            }
        }

        /// <summary>
        /// Writes employee and employer savings contributions onto existing transactions. An
        /// unmatched transaction ID records an error and moves on to the next scheme.
        /// </summary>
        private void ProcessSavingsSchemes(ClientPadRequestEmployee padEmployee, Payslip payslip)
        {
            foreach (var padSavingsScheme in padEmployee.SavingsSchemes)
            {
                var transaction = payslip.SavingsSchemeTransactions.Where(t => t.Id == padSavingsScheme.SavingsSchemeTransactionID).FirstOrDefault();
                if (transaction == null)
                {
                    padEmployee.AddError("Unable to locate the savings scheme transaction for " + padSavingsScheme.Name, null);
                    continue;
                }
                transaction.EmployeeContribution = padSavingsScheme.EmployeeContributionAmount;
                transaction.EmployerContribution = padSavingsScheme.EmployerContributionAmount;
            }
        }

        /// <summary>
        /// Copies request weightings onto the entity's existing department associations, matched by
        /// DepartmentId. Departments the entity has no association for are ignored, and no
        /// association is added or removed. A null entity or an empty or null list leaves
        /// everything unchanged.
        /// </summary>
        private static void UpdateDepartmentWeightings(IEntityWithDepartmentAssociations entity, IReadOnlyCollection<ClientPadDepartmentAssociation> withDepartmentAssociations)
        {
            if (entity == null || withDepartmentAssociations == null || withDepartmentAssociations.Count == 0)
                return;
            foreach (var clientPadDepartmentAssociation in withDepartmentAssociations)
            {
                var association = entity.DepartmentAssociations.FirstOrDefault(e => e.DepartmentId == clientPadDepartmentAssociation.DepartmentID);
                if (association != null)
                    association.Weighting = clientPadDepartmentAssociation.Weighting;
            }
        }
        #endregion

        public string Name
        {
            // Decodes on first read and caches the result in _name; the setter clears the cache
            // whenever the stored value changes. A null stored value reads as null.
            get { return _name ?? (_name = EncryptedName == null ? null : SecurityUtilities.Xor(Encoding.UTF8.GetString(Convert.FromBase64String(EncryptedName)), "NAME_KEY_PLACEHOLDER", 252)); }
            set
            {
                // Empty and null are both stored as null, so setting "" later reads back as null.
                if (string.IsNullOrEmpty(value))
                {
                    // Clearing is skipped when nothing is stored, which avoids assigning
                    // EncryptedName when it would not change.
                    if (EncryptedName != null)
                    {
                        _name = null;
                        EncryptedName = null;
                    }
                    return;
                }
                // Encodes the new value the same way the getter decodes it and compares it with
                // the stored text. Setting the current value again therefore leaves EncryptedName
                // unassigned.
                var valueEncrypted = Convert.ToBase64String(Encoding.UTF8.GetBytes(SecurityUtilities.Xor(value, "NAME_KEY_PLACEHOLDER", 252)));
                if (valueEncrypted != EncryptedName)
                {
                    // The cache is cleared rather than set to value, so the next read decodes from
                    // EncryptedName.
                    _name = null;
                    EncryptedName = valueEncrypted;
                }
            }
        }

        string IBankPayee.Name
        {
            // Bank payments use the combined first name and surname rather than the first name
            // alone.
            get { return FullName; }
        }

        public string MiddleName
        {
            // Decoded on first read and cached in _middleName, with its own key and number; a null
            // stored value reads as null.
            get { return _middleName ?? (_middleName = EncryptedMiddleName == null ? null : SecurityUtilities.Xor(Encoding.UTF8.GetString(Convert.FromBase64String(EncryptedMiddleName)), "MIDDLE_NAME_KEY_PLACEHOLDER", 1215)); }
            set
            {
                // An empty middle name is stored as null and reads back as null.
                if (string.IsNullOrEmpty(value))
                {
                    if (EncryptedMiddleName != null)
                    {
                        _middleName = null;
                        EncryptedMiddleName = null;
                    }
                    return;
                }
                var valueEncrypted = Convert.ToBase64String(Encoding.UTF8.GetBytes(SecurityUtilities.Xor(value, "MIDDLE_NAME_KEY_PLACEHOLDER", 1215)));
                if (valueEncrypted != EncryptedMiddleName)
                {
                    _middleName = null;
                    EncryptedMiddleName = valueEncrypted;
                }
            }
        }

        public string Surname
        {
            // Cached decoding of EncryptedSurname into _surname, with its own key and number.
            get { return _surname ?? (_surname = EncryptedSurname == null ? null : SecurityUtilities.Xor(Encoding.UTF8.GetString(Convert.FromBase64String(EncryptedSurname)), "SURNAME_KEY_PLACEHOLDER", 34)); }
            set
            {
                // Empty or null clears the stored surname only if one exists.
                if (string.IsNullOrEmpty(value))
                {
                    if (EncryptedSurname != null)
                    {
                        _surname = null;
                        EncryptedSurname = null;
                    }
                    return;
                }
                var valueEncrypted = Convert.ToBase64String(Encoding.UTF8.GetBytes(SecurityUtilities.Xor(value, "SURNAME_KEY_PLACEHOLDER", 34)));
                if (valueEncrypted != EncryptedSurname)
                {
                    _surname = null;
                    EncryptedSurname = valueEncrypted;
                }
            }
        }
        public string PpsNumber
        {
            // Cached decoding of EncryptedPpsNumber into _ppsNumber.
            get { return _ppsNumber ?? (_ppsNumber = EncryptedPpsNumber == null ? null : SecurityUtilities.Xor(Encoding.UTF8.GetString(Convert.FromBase64String(EncryptedPpsNumber)), "PPS_NUMBER_KEY_PLACEHOLDER", 991)); }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    if (EncryptedPpsNumber != null)
                    {
                        _ppsNumber = null;
                        EncryptedPpsNumber = null;
                    }
                    return;
                }
                // Compared in encoded form so that setting the same number again makes no
                // assignment.
                var valueEncrypted = Convert.ToBase64String(Encoding.UTF8.GetBytes(SecurityUtilities.Xor(value, "PPS_NUMBER_KEY_PLACEHOLDER", 991)));
                if (valueEncrypted != EncryptedPpsNumber)
                {
                    _ppsNumber = null;
                    EncryptedPpsNumber = valueEncrypted;
                }
            }
        }

        public string WorksNumber
        {
            // Cached decoding of EncryptedWorksNumber into _worksNumber.
            get { return _worksNumber ?? (_worksNumber = EncryptedWorksNumber == null ? null : SecurityUtilities.Xor(Encoding.UTF8.GetString(Convert.FromBase64String(EncryptedWorksNumber)), "WORKS_NUMBER_KEY_PLACEHOLDER", 19)); }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    if (EncryptedWorksNumber != null)
                    {
                        _worksNumber = null;
                        EncryptedWorksNumber = null;
                    }
                    return;
                }
                // Stored only when the encoded text differs from what is already held.
                var valueEncrypted = Convert.ToBase64String(Encoding.UTF8.GetBytes(SecurityUtilities.Xor(value, "WORKS_NUMBER_KEY_PLACEHOLDER", 19)));
                if (valueEncrypted != EncryptedWorksNumber)
                {
                    _worksNumber = null;
                    EncryptedWorksNumber = valueEncrypted;
                }
            }
        }

        /// <summary>
        /// Left-pads works numbers that parse as integers to six digits so they sort correctly as
        /// text; for example "42" becomes "000042". Non-numeric values such as "A12" are returned
        /// as they are, a null works number fails the parse and returns null, and PadLeft never
        /// shortens, so "1234567" stays seven characters.
        /// </summary>
        public string SortableWorksNumber
        {
            get
            {
                int worksNumberI;
                if (!Int32.TryParse(WorksNumber, out worksNumberI))
                {
                    return WorksNumber;
                }
                return WorksNumber.PadLeft(6, '0');
            }
        }

        public string PassportNumber
        {
            // Cached decoding of EncryptedPassportNumber into _passportNumber, using the same key
            // and number that the setter below uses.
            get { return _passportNumber ?? (_passportNumber = EncryptedPassportNumber == null ? null : SecurityUtilities.Xor(Encoding.UTF8.GetString(Convert.FromBase64String(EncryptedPassportNumber)), "WORKS_NUMBER_KEY_PLACEHOLDER", 19)); }
            set
            {
                // Empty or null clears any stored passport number.
                if (string.IsNullOrEmpty(value))
                {
                    if (EncryptedPassportNumber != null)
                    {
                        _passportNumber = null;
                        EncryptedPassportNumber = null;
                    }
                    return;
                }
                // Encoded exactly as the getter decodes, so a value read back equals the value
                // set.
                var valueEncrypted = Convert.ToBase64String(Encoding.UTF8.GetBytes(SecurityUtilities.Xor(value, "WORKS_NUMBER_KEY_PLACEHOLDER", 19)));
                if (valueEncrypted != EncryptedPassportNumber)
                {
                    _passportNumber = null;
                    EncryptedPassportNumber = valueEncrypted;
                }
            }
        }

        public string FullName
        {
            // Joins first name and surname; the middle name is not included. Replace collapses one
            // doubled space, so "Ann " plus "Lee" gives "Ann Lee". A null first name leaves a
            // leading space, because null concatenates as empty.
            get { return (Name + " " + Surname).Replace("  ", " "); }
        }

        /// <summary>
        /// Object context that the PAD methods use to add and delete payslip items and to look up
        /// rates and types; it must be set before any Process method runs.
        /// </summary>
        public Entities Context { get; set; }
    }
}
