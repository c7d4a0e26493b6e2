// Starts the vendor service stand-in (see Service.cs) on 127.0.0.1: "VendorService.exe [port [secret]]"
// (a free port when none is given; the secret the client signs its token requests with, "secret" when
// none is given). It prints the base URL for the "vendor_base_url" setting and runs until it is stopped.
namespace VendorService
{
    using System;
    using System.Threading;

    internal static class Program
    {
        private static void Main(string[] args)
        {
            var service = new Service();
            if (args.Length > 1)
            {
                service.Secret = args[1];
            }
            service.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
            Console.WriteLine(service.BaseUrl);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
