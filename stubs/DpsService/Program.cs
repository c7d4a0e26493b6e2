// Starts the HMRC data provisioning service stand-in (see Service.cs) on 127.0.0.1: "DpsService.exe [port]"
// (a free port when none is given). It prints the URL for the "Dps.Url" setting and runs until it is stopped.
namespace DpsService
{
    using System;
    using System.Threading;

    internal static class Program
    {
        private static void Main(string[] args)
        {
            var service = new Service();
            service.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
            Console.WriteLine(service.ServiceUrl);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
