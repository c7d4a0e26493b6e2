// Starts the KashFlow stand-in (see Service.cs) on 127.0.0.1: "KashFlowService.exe [port [user password]]"
// (a free port when none is given; user "user", password "password" when none are given). It
// prints the service URL for the "KashFlow.Url" setting and runs until it is stopped.
namespace KashFlowService
{
    using System;
    using System.Threading;

    internal static class Program
    {
        private static void Main(string[] args)
        {
            var service = new Service();
            if (args.Length > 2)
            {
                service.UserName = args[1];
                service.Password = args[2];
            }
            service.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
            Console.WriteLine(service.ServiceUrl);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
