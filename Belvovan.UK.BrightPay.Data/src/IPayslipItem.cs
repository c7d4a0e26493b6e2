namespace Belvovan.UK.BrightPay.Data
{
    public interface IPayslipItem : IEntity
    {
        /// <summary>
        /// PayslipId is nullable, so an item may have no payslip (a subcontractor payslip's item).
        /// </summary>
        long? PayslipId { get; set; }
        Payslip Payslip { get; set; }
        int Order { get; set; }
        bool IsChanged();
        void OnChanged();
    }
}
