using System.Reflection;
using System.Runtime.CompilerServices;

// General Information about an assembly is controlled through the following
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AssemblyTitle("Belvovan.UK.BrightPay.Importing")]
[assembly: AssemblyDescription("Belvovan Software Ltd")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Belvovan Software")]
[assembly: AssemblyProduct("Belvovan.UK.Payroll.Importing")]
[assembly: AssemblyCopyright("Belvovan Software Ltd Copyright © 2000-2008")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// Version information for an assembly consists of the following four values:
//
//      Major Version
//      Minor Version 
//      Build Number
//      Revision
[assembly: AssemblyVersion("25.6.0.0")]
[assembly: AssemblyFileVersion("25.6.0.0")]
