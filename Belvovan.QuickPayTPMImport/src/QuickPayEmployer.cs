/*
 * Holds one employer's name with the paths of its company file and matching employee file, as
 * GetEmployers found them.
 */
namespace Belvovan.QuickPayTPMImport
{
    public class QuickPayEmployer
    {
        public string Name { get; set; }
        public string Path { get; set; }
        public string EmployeeFilePath { get; set; }

        public QuickPayEmployer(string name, string companyFilePath, string employeeFilePath)
        {
            Name = name;
            Path = companyFilePath;
            EmployeeFilePath = employeeFilePath;
        }
    }
}
