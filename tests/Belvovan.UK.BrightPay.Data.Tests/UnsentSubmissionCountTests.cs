using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Belvovan.UK.BrightPay.Data.Tests
{
    public class UnsentSubmissionCountTests : IDisposable
    {
        private readonly string _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + Entities.DataFileExtension);

        public void Dispose()
        {
            File.Delete(_filePath);
        }

        /// <summary>
        /// The CIS Submissions page's "Exclude from Unsent Submission Count" leaves the file's CIS
        /// submissions ready to send out of its unsent CIS count, and its RTI ones in theirs.
        /// </summary>
        [Fact]
        public void EmployerExcludedFromTheUnsentCountHasNoUnsentCisSubmissionsCounted()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Building Ltd" }, new Employee[0]);
            using (Entities entities = Entities.FromFile(_filePath))
            {
                foreach (GatewaySubmissionType type in new[] { GatewaySubmissionType.Cis300, GatewaySubmissionType.Eps })
                {
                    entities.GatewaySubmissions.AddObject(new GatewaySubmission { Type = type, Status = GatewaySubmissionStatus.ReadyToSend, DateCreated = DateTime.UtcNow });
                }

                entities.SaveChanges();
            }

            RecentFile file = RecentFile.FromFilePath(_filePath);
            Assert.Equal(new long[] { 1, 1 }, new[] { file.NumberOfUnsentCisSubmissions, file.NumberOfUnsentRtiSubmissions });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                entities.Employers.Single().IsExcludedFromUnsentSubmissionCount = true;
                entities.SaveChanges();
            }

            Assert.Equal(new long[] { 0, 1 }, new[] { file.NumberOfUnsentCisSubmissions, file.NumberOfUnsentRtiSubmissions });
        }
    }
}
