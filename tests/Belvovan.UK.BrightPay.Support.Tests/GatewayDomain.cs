using System;
using System.IO;
using System.Reflection;

namespace Belvovan.UK.BrightPay.Support.Tests
{
    /// <summary>
    /// Runs a static method of the tests in an application domain whose configuration file points
    /// the GovTalk.Url setting at the gateway stand-in, as the program's own setting would. The domain
    /// is not unloaded: the web requests leave timers of their connections in it. The UK data tests
    /// build this file too.
    /// </summary>
    public class GatewayDomain : MarshalByRefObject
    {
        public static object Run(string submissionUrl, Type type, string methodName, params object[] args)
        {
            string configurationFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".config");
            File.WriteAllText(configurationFile, File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile).Replace("http://127.0.0.1:8731/submission", submissionUrl));
            AppDomain domain = AppDomain.CreateDomain("Gateway", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = configurationFile });
            try
            {
                var runner = (GatewayDomain)domain.CreateInstanceAndUnwrap(typeof(GatewayDomain).Assembly.FullName, typeof(GatewayDomain).FullName);
                return runner.Invoke(type.AssemblyQualifiedName, methodName, args);
            }
            finally
            {
                File.Delete(configurationFile);
            }
        }

        public object Invoke(string typeName, string methodName, object[] args)
        {
            return Type.GetType(typeName).GetMethod(methodName, BindingFlags.Public | BindingFlags.Static).Invoke(null, args);
        }
    }
}
