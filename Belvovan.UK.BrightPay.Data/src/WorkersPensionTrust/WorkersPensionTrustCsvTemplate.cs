namespace Belvovan.UK.BrightPay.Data.WorkersPensionTrust
{
   /// <summary>
   /// CSV templates supported by Workers Pension Trust
   /// </summary>
   public enum WorkersPensionTrustCsvTemplate
   {
      /// <summary>
      /// Template used by BrightPay Payroll before October 2020
      /// </summary>
      PreOctober2020,
      /// <summary>
      /// Template used by BrightPay Payroll since October 2020
      /// </summary>
      October2020
   }
}
