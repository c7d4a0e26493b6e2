namespace Belvovan.UK.BrightPay
{
    /// <summary>
    /// The program's name as its dialogs title themselves.
    /// </summary>
    public static class BrightPayApplication
    {
        public const string ProductTitle = "BrightPay 2025/26";
    }
}
