/*
 * Opens a BrightPay data file as an Entity Framework context and prints its contents, along with
 * the loaded assemblies, to the console. LoadEntities builds the connection string that every
 * other path here uses. DumpDataFileToConsole adds and saves a department, lists departments,
 * deletes the department and saves again, then lists departments and employees. ConsoleHighlight
 * frames each section title between rule lines.
 */
namespace Belvovan.UK.BrightPay.Engine
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using Belvovan.UK.BrightPay.Data;

    public class Mechanic
    {
        private const string highlightMarkerAbove = "\n==================================\n";
        private const string highlightMarkerBelow = "\n==================================\n";

        public static Entities LoadEntities(string inputFile)
        {
            string connection = null;

            bool filebased = false;

            // filebased is fixed at false here, so the else branch is the one that builds the
            // connection string.
            if (filebased)
            {
                connection = string.Format("metadata=res://{0}/BrightPay.csdl|res://{0}/BrightPay.ssdl|res://{0}/BrightPay.msl;provider=Devart.Data.SQLite;provider connection string=\"data source={1}\"", "Belvovan.UK.BrightPay.Data", inputFile);
            }
            else
            {
                string provider = "System.Data.SQLite";
                string name = "./edmxResourcesToEmbed/BrightPay";
                // For inputFile "EngineTest.bpuk14" this gives
                // metadata=./edmxResourcesToEmbed/BrightPay.csdl|./edmxResourcesToEmbed/BrightPay.ssdl|./edmxResourcesToEmbed/BrightPay.msl;provider=System.Data.SQLite;provider
                // connection string="data source=EngineTest.bpuk14".
                connection = string.Format("metadata={0}.csdl|{0}.ssdl|{0}.msl;provider={1};provider connection string=\"data source={2}\"", name, provider, inputFile);
            }

            ConsoleHighlight("Loading Entities");

            // Each call returns a new context, so every caller works through its own connection to
            // the file.
            return new Entities(connection);
        }

        public static void DumpDataFileToConsole(string inputFile, Dictionary<string, int> options)
        {
            try
            {
                OutputAssemblyInfo();

                Entities BPData = LoadEntities(inputFile);

                Console.WriteLine("Connected to {0}", inputFile);

                Department department = new Department();
                department.Name = "Transient department";

                Console.WriteLine("\nAdding department: {0}", department.Name);

                BPData.Departments.AddObject(department);
                // This save writes the department to the data file, so the first department
                // listing includes it.
                BPData.SaveChanges();

                DumpDepartmentDataToConsole(BPData, options);

                Console.WriteLine("\nDeleting department: {0}", department.Name);

                // Delete is given the context, and the second SaveChanges removes the row. If
                // anything throws between the two saves, the department stays in the file.
                department.Delete(BPData);
                BPData.SaveChanges();

                DumpDepartmentDataToConsole(BPData, options);
                DumpEmployeeDataToConsole(BPData, options);
            }
            catch (Exception e)
            {
                // Any failure, from loading the metadata to saving, ends up here and is printed
                // rather than rethrown, so the caller carries on.
                Console.WriteLine("Exception: {0}", e.ToString());
            }
        }

        public static void DumpEmployeeDataToConsole(Entities BPData, Dictionary<string, int> options)
        {
            ConsoleHighlight("Employees");
            // The Count calls, the ToList and the foreach each enumerate the Employees set
            // separately, so the store is queried once for each of them.
            if (BPData.Employees.Count() > 0)
            {
                Console.WriteLine("{0} Employee records\n", BPData.Employees.Count());

                List<Employee> employees = BPData.Employees.ToList<Employee>();

                int numEmployees = employees.Count();
                Console.WriteLine("List {0} employee records\n", numEmployees);

                foreach (Employee employee in BPData.Employees)
                {
                    Console.WriteLine("Id: {0}", employee.Id);
                    Console.WriteLine("Title: {0}", employee.Title);
                    Console.WriteLine("Name: {0} {1} {2}", employee.Name, employee.MiddleName, employee.Surname);
                    Console.WriteLine("JobTitle: {0}", employee.JobTitle);

                    Console.WriteLine("Raw: {0}", employee);

                    Console.WriteLine("\n");
                }
            }
            else
            {
                Console.WriteLine("No employees defined");
            }
        }

        public static void DumpDepartmentDataToConsole(Entities BPData, Dictionary<string, int> options)
        {
            ConsoleHighlight("Departments");
            // Follows the same pattern as the employee listing, with its own query per Count,
            // ToList and foreach.
            if (BPData.Departments.Count() > 0)
            {
                Console.WriteLine("{0} Department records\n", BPData.Departments.Count());

                List<Department> departments = BPData.Departments.ToList<Department>();

                int numDepts = departments.Count();
                Console.WriteLine("List {0} department records\n", numDepts);

                foreach (Department department in BPData.Departments)
                {
                    Console.WriteLine("Name: {0}", department.Name);
                }
            }
            else
            {
                Console.WriteLine("No departments defined");
            }
        }

        private static void ConsoleHighlight(string value)
        {
            // Both markers start and end with "\n", so the output is a blank line, a rule line,
            // the title, a rule line, and then a blank line.
            Console.WriteLine("{0}{1}{2}", highlightMarkerAbove, value, highlightMarkerBelow);
        }

        public static void OutputAssemblyInfo()
        {
            ConsoleHighlight("Assembly info");

            Assembly assembly = null;

            assembly = Assembly.GetExecutingAssembly();
            ShowAssemblyInfo(assembly);

            // The second assembly is the one that defines DbContext, so the listing shows which
            // Entity Framework assembly was loaded alongside the engine.
            assembly = Assembly.GetAssembly(typeof(DbContext));
            ShowAssemblyInfo(assembly);
        }

        private static void ShowAssemblyInfo(Assembly assembly)
        {
            Console.WriteLine("FILE VERSION INFO:\n");
            // FileVersionInfo reads the file at assembly.Location, so this step needs an assembly
            // that was loaded from disk.
            Console.WriteLine("{0}", System.Diagnostics.FileVersionInfo.GetVersionInfo(assembly.Location).ToString());

            Console.WriteLine("ASSEMBLY VERSION INFO:\n");

            Console.WriteLine(assembly.FullName);

            Console.WriteLine("From GAC?  {0}", assembly.GlobalAssemblyCache);
            Console.WriteLine("Path:      {0}", assembly.Location);
            Console.WriteLine("Version:   {0}", assembly.GetName().Version);
            Console.WriteLine("Runtime:   {0}", assembly.ImageRuntimeVersion);

            foreach (Module module in assembly.GetModules())
            {
                Console.WriteLine("   Mod: {0}", module.Name);
            }

            Console.WriteLine();
        }
    }
}
