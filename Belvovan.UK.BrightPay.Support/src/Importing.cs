/*
 * Creates an importer from a class name by finding the type in the assembly that holds
 * BrightPayImporter and instantiating it.
 */
using System;
using System.Reflection;
using Belvovan.UK.BrightPay.Data.Importing;
using Belvovan.UK.BrightPay.Importing;

namespace Belvovan.UK.BrightPay.Support
{
    public static class Importing
    {
        public static IImporter CreateImporterInstance(string importerClassName)
        {
            Assembly assembly = typeof(BrightPayImporter).Assembly;
            // A name with a dot past its second character is taken as full; otherwise
            // "CsvImporter" becomes "Belvovan.UK.BrightPay.Importing.CsvImporter".
            Type type = assembly.GetType((importerClassName.IndexOf('.') > 1) ? importerClassName : "Belvovan.UK.BrightPay.Importing." + importerClassName);
            if (type == null)
            {
                throw new NullReferenceException("Type name does not exist in assembly.");
            }
            return (IImporter)Activator.CreateInstance(type);
        }
    }
}
