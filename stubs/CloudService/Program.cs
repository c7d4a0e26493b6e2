// Starts the BrightPay Connect stand-in (see Service.cs) on 127.0.0.1:
// "CloudService.exe [port] [email:password[:display name] ...]" (port 8088, the one 005's cloud-host.xml
// names, when none is given). Each email:password is a user of the one account it holds; its subscription
// is unpaid, with no space for an employer, so linking one is refused. It prints the host for the HostName
// of the cloud host-properties file and runs until it is stopped.
namespace CloudService
{
    using System;
    using System.Linq;
    using System.Threading;

    internal static class Program
    {
        private static void Main(string[] args)
        {
            int port;
            bool hasPort = args.Length > 0 && int.TryParse(args[0], out port);
            var service = new Service();
            foreach (string user in args.Skip(hasPort ? 1 : 0))
            {
                string[] parts = user.Split(new[] { ':' }, 3);
                service.AddUser(parts[0], parts.Length > 1 ? parts[1] : string.Empty, parts.Length > 2 ? parts[2] : parts[0]);
            }

            service.Start(hasPort ? int.Parse(args[0]) : 8088);
            Console.WriteLine(service.Host);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
