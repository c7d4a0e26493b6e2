using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Xunit;

namespace Belvovan.UK.BrightContracts.Data.Tests
{
    public class NewEmployerFileTests : DataFile
    {
        [Fact]
        public void AFileMadeForANamedEmployerGainsAnEmployeeWhoseContractIsMadeAndSignedAndWhoLeavesTheListOnceDeleted()
        {
            // As 026's start makes a new file: the employer's name, and no address.
            Entities.CreateDataFile(FilePath, new Employer { Name = "Example Trading Ltd", AddressLine1 = string.Empty, AddressLine2 = string.Empty });

            using (Entities entities = Entities.FromFile(FilePath))
            {
                // The employees list follows these two events.
                var added = new List<Employee>();
                var removed = new List<object>();
                entities.AddedEmployee += (s, a) => added.Add(a.Item);
                entities.ObjectStateManager.ObjectStateManagerChanged += (s, a) => { if (a.Action == CollectionChangeAction.Remove) removed.Add(a.Element); };

                // New employee.
                var employee = new Employee { Name = "New", Surname = "Employee", GenderId = GenderId.PreferNot };
                entities.Employees.AddObject(employee);
                employee.UpdateIsFlagged();
                entities.SaveChanges();
                Assert.Equal(new[] { employee }, added);
                Assert.True(employee.IsFlagged);

                // New contract (the job and line manager asked), from the definition the new file
                // holds, then signed.
                var contract = new Contract(entities, employee) { JobType = "Clerk", LineManager = "Sue Byrne" };
                contract.Populate();
                entities.SaveChanges();
                Assert.NotEmpty(contract.ContractSections);
                Assert.Contains("Example Trading Ltd", contract.ContractSections.Single(e => e.Title == "Parties").Content);

                contract.DateOfSignature = DateTime.Now;
                entities.SaveChanges();
                Assert.Same(contract, employee.CurrentContract);
                Assert.False(employee.IsFlagged);

                // Delete employee.
                employee.Delete(entities);
                entities.SaveChanges();
                Assert.Contains(employee, removed);
            }
        }
    }
}
