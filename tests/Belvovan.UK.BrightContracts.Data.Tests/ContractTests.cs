using System;
using System.Linq;
using Xunit;

namespace Belvovan.UK.BrightContracts.Data.Tests
{
    public class ContractTests : DataFile
    {
        [Fact]
        public void ANewContractIsFilledFromTheDefinitionAndOnceSignedIsCurrentAndOneAboutToExpireFlagsTheEmployee()
        {
            Entities.CreateDataFile(FilePath, NewEmployer(), new[] { new Employee { Name = "Ann", Surname = "Walsh", GenderId = GenderId.Female }, new Employee { Name = "Tom", Surname = "Hayes", GenderId = GenderId.Male } });

            using (Entities entities = Entities.FromFile(FilePath))
            {
                Employee ann = entities.Employees.Single(e => e.Name == "Ann");
                Employee tom = entities.Employees.Single(e => e.Name == "Tom");

                var permanent = new Contract(entities, ann) { JobType = "Clerk", LineManager = "Sue Byrne", CommencementDate = new DateTime(2024, 3, 4) };
                var fixedTerm = new Contract(entities, tom) { JobType = "Driver", LineManager = "Sue Byrne", FixedTermExpirationDate = DateTime.Now.AddDays(10), ContractType = "Fixed Term (Specified Term)" };
                permanent.Populate();
                fixedTerm.Populate();

                // Variables come from the contract (the employee's details, copied, and the
                // employer's defaults) or the employer; conditions keep or drop their text.
                Assert.Contains("between Example Trading Ltd (the Company) and Ann Walsh (the Employee).", permanent.ContractSections.Single(e => e.Title == "Parties").Content);
                Assert.Contains("Your place of work is 1 High Street, Leeds.", permanent.ContractSections.Single(e => e.Title == "Place of Work").Content);
                Assert.Contains("You are employed as Clerk, reporting to Sue Byrne. Your employment begins on 4 March, 2024.", permanent.ContractSections.Single(e => e.Title == "Job Title and Start Date").Content);
                Assert.DoesNotContain("fixed term", permanent.ContractSections.Single(e => e.Title == "Job Title and Start Date").Content);
                Assert.Contains(">Your employment is for a fixed term ending on " + fixedTerm.FixedTermExpirationDate.Value.ToString("d MMMM, yyyy") + ".", fixedTerm.ContractSections.Single(e => e.Title == "Job Title and Start Date").Content);
                Assert.Null(ann.CurrentContract);

                permanent.DateOfSignature = DateTime.Now.AddMinutes(-1);
                fixedTerm.DateOfSignature = DateTime.Now.AddMinutes(-1);

                Assert.Same(permanent, ann.CurrentContract);
                Assert.False(ann.IsFlagged);
                Assert.True(fixedTerm.IsExpiring);
                Assert.True(tom.IsFlagged);
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(FilePath))
            {
                // The keys given on saving reach the employees' current contracts.
                Employee tom = entities.Employees.Single(e => e.IsFlagged);
                Assert.Equal("Tom", tom.Name);
                Assert.Equal(tom.Contracts.Single().Id, tom.CurrentContractId);
                Assert.Equal(entities.Employees.Single(e => e.Name == "Ann").Contracts.Single().Id, entities.Employees.Single(e => e.Name == "Ann").CurrentContractId);
            }
        }

        [Fact]
        public void ANestedSectionOfTheDefinitionIsSavedUnderItsParent()
        {
            Entities.CreateDataFile(FilePath, NewEmployer(), new[] { new Employee { Name = "Ann", Surname = "Walsh", GenderId = GenderId.Female } });

            using (Entities entities = Entities.FromFile(FilePath))
            {
                entities.ContractSectionsDefinitions.AddObject(new ContractSectionsDefinition { Date = new DateTime(2030, 1, 1), Content = "<ContractSectionsDefinition><ContractSection Id=\"1\" Title=\"Pay\" DateLastUpdated=\"2030-01-01\"><ContractSection Id=\"2\" Title=\"Overtime\" DateLastUpdated=\"2030-01-01\"><Content>&lt;p&gt;Overtime is paid.&lt;/p&gt;</Content></ContractSection></ContractSection></ContractSectionsDefinition>" });
                entities.SaveChanges();
                new Contract(entities, entities.Employees.Single()) { JobType = "Clerk", LineManager = "Sue Byrne" }.Populate();
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(FilePath))
            {
                Assert.Equal("Pay", entities.Contracts.Single().ContractSections.Single(e => e.Title == "Overtime").ParentSection.Title);
            }
        }

        [Fact]
        public void ANewContractMadeFromAnotherTakesItsTerms()
        {
            Entities.CreateDataFile(FilePath, NewEmployer(), new[] { new Employee { Name = "Ann", Surname = "Walsh", GenderId = GenderId.Female } });

            using (Entities entities = Entities.FromFile(FilePath))
            {
                Employee ann = entities.Employees.Single();
                var original = new Contract(entities, ann) { JobType = "Clerk", IsHybridWorker = true, HybridWorkerFreeText = "Two days at home", IsCustomTermination = true, TerminationFreeText = "One month's notice", AbsenceNotificationFreeText = "Call by 9am", NormalWeeklyAdditionalDetails = "Late on Fridays" };
                var copy = new Contract(entities, ann, original);

                Assert.Equal("Clerk", copy.JobType);
                Assert.True(copy.IsHybridWorker && copy.IsCustomTermination);
                Assert.Equal(new[] { "Two days at home", "One month's notice", "Call by 9am", "Late on Fridays" }, new[] { copy.HybridWorkerFreeText, copy.TerminationFreeText, copy.AbsenceNotificationFreeText, copy.NormalWeeklyAdditionalDetails });
            }
        }
    }
}
