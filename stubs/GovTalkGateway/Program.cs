// Starts the Government Gateway stand-in (see Gateway.cs) on 127.0.0.1: "GovTalkGateway.exe [port]"
// (a free port when none is given). It prints the submission URL for the "GovTalk.Url" setting and
// runs until it is stopped.
namespace GovTalkGateway
{
    using System;
    using System.Threading;

    internal static class Program
    {
        private static void Main(string[] args)
        {
            var gateway = new Gateway();
            gateway.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
            Console.WriteLine(gateway.SubmissionUrl);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
