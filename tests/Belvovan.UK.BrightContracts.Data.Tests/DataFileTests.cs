using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Belvovan.UK.BrightContracts.Data;
using Xunit;

namespace Belvovan.UK.BrightContracts.Data.Tests
{
    public class DataFileTests : IDisposable
    {
        private const string Definition =
            "<ContractSections>" +
            "<ContractSection Id=\"1\" Title=\"Parties\" DateLastUpdated=\"2020-01-01\"><Content>&lt;p&gt;This contract is between &lt;variable property=\"EmployerName\" /&gt; and &lt;variable property=\"Name\" /&gt; &lt;variable property=\"Surname\" /&gt;.&lt;/p&gt;</Content></ContractSection>" +
            "<ContractSection Id=\"2\" Title=\"Empty\" DateLastUpdated=\"2020-01-01\"><Content></Content></ContractSection>" +
            "</ContractSections>";

        static DataFileTests()
        {
            // Mono has no WPF: the PresentationCore base types of the paginators come from the
            // stand-in, so that Entity Framework can load every type of the data library.
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) => new AssemblyName(args.Name).Name == "PresentationCore" ? Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(typeof(DataFileTests).Assembly.Location), "Belvovan.Stubs.PresentationCore.dll")) : null;
        }

        private readonly string _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bcuk");

        public void Dispose()
        {
            File.Delete(_filePath);
        }

        private void CreateDataFile()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd", AddressLine1 = "1 High Street", AddressLine2 = "Leeds" });
        }

        [Fact]
        public void CreatedFileIsOpenedAnEmployeeAndContractAddedSavedAndFoundOnReopening()
        {
            CreateDataFile();

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Assert.Equal("Example Trading Ltd", entities.Employer.Name);
                Assert.NotNull(entities.ContractsSettings);
                Assert.NotNull(entities.Handbook);

                var employee = new Employee { Name = "Ann", Surname = "Walsh", GenderId = GenderId.Female, CountryId = CountryId.England, DateOfBirth = new DateTime(1985, 3, 7) };
                entities.Employees.AddObject(employee);
                entities.ContractSectionsDefinitions.AddObject(new ContractSectionsDefinition { Date = new DateTime(2020, 1, 1), Content = Definition });
                entities.SaveChanges();

                var contract = new Contract(entities, employee) { JobType = "Clerk", LineManager = "Sue Byrne" };
                contract.Populate();
                Assert.True(entities.HasChanges());
                entities.SaveChanges();
                Assert.False(entities.HasChanges());
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Employee employee = entities.Employees.Single();
                Contract contract = employee.Contracts.Single();
                Assert.Equal("Ann", contract.Name);
                Assert.Equal("Example Trading Ltd", contract.EmployerName);
                Assert.Equal(GenderId.Female, contract.Gender.Id);
                // The section with no content is left out; the other has its variables filled in.
                ContractSection section = contract.ContractSections.Single();
                Assert.Equal("Parties", section.Title);
                Assert.Contains("This contract is between Example Trading Ltd and Ann Walsh.", section.Content);
            }
        }

        [Fact]
        public void ASignedContractBecomesTheEmployeesCurrentOneAndOneAboutToExpireFlagsTheEmployee()
        {
            CreateDataFile();

            using (Entities entities = Entities.FromFile(_filePath))
            {
                var ann = new Employee { Name = "Ann", Surname = "Walsh", GenderId = GenderId.Female };
                var tom = new Employee { Name = "Tom", Surname = "Hayes", GenderId = GenderId.Male };
                entities.Employees.AddObject(ann);
                entities.Employees.AddObject(tom);
                entities.ContractSectionsDefinitions.AddObject(new ContractSectionsDefinition { Date = new DateTime(2020, 1, 1), Content = Definition });
                entities.SaveChanges();

                var permanent = new Contract(entities, ann) { JobType = "Clerk", LineManager = "Sue Byrne" };
                var fixedTerm = new Contract(entities, tom) { JobType = "Driver", LineManager = "Sue Byrne", FixedTermExpirationDate = DateTime.Now.AddDays(10), ContractType = "Fixed Term (Specified Term)" };
                Assert.Null(ann.CurrentContract);

                permanent.DateOfSignature = DateTime.Now.AddMinutes(-1);
                fixedTerm.DateOfSignature = DateTime.Now.AddMinutes(-1);

                Assert.Same(permanent, ann.CurrentContract);
                Assert.False(ann.IsFlagged);
                Assert.Same(fixedTerm, tom.CurrentContract);
                Assert.True(fixedTerm.IsExpiring);
                Assert.True(tom.IsFlagged);
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                // The keys given on saving reach the employees' current contracts.
                Assert.Equal(0, entities.Employees.Count(e => !e.CurrentContractId.HasValue));
                Employee tom = entities.Employees.Single(e => e.IsFlagged);
                Assert.Equal("Tom", tom.Name);
                Assert.Equal(tom.Contracts.Single().Id, tom.CurrentContractId);
            }
        }
    }
}
