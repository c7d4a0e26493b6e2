namespace Belvovan.UK.BrightPay.Data
{
    public interface IEmployeeItem : IEntity
    {
        /// <summary>
        /// Links the item to an Employee.
        /// </summary>
        Employee Employee { get; set; }
    }
}
