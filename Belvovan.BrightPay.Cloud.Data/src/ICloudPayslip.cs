namespace Belvovan.BrightPay.Cloud.Data
{
   /// <summary>
   ///    Marks a payslip of either jurisdiction's data model as one the cloud service handles.
   /// </summary>
   public interface ICloudPayslip
   {
   }
}
