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
