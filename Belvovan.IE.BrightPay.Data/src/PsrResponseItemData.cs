namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// One line of a payroll submission response for one employee: the result ("Accepted" or another) and,
    /// when not accepted, the error or warning code and description.
    /// </summary>
    public class PsrResponseItemData
    {
        public Employee Employee { get; set; }
        public string Result { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
    }
}
