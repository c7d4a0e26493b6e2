using System;
using System.Globalization;
using System.Linq;
using System.Xml;
using Xunit;

namespace Belvovan.UK.BrightContracts.Data.Tests
{
    public class NewDataFileTests : DataFile
    {
        [Fact]
        public void ANewFileOpensWithTheEmployerItsEmployeesAndTheShippedDefinitions()
        {
            var employees = new[]
                {
                    new Employee { Name = "Ann", Surname = "Walsh", GenderId = GenderId.Female, CountryId = CountryId.England },
                    new Employee { Name = "Tom", Surname = "Hayes", GenderId = GenderId.Male, CountryId = CountryId.Wales }
                };

            Entities.CreateDataFile(FilePath, NewEmployer(), employees);

            using (Entities entities = Entities.FromFile(FilePath))
            {
                Assert.Equal("Example Trading Ltd", entities.Employer.Name);
                Assert.Equal(new[] { "Ann", "Tom" }, entities.Employees.OrderBy(e => e.Name).ToList().Select(e => e.Name));
                Assert.NotNull(entities.ContractsSettings);

                // The definition row a new contract takes, dated by the first timestamp in its text.
                ContractSectionsDefinition definition = entities.ContractSectionsDefinitions.Single();
                Assert.Equal(new DateTime(2024, 1, 1), definition.Date);
                var content = new XmlDocument();
                content.LoadXml(definition.Content);
                Assert.NotEmpty(content.DocumentElement.SelectNodes("ContractSection"));

                // The roots and the dated handbook definition the update checks read.
                var handbookDefinition = new XmlDocument();
                handbookDefinition.LoadXml(entities.Employer.HandbookSectionsDefinition);
                Assert.Equal("HandbookSectionsDefinition", handbookDefinition.DocumentElement.Name);
                Assert.Equal(new DateTime(2024, 1, 1), DateTime.ParseExact(handbookDefinition.DocumentElement.GetAttribute("Date"), "s", CultureInfo.InvariantCulture));
                var privacyPolicyDefinition = new XmlDocument();
                privacyPolicyDefinition.LoadXml(entities.Employer.PrivacyPolicySectionsDefinition);
                Assert.Equal("PrivacyPolicySectionsDefinition", privacyPolicyDefinition.DocumentElement.Name);
            }
        }
    }
}
