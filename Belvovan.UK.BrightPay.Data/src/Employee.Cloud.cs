using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using Belvovan.BrightPay.Cloud.Client.Models;
using Belvovan.BrightPay.Cloud.Data;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The employee as the cloud's employee requests (leave) and payroll entry (PAD) requests change it.
    /// </summary>
    public partial class Employee
    {
        /// <summary>
        /// The employee's calendar day of the date, added when the calendar holds none.
        /// </summary>
        IDay IEmployee.GetDay(DateTime date)
        {
            Day day = Days.FirstOrDefault(e => e.Date == date.Date);
            if (day == null)
            {
                day = new Day { Date = date.Date };
                Days.Add(day);
            }

            return day;
        }

        /// <summary>
        /// Applies this employee's part of a payroll entry request to the employee's open payslip of
        /// the request's period. The request holds the payslip's payments, additions and deductions as
        /// they are to be: those it no longer lists are removed, those it lists by id are updated and
        /// the others are added; the payslip is then calculated. What cannot be applied is recorded on
        /// padEmployee, whose state tells whether it was processed.
        /// </summary>
        void IEmployee.ProcessPadRequest(ClientPadRequestModel padRequest, ClientPadRequestEmployee padEmployee)
        {
            try
            {
                Payslip payslip = Payslips.FirstOrDefault(e => e.PeriodId == padRequest.PeriodID);
                if (payslip == null)
                    padEmployee.AddError("Unable to locate payslip.");
                else if (!payslip.IsOpen)
                    padEmployee.AddError("The payslip has already been finalised.");
                else
                {
                    ProcessPadItems(payslip.PeriodPayments, padEmployee.PeriodPayments, e => e.Id, e => e.PaymentID, e => new PeriodPayment { Payslip = payslip, Order = payslip.GetItemsMaxOrder(typeof(PeriodPayment)) + 1, IsPayeDeducted = true, IsNationalInsuranceDeducted = true },
                        (payment, e) => payment.Amount = e.UnitAmount);
                    ProcessPadItems(payslip.HourlyPayments, padEmployee.HourlyPayments, e => e.Id, e => e.PaymentID, e => new HourlyPayment { Payslip = payslip, Order = payslip.GetItemsMaxOrder(typeof(HourlyPayment)) + 1, IsPayeDeducted = true, IsNationalInsuranceDeducted = true },
                        (payment, e) => { payment.Hours = e.Units; payment.Rate = e.UnitAmount; });
                    ProcessPadItems(payslip.DailyPayments, padEmployee.DailyPayments, e => e.Id, e => e.PaymentID, e => new DailyPayment { Payslip = payslip, Order = payslip.GetItemsMaxOrder(typeof(DailyPayment)) + 1, IsPayeDeducted = true, IsNationalInsuranceDeducted = true },
                        (payment, e) => { payment.Days = e.Units; payment.Rate = e.UnitAmount; });
                    ProcessPadItems(payslip.PiecePayments, padEmployee.PiecePayments, e => e.Id, e => e.PaymentID, e => new PiecePayment { Payslip = payslip, Order = payslip.GetItemsMaxOrder(typeof(PiecePayment)) + 1, IsPayeDeducted = true, IsNationalInsuranceDeducted = true, PieceRate = Context.PieceRates.FirstOrDefault(r => r.Id == e.RateID) },
                        (payment, e) => { payment.Units = e.Units; payment.Rate = e.UnitAmount; });
                    ProcessPadItems(payslip.Additions, padEmployee.Additions, e => e.Id, e => e.AdditionID, e =>
                        {
                            AdditionType type = Context.AdditionTypes.FirstOrDefault(t => t.Id == e.AdditionTypeID);
                            if (type == null)
                                padEmployee.AddError($"Unable to locate addition '{e.Name}'.");
                            return type == null ? null : new Addition(payslip, type);
                        },
                        (addition, e) => { addition.Amount = e.Amount; addition.PercentageAmount = e.PercentageAmount; });
                    ProcessPadItems(payslip.Deductions, padEmployee.Deductions, e => e.Id, e => e.DeductionID, e =>
                        {
                            DeductionType type = Context.DeductionTypes.FirstOrDefault(t => t.Id == e.DeductionTypeID);
                            if (type == null)
                                padEmployee.AddError($"Unable to locate deduction '{e.Name}'.");
                            return type == null ? null : new Deduction(payslip, type);
                        },
                        (deduction, e) => { deduction.Amount = e.Amount; deduction.PercentageAmount = e.PercentageAmount; });
                    payslip.Calculate();
                }
            }
            catch (Exception exception)
            {
                padEmployee.AddError("An exception occurred processing a PAD request.", exception);
            }

            padEmployee.State = padEmployee.Errors.Count == 0 ? PadEmployeeState.Processed : PadEmployeeState.Failed;
        }

        private void ProcessPadItems<T, TPad>(EntityCollection<T> items, List<TPad> padItems, Func<T, long> id, Func<TPad, long> padId, Func<TPad, T> create, Action<T, TPad> update)
            where T : class, IEntityWithRelationships
        {
            padItems = padItems ?? new List<TPad>();
            foreach (T removed in items.Where(e => !padItems.Any(p => padId(p) == id(e))).ToList())
                Context.DeleteObject(removed);

            foreach (TPad padItem in padItems)
            {
                T item = padId(padItem) != 0 ? items.FirstOrDefault(e => id(e) == padId(padItem)) : null;
                item = item ?? create(padItem);
                if (item != null)
                    update(item, padItem);
            }
        }
    }
}
