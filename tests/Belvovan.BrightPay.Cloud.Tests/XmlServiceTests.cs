using System;
using System.IO;
using Belvovan.BrightPay.Cloud.Client.Models;
using Belvovan.BrightPay.Cloud.Common.Services;
using Xunit;

namespace Belvovan.BrightPay.Cloud.Tests
{
    public class XmlServiceTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "cloudtests_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        [Fact]
        public void SaveWithEncryptionAndLoadBack()
        {
            // The folder does not exist yet: saving creates it.
            string path = Path.Combine(folder, "info", "payroll.cloudinfo");
            var item = new ClientPayrollRequestItem
            {
                RequestID = "R-1",
                EmployeeID = "E-7",
                Type = PayrollRequestTypeEnum.EmployeeLeaveRequest,
                Status = PayrollRequestStatus.Pending,
                Data = "<leave days=\"2\" />",
                Timestamp = new DateTime(2026, 3, 4, 5, 6, 7),
                Sequence = 42
            };

            XmlService.SaveObject(item, path, true);

            string stored = File.ReadAllText(path);
            Assert.DoesNotContain("R-1", stored);
            Assert.DoesNotContain("<", stored);

            var loaded = XmlService.LoadObject<ClientPayrollRequestItem>(path, true);
            Assert.Equal("R-1", loaded.RequestID);
            Assert.Equal("E-7", loaded.EmployeeID);
            Assert.Equal(PayrollRequestTypeEnum.RequestLeave, loaded.Type);
            Assert.Equal(PayrollRequestStatus.Active, loaded.Status);
            Assert.Equal("<leave days=\"2\" />", loaded.Data);
            Assert.Equal(new DateTime(2026, 3, 4, 5, 6, 7), loaded.Timestamp);
            Assert.Equal(42, loaded.Sequence);
        }

        [Fact]
        public void SavingOverALongerFileLeavesNoneOfItBehind()
        {
            string path = Path.Combine(folder, "payroll.cloudinfo");
            XmlService.SaveObject(new ClientPayrollRequestItem { RequestID = "R-1", Type = PayrollRequestTypeEnum.ResetPassword, Data = new string('x', 2000) }, path, true);

            XmlService.SaveObject(new ClientPayrollRequestItem { RequestID = "R-2", Type = PayrollRequestTypeEnum.ResetPassword }, path, true);

            var loaded = XmlService.LoadObject<ClientPayrollRequestItem>(path, true);
            Assert.Equal("R-2", loaded.RequestID);
            Assert.Null(loaded.Data);
        }

        [Fact]
        public void SavingAnUnserializableObjectKeepsTheSavedFile()
        {
            string path = Path.Combine(folder, "payroll.cloudinfo");
            XmlService.SaveObject(new ClientPayrollRequestItem { RequestID = "R-1", Type = PayrollRequestTypeEnum.ResetPassword }, path, true);

            Assert.ThrowsAny<Exception>(() => XmlService.SaveObject(new System.Collections.Generic.Dictionary<string, string>(), path, true));

            Assert.Equal("R-1", XmlService.LoadObject<ClientPayrollRequestItem>(path, true).RequestID);
        }
    }
}
