using System;
using System.IO;
using System.Linq;
using Belvovan.UK.BrightPay.Data;
using Xunit;

namespace Belvovan.UK.BrightPay.Data.Tests
{
    public class DataFileTests : IDisposable
    {
        private readonly string _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + Entities.DataFileExtension);

        public void Dispose()
        {
            File.Delete(_filePath);
        }

        [Fact]
        public void CreatedFileIsOpenedAnEmployeeAddedSavedAndFoundOnReopening()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd" }, new[] { new Department { Name = "Sales" } });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Assert.Equal("Example Trading Ltd", entities.Employer.Name);
                Assert.Equal(_filePath, entities.FilePath);
                entities.Employees.AddObject(new Employee { Name = "Ann", Surname = "Walsh", JobTitle = "Clerk", DateOfBirth = new DateTime(1985, 3, 7, 0, 0, 0, DateTimeKind.Utc) });
                Assert.True(entities.HasChanges());
                entities.SaveChanges();
                Assert.False(entities.HasChanges());
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Employee employee = entities.Employees.Single();
                Assert.Equal("Ann Walsh", employee.FullName);
                Assert.Equal("Clerk", employee.JobTitle);
                Assert.Equal(new DateTime(1985, 3, 7), employee.DateOfBirth);
                Assert.Equal("Sales", entities.Departments.Single().Name);
            }
        }

        [Fact]
        public void RevertAllChangesDropsUnsavedAdditionsEditsAndDeletions()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd" }, new[] { new Employee { Name = "Ann", Surname = "Walsh" } }, new[] { new Department { Name = "Sales" } });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                entities.Employees.Single().Surname = "Byrne";
                entities.DeleteObject(entities.Departments.Single());
                entities.Employees.AddObject(new Employee { Name = "Tom", Surname = "Hayes" });

                entities.RevertAllChanges();

                Assert.False(entities.HasChanges());
                Assert.Equal("Walsh", entities.Employees.Single().Surname);
                Assert.Single(entities.Local<Department>());
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Assert.Equal("Walsh", entities.Employees.Single().Surname);
                Assert.Equal("Sales", entities.Departments.Single().Name);
            }
        }

        [Fact]
        public void OpeningAMissingFileFailsInsteadOfCreatingIt()
        {
            using (Entities entities = Entities.FromFile(_filePath))
            {
                Assert.ThrowsAny<Exception>(() => entities.Employees.Count());
            }

            Assert.False(File.Exists(_filePath));
        }
    }
}
