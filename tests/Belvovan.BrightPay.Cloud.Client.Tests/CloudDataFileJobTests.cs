using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Belvovan.BrightPay.Cloud.Client.Async;
using Belvovan.BrightPay.Cloud.Client.Models;
using Belvovan.BrightPay.Cloud.Common.Services;
using Belvovan.BrightPay.Cloud.Data;
using Belvovan.UK.BrightPay.Data;
using Xunit;

namespace Belvovan.BrightPay.Cloud.Client.Tests
{
    /// <summary>
    /// The cloud jobs of the UK program on its own data files (028 Entities as the cloud context), against
    /// the stand-in, through the client calls 005 makes.
    /// </summary>
    public class CloudDataFileJobTests
    {
        /// <summary>A new UK data file of an employer with one employee, opened as 005 opens it.</summary>
        private static Entities NewDataFile(string name, string payeReference)
        {
            string path = Path.Combine(CloudStandIn.Folder, name + ".bpuk25");
            Entities.CreateDataFile(path, new Employer { Name = name, EmployerPayeOfficeNumber = "123", EmployerPayeReferenceNumber = payeReference, Guid = Guid.NewGuid().ToString() },
                new[] { new Employee { Guid = Guid.NewGuid().ToString(), Name = "Mary", Surname = "Jones", NationalInsuranceNumber = "CD654321A", DateOfBirth = new DateTime(1990, 9, 12, 0, 0, 0, DateTimeKind.Utc) } });
            Entities entities = Entities.FromFile(path);
            entities.Initialise(false);
            return entities;
        }

        /// <summary>Signs in, links the file to a new cloud employer and saves the link, as ConnectEmployerDialog does.</summary>
        private static string SignInAndLink(CloudClient client, Entities entities)
        {
            Assert.Null(CloudStandIn.SignIn(client, CloudStandIn.Anne, CloudStandIn.AnnePassword));
            string cloudId = CloudStandIn.Link(client, entities);
            entities.Save();
            return cloudId;
        }

        /// <summary>Uploads the file, as App.SynchroniseFile and the main window's close do.</summary>
        private static void Synchronise(CloudClient client, Entities entities)
        {
            SynchroniseFailedEventArgs failure = null;
            var done = new ManualResetEventSlim();
            client.SynchronisedEmployer += (sender, args) => done.Set();
            client.SynchroniseFailed += (sender, args) => { failure = args; done.Set(); };
            client.Synchronise(entities.FilePath, entities, true);
            Assert.True(done.Wait(TimeSpan.FromSeconds(60)));
            Assert.Null(failure?.Error.Message);
        }

        [Fact]
        public void AnEmployerFileLinkedToACloudEmployerSynchronisesToIt_ByteForByte()
        {
            var client = new CloudClient();
            Entities entities = NewDataFile("Link Ltd", "LK45678");
            string cloudId = SignInAndLink(client, entities);
            Assert.True(client.IsDueSynchronisation(entities, true));

            Synchronise(client, entities);

            Assert.Equal(File.ReadAllBytes(entities.FilePath), CloudStandIn.Service.GetLatestFile(cloudId));
            Assert.False(client.IsDueSynchronisation(entities, true));
            entities.Shutdown();
        }

        [Fact]
        public void LinkingAnEmployerIsRefusedAsNoSpacesWhenTheSubscriptionHasNoFreeSpace()
        {
            var client = new CloudClient();
            Entities entities = NewDataFile("Unpaid Ltd", "UP45678");
            Assert.Null(CloudStandIn.SignIn(client, CloudStandIn.Anne, CloudStandIn.AnnePassword));
            ConnectEmployerFailedEventArgs failure = null;
            var done = new ManualResetEventSlim();
            client.ConnectedEmployer += (sender, args) => done.Set();
            client.ConnectEmployerFailed += (sender, args) => { failure = args; done.Set(); };
            client.ConnectEmployer("link", entities, null);
            Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
            entities.Shutdown();

            Assert.True(failure.IsNoSpaces);
        }

        [Fact]
        public void TheLatestBackupOfALinkedEmployerIsRestoredToANewFileThatOpens_AndIsNotDueForUploadAgain()
        {
            var client = new CloudClient();
            Entities entities = NewDataFile("Restore Ltd", "RS45678");
            string cloudId = SignInAndLink(client, entities);
            Synchronise(client, entities);
            entities.Shutdown();

            // As SessionVersionConflictDialog and App.CloudRestoreBackup do.
            var employer = new CloudEmployer { CloudId = cloudId, Name = "Restore Ltd" };
            byte[] data = null;
            var done = new ManualResetEventSlim();
            client.DownloadedBackup += (sender, args) => { data = args.Data; done.Set(); };
            client.DownloadBackupFailed += (sender, args) => done.Set();
            client.DownloadMostRecentBackup(employer, "restore");
            Assert.True(done.Wait(TimeSpan.FromSeconds(60)));
            string temporaryDataPath = Path.GetTempFileName();
            File.WriteAllBytes(temporaryDataPath, data);
            client.SetFileTimeForRestoredBackup(employer, "restore");
            string restoredPath = Path.Combine(CloudFolder.Path, "Restored Ltd.bpuk25");
            File.Copy(temporaryDataPath, restoredPath, true);

            Entities restored = Entities.FromFile(restoredPath);
            restored.Initialise(false);
            Assert.Equal("Restore Ltd", restored.Employer.Name);
            Assert.Equal(cloudId, restored.Employer.CloudId);
            Assert.False(client.IsDueSynchronisation(restored, true));
            restored.Shutdown();
        }

        [Fact]
        public void AnEmployeesLeaveRequestIsFetchedProcessedIntoTheDataFileAndCompleted()
        {
            var client = new CloudClient();
            Entities entities = NewDataFile("Requests Ltd", "RQ45678");
            string cloudId = SignInAndLink(client, entities);
            string filePath = entities.FilePath;
            Employee employee = entities.Employees.Single();
            DateTime date = new DateTime(2025, 8, 4, 0, 0, 0, DateTimeKind.Utc);
            string requestId = CloudStandIn.Service.AddRequest(cloudId, employee.Guid, PayrollRequestTypeEnum.EmployeeLeaveRequest, XmlService.ObjectToXml(new LeaveRequestData
            {
                EmployeeID = employee.Guid,
                Items = new List<LeaveRequestItem> { new LeaveRequestItem { Date = date, Type = LeaveTypes.AnnualLeave, Duration = LeaveDurations.FullDay } },
                RequestDetail = "Annual leave requested in self service"
            }));

            // As App starts the services, then the main window's CloudProcessEmployeeRequests command.
            CloudService.GetOpenPayrollsCallback = () => new List<IContext> { entities };
            Assert.Equal(CloudResult.Success, CloudService.StartServices().Result);
            for (int i = 0; i < 300 && CloudStandIn.Service.GetRequest(requestId).Status == PayrollRequestStatus.Active; i++)
            {
                Thread.Sleep(100);
                client.ProcessEmployeeRequests(entities);
            }
            CloudService.StopServices();
            entities.Shutdown();

            Assert.Equal(PayrollRequestStatus.Completed, CloudStandIn.Service.GetRequest(requestId).Status);
            Entities reopened = Entities.FromFile(filePath);
            reopened.Initialise(false);
            Day day = reopened.Employees.Single().Days.Single();
            Assert.Equal(date, day.Date);
            Assert.True(day.IsHolidayLeave);
            Assert.Equal(1m, day.NumberOfDays);
            reopened.Shutdown();
        }
    }
}
