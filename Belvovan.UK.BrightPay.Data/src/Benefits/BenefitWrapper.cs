using System;
using System.ComponentModel;
using System.Linq;

namespace Belvovan.UK.BrightPay.Data.Benefits
{
    /// <summary>
    /// A benefit of one type seen through its details: each wrapper names the properties its type
    /// holds, keeps them in fields and writes every change back to the benefit's properties.
    /// </summary>
    public abstract class BenefitWrapper : INotifyPropertyChanging, INotifyPropertyChanged
    {
        protected BenefitWrapper(Benefit benefit)
        {
            Benefit = benefit;
        }

        public Benefit Benefit { get; private set; }

        /// <summary>
        /// Setting it adds the benefit to the employee (and so to the employee's context).
        /// </summary>
        public Employee Employee
        {
            get { return Benefit.Employee; }
            set { Benefit.Employee = value; }
        }

        /// <summary>
        /// Whether the benefit can be taxed through the payroll.
        /// </summary>
        public abstract bool IsPayrollable { get; }

        /// <summary>
        /// The benefit's cash equivalent for the year (car and van fuel included), 0 when not yet
        /// worked out.
        /// </summary>
        public abstract decimal GetCashEquivalent();

        /// <summary>
        /// The wrapper of the benefit's type; mobile phones are held as home telephones.
        /// </summary>
        public static BenefitWrapper Create(Benefit benefit)
        {
            switch (benefit.Type)
            {
                case BenefitType.AssetsTransferred: return new AssetsTransferred(benefit);
                case BenefitType.PaymentsOnBehalf: return new PaymentsOnBehalf(benefit);
                case BenefitType.UnborneTax: return new UnborneTax(benefit);
                case BenefitType.Vouchers: return new Vouchers(benefit);
                case BenefitType.Accommodation: return new Accommodation(benefit);
                case BenefitType.MileageAllowance: return new MileageAllowance(benefit);
                case BenefitType.Car: return new Car(benefit);
                case BenefitType.Van: return new Vans(benefit);
                case BenefitType.Loan: return new Loan(benefit);
                case BenefitType.Medical: return new Medical(benefit);
                case BenefitType.QualifyingRelocationExpenses: return new QualifyingRelocationExpenses(benefit);
                case BenefitType.Services: return new Services(benefit);
                case BenefitType.AssetsAtEmployeeDisposal: return new AssetsAtEmployeeDisposal(benefit);
                case BenefitType.OtherItemsClass1A: return new OtherClass1AItems(benefit);
                case BenefitType.OtherItemsNonClass1A: return new OtherNonClass1AItems(benefit);
                case BenefitType.DirectorsTax: return new DirectorTax(benefit);
                case BenefitType.TravellingAndSubsistence: return new TravellingAndSubsistence(benefit);
                case BenefitType.Entertainment: return new Entertainment(benefit);
                case BenefitType.NonQualifyingRelocationExpenses: return new NonQualifyingRelocationExpenses(benefit);
                case BenefitType.OtherExpenses: return new OtherExpenses(benefit);
                case BenefitType.BusinessTravelAllowance: return new BusinessTravelAllowance(benefit);
                case BenefitType.HomeTelephone:
                case BenefitType.MobilePhone: return new HomeTelephone(benefit);
                default: throw new ArgumentOutOfRangeException(nameof(benefit), benefit.Type, null);
            }
        }

        /// <summary>
        /// A heading and a message when the details cannot be saved, or null when they can.
        /// </summary>
        public virtual Tuple<string, string> GetValidationMessage()
        {
            return null;
        }

        /// <summary>
        /// Stamps the change; a benefit already submitted is then amended.
        /// </summary>
        public void OnSaving()
        {
            Benefit.DateUpdated = DateTime.UtcNow;
            if (Benefit.DateSubmitted.HasValue)
            {
                Benefit.IsAmended = true;
            }
        }

        public void Delete(Entities context)
        {
            foreach (BenefitProperty property in Benefit.Properties.ToList())
            {
                context.DeleteObject(property);
            }

            context.DeleteObject(Benefit);
        }

        public bool HasPaymentsInClosedPayslips()
        {
            return Benefit.Payments.Any(e => e.Payslip != null && !e.Payslip.IsOpen);
        }

        #region Properties

        private BenefitProperty GetProperty(string name)
        {
            return Benefit.Properties.FirstOrDefault(e => e.Name == name);
        }

        private BenefitProperty AddProperty(string name)
        {
            BenefitProperty property = new BenefitProperty { Name = name, Order = Benefit.Properties.Count };
            Benefit.Properties.Add(property);
            return property;
        }

        protected void AddStringProperty(string name, string value = null)
        {
            AddProperty(name).StringValue = value;
        }

        protected void AddDecimalProperty(string name, decimal? value = null)
        {
            AddProperty(name).DecimalValue = value;
        }

        protected void AddDateTimeProperty(string name, DateTime? value = null)
        {
            AddProperty(name).DateValue = value;
        }

        protected void AddBooleanProperty(string name, bool? value = null)
        {
            AddProperty(name).BooleanValue = value;
        }

        protected string GetPropertyStringValue(string name)
        {
            return GetProperty(name)?.StringValue;
        }

        protected decimal? GetPropertyDecimalValue(string name)
        {
            return GetProperty(name)?.DecimalValue;
        }

        protected DateTime? GetPropertyDateTimeValue(string name)
        {
            return GetProperty(name)?.DateValue;
        }

        protected bool GetPropertyBooleanValue(string name)
        {
            return GetProperty(name)?.BooleanValue ?? false;
        }

        protected void SetPropertyValue(string name, string value)
        {
            (GetProperty(name) ?? AddProperty(name)).StringValue = value;
        }

        protected void SetPropertyValue(string name, decimal? value)
        {
            (GetProperty(name) ?? AddProperty(name)).DecimalValue = value;
        }

        protected void SetPropertyValue(string name, DateTime? value)
        {
            (GetProperty(name) ?? AddProperty(name)).DateValue = value;
        }

        protected void SetPropertyValue(string name, bool value)
        {
            (GetProperty(name) ?? AddProperty(name)).BooleanValue = value;
        }

        /// <summary>
        /// Stores a detail through its field and the benefit's property, raising the change events;
        /// a figure or date also raises them for the cash equivalent worked out from it.
        /// </summary>
        protected void SetValue(string name, ref string field, string value)
        {
            if (field == value)
            {
                return;
            }
            OnPropertyChanging(name);
            SetPropertyValue(name, field = value);
            OnPropertyChanged(name);
        }

        protected void SetValue(string name, ref decimal? field, decimal? value)
        {
            if (field == value)
            {
                return;
            }
            OnPropertyChanging(name);
            OnPropertyChanging("CashEquivalent");
            SetPropertyValue(name, field = value);
            OnPropertyChanged(name);
            OnPropertyChanged("CashEquivalent");
        }

        protected void SetValue(string name, ref DateTime? field, DateTime? value)
        {
            if (field == value)
            {
                return;
            }
            OnPropertyChanging(name);
            OnPropertyChanging("CashEquivalent");
            SetPropertyValue(name, field = value);
            OnPropertyChanged(name);
            OnPropertyChanged("CashEquivalent");
        }

        #endregion

        #region Notification

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanging(string propertyName)
        {
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
