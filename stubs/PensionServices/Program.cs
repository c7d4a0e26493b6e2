// Starts the pension web-service stand-ins (see Services.cs) on 127.0.0.1: "PensionServices.exe [port]" (8752, the
// port 005's app.config names, when none is given). It prints the address for each setting (Tpr.Url, Aviva.Url, SmartPension.Url, Nest.Url) and
// runs until it is stopped. Its registered data: PAYE reference 123/AB45678 (staging date 2014-03-01), API key
// "YOUR_TPR_API_KEY", Smart Pension company "1001", NEST employer "EMP123" with login "nestuser"/"nestpass".
namespace PensionServices
{
    using System;
    using System.Threading;

    internal static class Program
    {
        private static void Main(string[] args)
        {
            var services = new Services();
            services.Tpr.StagingDates["123/AB45678"] = new DateTime(2014, 3, 1);
            services.SmartPension.CompanyIds.Add("1001");
            services.Nest.Employers["EMP123"] = new NestService.Employer { UserId = "nestuser", Password = "nestpass", Groups = { "Staff" }, PaymentSources = { "Monthly" } };
            services.Start(args.Length > 0 ? int.Parse(args[0]) : 8752);
            Console.WriteLine("Tpr.Url=" + services.TprUrl);
            Console.WriteLine("Aviva.Url=" + services.AvivaUrl);
            Console.WriteLine("SmartPension.Url=" + services.SmartPensionUrl);
            Console.WriteLine("Nest.Url=" + services.NestUrl);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
