using System;
using System.Data.Entity;
using System.IO;
using System.Reflection;
using System.Threading;
using Belvovan.BrightPay.Cloud.Client.Async;
using Belvovan.BrightPay.Cloud.Client.Models;
using Belvovan.BrightPay.Cloud.Common.Services;
using Belvovan.BrightPay.Cloud.Data;
using Xunit;

// The cloud tests share this computer's one sign-in and cloud folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Belvovan.BrightPay.Cloud.Client.Tests
{
    /// <summary>
    /// The cloud stand-in (stubs/CloudService) on a free port, named by the host-properties file the
    /// test's app.config names; two users of one account.
    /// </summary>
    public static class CloudStandIn
    {
        public const string Anne = "anne@payroll.example", AnnePassword = "anne-password";
        public const string Ben = "ben@payroll.example", BenPassword = "ben-password";
        public static readonly global::CloudService.Service Service = new global::CloudService.Service();

        static CloudStandIn()
        {
            // As the program's start: the Entity Framework settings of the app.config, before any data file opens.
            DbConfiguration.LoadConfiguration(typeof(CloudStandIn).Assembly);
            CloudFolder.Init();
            Service.AddUser(Anne, AnnePassword, "Anne Smith");
            Service.AddUser(Ben, BenPassword, "Ben Jones");
            Service.Start(0);
            XmlService.SaveObject(new HostProperties { HostName = Service.Host, HostActions = { new HostAction { ActionName = "ClientMethod", ActionResource = "api/client" } } }, "cloud-host-tests.xml", false);
            typeof(BrightPayCloudClient).GetField("_hostProperties", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>The folder of the tests' data files.</summary>
        public static string Folder => Directory.CreateDirectory(CloudFolder.Path).FullName;

        /// <summary>Signs in through the client, as the link dialog does; null on success.</summary>
        public static SignInFailedEventArgs SignIn(CloudClient client, string username, string password)
        {
            SignInFailedEventArgs failure = null;
            var done = new ManualResetEventSlim();
            client.SignedIn += (sender, args) => done.Set();
            client.SignInFailed += (sender, args) => { failure = args; done.Set(); };
            client.SignIn(username, password);
            Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
            return failure;
        }

        /// <summary>Links the context's employer to a new cloud employer, as the link dialog does, after the
        /// account's subscription is given a space for it.</summary>
        public static string Link(CloudClient client, IContext context)
        {
            Service.AddEmployerSpaces(1);
            string cloudId = null;
            var done = new ManualResetEventSlim();
            client.ConnectedEmployer += (sender, args) => { cloudId = args.CloudId; done.Set(); };
            client.ConnectEmployerFailed += (sender, args) => done.Set();
            client.ConnectEmployer("link", context, null);
            Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
            context.Employer.CloudId = cloudId;
            return cloudId;
        }
    }

    public class CloudJobTests
    {
        [Fact]
        public void SigningInStoresTheServiceKey_AndAWrongPasswordIsRefusedWithTheServiceMessage()
        {
            var client = new CloudClient();

            SignInFailedEventArgs failure = CloudStandIn.SignIn(client, CloudStandIn.Anne, "not-her-password");
            Assert.Equal(CloudResult.InvalidCredentials, failure.Error.Result);
            Assert.Equal("The email address or password you entered is incorrect.", failure.Error.Message);

            Assert.Null(CloudStandIn.SignIn(client, CloudStandIn.Anne, CloudStandIn.AnnePassword));
            Assert.True(client.IsSignedIn);
            ValidateApplicationConnectionOutput signedIn = CloudService.ValidateApplicationConnection();
            Assert.Equal(CloudResult.Success, signedIn.Result);
            Assert.Equal("Anne Smith", signedIn.DisplayName);
        }

        [Fact]
        public void ASecondUsersOpenEditSessionIsReportedToTheFirst()
        {
            var client = new CloudClient();
            Assert.Null(CloudStandIn.SignIn(client, CloudStandIn.Ben, CloudStandIn.BenPassword));
            var context = new TestContext(null, Path.Combine(CloudFolder.Path, "session-ltd.bpuk"));
            string cloudId = CloudStandIn.Link(client, context);
            Assert.Equal(CloudResult.Success, CloudService.OpenPayrollEditSession(new ClientOpenPayrollEditSessionInput { CloudPayrollID = cloudId }).Result);

            Assert.Null(CloudStandIn.SignIn(client, CloudStandIn.Anne, CloudStandIn.AnnePassword));
            ClientOpenPayrollEditSessionOutput output = CloudService.OpenPayrollEditSession(new ClientOpenPayrollEditSessionInput { CloudPayrollID = cloudId });

            Assert.Equal(CloudResult.PayrollEditSessionInProgress, output.Result);
            Assert.Equal("Ben Jones", new ConnectSessionInfo(output.CurrentSessionInfo).UserDisplayName);
        }
    }
}
