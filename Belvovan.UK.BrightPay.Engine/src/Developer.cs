/*
 * Builds plain-text diagnostics about an application domain: its identity, base directory and
 * configuration file, every environment variable, and the name and version of each loaded
 * assembly. AppDomainInfo joins the basic section and the assembly section. Each parameterless
 * overload forwards to its counterpart with AppDomain.CurrentDomain. Nothing is cached, so each
 * call reads the domain and the environment afresh.
 */
namespace Belvovan.UK.BrightPay.Engine
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Text;

    public class Developer
    {
        public Developer()
        {
        }

        public string AppDomainInfo(AppDomain domain)
        {
            StringBuilder sb = new StringBuilder();
            // AppendLine adds one more line break after each section, whose lines already end in
            // nl, so a blank line separates the two parts.
            sb.AppendLine(this.BasicAppDomainInfo(domain));
            sb.AppendLine(this.AllAssembliesInAppDomain(domain));
            return sb.ToString();
        }

        public string AppDomainInfo()
        {
            return this.AppDomainInfo(AppDomain.CurrentDomain);
        }

        public string nl
        {
            get
            {
                return Environment.NewLine;
            }
        }

        public string Echo(string s)
        {
            return s;
        }

        public string BasicAppDomainInfo()
        {
            return this.BasicAppDomainInfo(AppDomain.CurrentDomain);
        }

        public string BasicAppDomainInfo(AppDomain domain)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("Domain name: {0}{1}", domain.FriendlyName, nl);
            sb.AppendFormat("Domain ID: {0}{1}", domain.Id, nl);
            sb.AppendFormat("Is default domain: {0}{1}", domain.IsDefaultAppDomain(), nl);
            sb.AppendFormat("Domain base directory: {0}{1}", domain.BaseDirectory, nl);
            sb.AppendFormat("Configuration file: {0}{1}", domain.SetupInformation.ConfigurationFile, nl);

            // The output includes the value of every environment variable of the process, in
            // whatever order the returned dictionary enumerates them.
            IDictionary environmentVariables = Environment.GetEnvironmentVariables();

            foreach (DictionaryEntry variable in environmentVariables)
            {
                sb.AppendFormat("Env var: {0} = {1}{2}", variable.Key, variable.Value, nl);
            }

            return sb.ToString();
        }

        public string AllAssembliesInAppDomain(AppDomain domain)
        {
            StringBuilder sb = new StringBuilder();

            Assembly[] myAssemblies = domain.GetAssemblies();
            sb.AppendFormat("Assemblies loaded in {0}{1}", domain.FriendlyName, nl);
            foreach (Assembly assembly in myAssemblies)
            {
                sb.AppendFormat("Name: {0}{1}", assembly.GetName().Name, nl);
                // Each assembly's block ends with nl followed by an extra "\n", so the blocks are
                // separated by a further line break.
                sb.AppendFormat("Version: {0}{1}\n", assembly.GetName().Version, nl);
            }

            return sb.ToString();
        }

        public string AllAssembliesInAppDomain()
        {
            return this.AllAssembliesInAppDomain(AppDomain.CurrentDomain);
        }
    }
}
