// Remakes 011's EngineTest.bpuk14 (an employer, two employees and a department) with Entities.CreateDataFile,
// after the model changed (see ModelWriter.cs). Build and run from Belvovan.UK.BrightPay.Data after "dotnet build":
//   (cd bin/Debug && mcs -r:Belvovan.UK.BrightPay.Data.dll -r:Belvovan.BrightPay.Cloud.Data.dll -r:Belvovan.Utilities.dll -r:EntityFramework.dll \
//      -r:System.Data.Entity.dll ../../tools/EngineTestFile.cs -out:EngineTestFile.exe \
//    && cp ../../../tests/Belvovan.UK.BrightPay.Data.Tests/App.config EngineTestFile.exe.config \
//    && mono EngineTestFile.exe ../../../UK.BrightPay.Engine.OSX/EngineTest.bpuk14)
using System;
using Belvovan.UK.BrightPay.Data;

internal static class EngineTestFile
{
    private static void Main(string[] args)
    {
        Entities.CreateDataFile(args[0],
            new Employer { Name = "Engine Test Ltd", AddressLine1 = "1 High Street", PostCode = "AB1 2CD", EmployerPayeOfficeNumber = "123", EmployerPayeReferenceNumber = "AB45678", AccountsOfficeReference = "123PA00012345", Guid = "e652422e-cef8-4c07-bcf2-b5e30c0d043b" },
            new[]
            {
                new Employee { Guid = "d6e6e0d2-39b1-4f3a-8d76-274d6f7e327b", Title = "Mr", Name = "John", MiddleName = "Paul", Surname = "Smith", WorksNumber = "1", NationalInsuranceNumber = "AB123456C", DateOfBirth = new DateTime(1980, 5, 1, 0, 0, 0, DateTimeKind.Utc), JobTitle = "Manager" },
                new Employee { Guid = "4d0ed5ec-262f-4263-8404-ee0cc9a841d1", Title = "Ms", Name = "Mary", Surname = "Jones", WorksNumber = "2", NationalInsuranceNumber = "CD654321A", DateOfBirth = new DateTime(1990, 9, 12, 0, 0, 0, DateTimeKind.Utc), JobTitle = "Clerk" },
            },
            new[] { new Department { Name = "Sales" } });
    }
}
