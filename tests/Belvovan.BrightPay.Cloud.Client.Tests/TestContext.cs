using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using Belvovan.BrightPay.Cloud.Client;
using Belvovan.BrightPay.Cloud.Client.Models;
using Belvovan.BrightPay.Cloud.Data;

namespace Belvovan.BrightPay.Cloud.Client.Tests
{
    /// <summary>
    /// Points the cloud folders at a fresh temporary folder and gives an open employer file.
    /// </summary>
    public static class CloudFolder
    {
        public static readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "cloud-client-tests-" + Guid.NewGuid().ToString("N"));

        static CloudFolder()
        {
            MacInfo.ApplicationSupportFolder = Path;
            CloudContext.JurisdictionCode = "UK";
            // The version is read from the entry assembly, which the test host does not have.
            typeof(VersionConstants).GetField("_BrightPayVersion", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "5.0.0.0");
        }

        public static void Init() { }
    }

    class TestContext : IContext
    {
        public TestContext(string cloudId, string filePath)
        {
            Employer = new TestEmployer { CloudId = cloudId };
            FilePath = filePath;
        }

        public string FilePath { get; private set; }
        public int YearEnding { get { return 2026; } }
        public IEmployer Employer { get; private set; }
        public IEnumerable<IEmployee> Employees { get { return new IEmployee[0]; } }
        public bool IsSaveable() { return true; }
        public void Save() { }
        public void Revert() { }
        public string CreateSnapshot(string path) { throw new NotSupportedException(); }
        public Dictionary<DateTime, List<string>> GetPayslipAvailability(DateTime availabilityThreshold) { return null; }
        public Dictionary<DateTime, List<string>> GetAeEnrolledLetterAvailability(DateTime availabilityThreshold) { return null; }
        public Dictionary<DateTime, List<string>> GetAePostPonedLetterAvailability(DateTime availabilityThreshold) { return null; }
        public Dictionary<DateTime, List<string>> GetAeAlreadyEnrolledLetterAvailability(DateTime availabilityThreshold) { return null; }
        public Dictionary<DateTime, List<string>> GetAeOptInJoinLetterAvailability(DateTime availabilityThreshold) { return null; }
    }

    class TestEmployer : IEmployer
    {
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;
        public string Guid { get { return "employer"; } }
        public string Name { get { return "Acme Ltd"; } }
        public string CloudId { get; set; }
        public long CloudRequestSequence { get; set; }
        public CloudDocumentAvailability CloudPayslipAvailability { get; set; }
        public int CloudPayslipAvailabilityDay { get; set; }
        public string CloudPayslipAvailabilityTime { get; set; }
        public string FinalisedTo { get { return null; } }
        public void ProcessPadRequest(IContext context, ClientPadRequestModel padRequest) { }
    }
}
