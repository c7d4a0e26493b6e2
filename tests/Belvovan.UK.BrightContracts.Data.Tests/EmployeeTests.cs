using System;
using System.Linq;
using Xunit;

namespace Belvovan.UK.BrightContracts.Data.Tests
{
    public class EmployeeTests : DataFile
    {
        [Fact]
        public void DeletingAnEmployeeDeletesTheirCurrentContractAndDetails()
        {
            var ann = new Employee { Name = "Ann", Surname = "Walsh", GenderId = GenderId.Female };
            ann.PhoneNumbers.Add(new PhoneNumber { Value = "0113 496 0000", IsPrimary = true });
            Entities.CreateDataFile(FilePath, NewEmployer(), new[] { ann });

            using (Entities entities = Entities.FromFile(FilePath))
            {
                Employee employee = entities.Employees.Single();
                var contract = new Contract(entities, employee) { JobType = "Clerk", LineManager = "Sue Byrne" };
                contract.Populate();
                contract.DateOfSignature = DateTime.Now.AddMinutes(-1);
                entities.SaveChanges();
                Assert.Same(contract, employee.CurrentContract);

                employee.Delete(entities);
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(FilePath))
            {
                Assert.Empty(entities.Employees);
                Assert.Empty(entities.Contracts);
                Assert.Empty(entities.CreateObjectSet<PhoneNumber>("PhoneNumbers"));
            }
        }
    }
}
