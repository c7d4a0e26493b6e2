using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Belvovan.BrightPay.Cloud.Client.Async;
using Belvovan.BrightPay.Cloud.Client.Models;
using Xunit;

namespace Belvovan.BrightPay.Cloud.Client.Tests
{
    public class CloudClientTests
    {
        static TestContext ConnectedEmployer(string cloudId)
        {
            CloudFolder.Init();
            CloudApplicationInfo.Save(new CloudApplicationInfo { CustomerID = "c1", KeyName = "key", KeySecret = "secret" });
            string file = Path.Combine(CloudFolder.Path, cloudId + ".bpuk");
            File.WriteAllText(file, "employer data");
            CloudPayrollInfo.Save(new CloudPayrollInfo { CloudPayrollID = cloudId, DbPath = file, Name = "Acme Ltd" });
            return new TestContext(cloudId, file);
        }

        [Fact]
        public void SynchronisationIsDueOnceTheFileChangedAndTheUploadPeriodPassed_OrWhenForced()
        {
            var context = ConnectedEmployer("payroll-due");
            var client = new CloudClient();
            DateTime modified = File.GetLastWriteTimeUtc(context.FilePath);

            // The first check creates the local cloud database and a status row that never uploaded.
            Assert.True(client.IsDueSynchronisation(context, false));

            var status = CloudService.GetPayrollStatusRecord("payroll-due");
            status.LastUploadFileTimestamp = modified.AddMinutes(-1);
            CloudService.UpdatePayrollStatusRecord(status);
            Assert.False(client.IsDueSynchronisation(context, false));
            Assert.True(client.IsDueSynchronisation(context, true));

            status.LastUploadFileTimestamp = modified;
            CloudService.UpdatePayrollStatusRecord(status);
            Assert.False(client.IsDueSynchronisation(context, true));
        }

        [Fact]
        public void AutomaticSyncIsSuppressedOnceTheEditSessionWasClosedByAnotherUser()
        {
            var context = ConnectedEmployer("payroll-session");
            var client = new CloudClient();
            Assert.False(client.IsSuppressingAutomaticSync(context));

            EditSessionData.SaveEditSession(new EditSessionData
            {
                CloudPayrollID = "payroll-session",
                SessionID = "s1",
                State = PayrollEditSessionStateEnum.SessionForciblyClosed,
                OtherSessionInfo = new PayrollEditSessionInfo { Username = "jane.doe@mail.example" }
            });
            Assert.True(client.IsSuppressingAutomaticSync(context));
        }

        [Fact]
        public void OneOffSyncOfAnEmployerNotLinkedOnThisComputerFailsAndDisposesItsContext()
        {
            ConnectedEmployer("payroll-linked");
            var context = new TestContext("payroll-not-linked", Path.Combine(CloudFolder.Path, "payroll-linked.bpuk"));
            var client = new CloudClient();
            SynchroniseFailedEventArgs failure = null;
            client.SynchroniseFailed += (sender, args) => failure = args;
            var disposed = new ManualResetEventSlim();

            SynchronisationHelper.OneOffSync(client, () => context, c => disposed.Set());

            Assert.True(disposed.Wait(TimeSpan.FromSeconds(30)));
            Assert.Equal(CloudResult.CloudIdentifierNotValid, failure.Error.Result);
        }

        [Fact]
        public void BackupsAreListedUnderTheirDateBands()
        {
            DateTime today = DateTime.UtcNow.Date;
            var backups = new List<Backup>
            {
                new Backup("v1", today.AddHours(1)),
                new Backup("v2", today.AddDays(-3)),
                new Backup("v3", today.AddYears(-2)),
            };

            var list = CloudUI.BackupsOrderedByDate(backups);

            Assert.Equal(new[] { "Today", "v1", "In the last week", "v2", "Older backups", "v3" },
                list.Select(o => o is BackupSet ? ((BackupSet)o).Name : ((Backup)o).VersionId).ToArray());
        }
    }
}
