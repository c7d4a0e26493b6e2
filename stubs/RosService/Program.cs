// Starts the ROS stand-in (see Service.cs) on 127.0.0.1: "RosService.exe [port]" (a free port when
// none is given). It prints the base URL for the "Ros.Url" setting and runs until it is stopped.
namespace RosService
{
    using System;
    using System.Threading;

    internal static class Program
    {
        private static void Main(string[] args)
        {
            var service = new Service();
            service.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
            Console.WriteLine(service.BaseUrl);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
