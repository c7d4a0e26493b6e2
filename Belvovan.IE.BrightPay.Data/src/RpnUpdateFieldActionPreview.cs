using System;
using System.Data.Entity;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// A proposed correction of one payslip (or employee) field taken from an RPN. Apply writes the
    /// correction, recalculates the payslip and logs the change as an RpnAction (as AepnUpdateFieldActionPreview).
    /// </summary>
    public class RpnUpdateFieldActionPreview : RpnActionPreview
    {
        public Payslip Payslip { get; set; }
        public RpnField Field { get; set; }
        public object IncorrectValue { get; set; }
        public object CorrectValue { get; set; }

        public RpnUpdateFieldActionPreview(Rpn rpn, Payslip payslip, RpnField field, object incorrectValue, object correctValue)
            : base(rpn)
        {
            Payslip = payslip;
            Field = field;
            IncorrectValue = incorrectValue;
            CorrectValue = correctValue;
        }

        public override void Apply(Entities context)
        {
            Payslip.IsCalculationDisabled = true;
            switch (Field)
            {
                case RpnField.PpsNumber: Payslip.Employee.PpsNumber = (string)CorrectValue; break;
                case RpnField.EmploymentID: Payslip.Employee.EmploymentId = (string)CorrectValue; break;
                case RpnField.IsEarlyStatePension: Payslip.Employee.IsEarlyStatePension = (bool)CorrectValue; break;
                case RpnField.CalculationBasis: Payslip.CalculationBasis = (CalculationBasis)CorrectValue; break;
                case RpnField.HasPayeExclusionOrder: Payslip.PayeStatus = (bool)CorrectValue ? PayeStatus.ExclusionOrder : PayeStatus.Ordinary; break;
                case RpnField.AnnualPayeCredit: Payslip.AnnualPayeCredit = (decimal)CorrectValue; break;
                case RpnField.AnnualPayeCutOffPoint: Payslip.AnnualPayeCutOffPoint = (decimal)CorrectValue; break;
                case RpnField.IsExemptFromUsc: Payslip.UscStatus = (bool)CorrectValue ? UscStatus.Exempt : UscStatus.Ordinary; break;
                case RpnField.AnnualUscCutOffPoint1: Payslip.AnnualUscCutOffPoint1 = (decimal)CorrectValue; break;
                case RpnField.AnnualUscCutOffPoint2: Payslip.AnnualUscCutOffPoint2 = (decimal?)CorrectValue; break;
                case RpnField.AnnualUscCutOffPoint3: Payslip.AnnualUscCutOffPoint3 = (decimal?)CorrectValue; break;
                case RpnField.IsExemptFromPrsi: Payslip.PrsiStatus = (bool)CorrectValue ? PrsiStatus.A1PortableDocument : PrsiStatus.Ordinary; break;
                case RpnField.AnnualLpt: Payslip.AnnualLpt = (decimal)CorrectValue; break;
                case RpnField.PreviousEmploymentPayeablePay: Payslip.PreviousEmploymentPayeablePay = (decimal)CorrectValue; break;
                case RpnField.PreviousEmploymentPaye: Payslip.PreviousEmploymentPaye = (decimal)CorrectValue; break;
                case RpnField.PreviousEmploymentUscablePay: Payslip.PreviousEmploymentUscablePay = (decimal)CorrectValue; break;
                case RpnField.PreviousEmploymentUsc: Payslip.PreviousEmploymentUsc = (decimal)CorrectValue; break;
                default: throw new Exception($"{(int)Field} is not a valid RpnField enumeration value.");
            }
            Payslip.IsCalculationDisabled = false;

            if (Payslip.EntityState == EntityState.Modified)
            {
                Payslip.OnSettingsChanged();
                Payslip.Calculate(false, false, false);
            }

            IsApplied = true;
            context.RpnActions.AddObject(new RpnAction
            {
                Date = DateTime.UtcNow,
                Rpn = Rpn,
                Field = Field,
                OldValue = ToDisplayString(IncorrectValue),
                NewValue = ToDisplayString(CorrectValue)
            });
        }

        static string ToDisplayString(object value)
        {
            if (value is Enum e) return e.GetDescription();
            if (value is bool b) return b ? "Yes" : "No";
            if (value is decimal d) return d.ToString("#,0.00");
            return value?.ToString();
        }
    }
}
