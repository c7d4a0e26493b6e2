/*
 * Program entry point that passes the command-line arguments unchanged to Launcher.StartEngine.
 */
using Belvovan.UK.BrightPay.Engine;

namespace UK.BrightPay.Engine.OSX
{
    internal class MainClass
    {
        public static void Main(string[] args)
        {
            Launcher.StartEngine(args);
        }
    }
}
