// Starts the vendor service stand-in (see Service.cs) on 127.0.0.1: "VendorService.exe [port [secret [idp-port]]]"
// (a free port when none is given; the secret the client signs its token requests with, "secret" when
// none is given; the identity provider's port, the same as the service's when none is given). It prints
// the base URL for the "vendor_base_url" setting and the identity provider's for "vendor_identity_provider",
// and runs until it is stopped.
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
            service.Start(args.Length > 0 ? int.Parse(args[0]) : 0, args.Length > 2 ? int.Parse(args[2]) : -1);
            Console.WriteLine(service.BaseUrl);
            Console.WriteLine(service.IdentityProviderUrl);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
