using System;
using System.IO;
using System.Reflection;

namespace Belvovan.UK.BrightContracts.Data.Tests
{
    /// <summary>
    /// A data file in the temporary folder, deleted after each test.
    /// </summary>
    public abstract class DataFile : IDisposable
    {
        static DataFile()
        {
            // Mono has no WPF: the PresentationCore base types of the paginators come from the
            // stand-in, so that Entity Framework can load every type of the data library.
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) => new AssemblyName(args.Name).Name == "PresentationCore" ? Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(typeof(DataFile).Assembly.Location), "Belvovan.Stubs.PresentationCore.dll")) : null;
        }

        protected readonly string FilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bcuk");

        public void Dispose()
        {
            File.Delete(FilePath);
        }

        protected static Employer NewEmployer()
        {
            return new Employer { Name = "Example Trading Ltd", AddressLine1 = "1 High Street", AddressLine2 = "Leeds" };
        }
    }
}
