using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using GovTalkGateway;
using Xunit;

namespace UK.BrightPay.Engine.OSX.Tests
{
    /// <summary>
    /// Runs the engine as a user does, "mono UK.BrightPay.Engine.OSX.exe ..." from a copy of its
    /// folder, and reads what it prints.
    /// </summary>
    public class EngineJobTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "engine-" + Guid.NewGuid().ToString("N"));

        public EngineJobTests()
        {
            string engineFolder = Path.GetDirectoryName(typeof(Belvovan.UK.BrightPay.Engine.Launcher).Assembly.Location);
            foreach (string file in Directory.GetFiles(engineFolder, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(_folder, file.Substring(engineFolder.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }

            File.Copy(Path.Combine(engineFolder, "app.engine.config"), Path.Combine(_folder, "UK.BrightPay.Engine.OSX.exe.config"), true);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private string RunEngine(string arguments)
        {
            var startInfo = new ProcessStartInfo("mono", "UK.BrightPay.Engine.OSX.exe " + arguments)
            {
                WorkingDirectory = _folder,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };

            using (Process process = Process.Start(startInfo))
            {
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit(120000);
                Assert.Equal(0, process.ExitCode);
                return output;
            }
        }

        [Fact]
        public void AppDomainSwitchPrintsTheDomainAndItsAssemblies()
        {
            string output = RunEngine("-c -a");

            Assert.Contains("Domain name: UK.BrightPay.Engine.OSX.exe", output);
            Assert.Contains("Configuration file: " + Path.Combine(_folder, "UK.BrightPay.Engine.OSX.exe.config"), output);
            Assert.Contains("Name: Belvovan.UK.BrightPay.Engine", output);
            Assert.EndsWith("Any key to exit..." + Environment.NewLine, output);
        }

        [Fact]
        public void OutputSwitchListsTheTransientDepartmentThenTheEmployees()
        {
            string output = RunEngine("-c -o -i EngineTest.bpuk14");

            string[] lines = output.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            int deleting = Array.IndexOf(lines, "Deleting department: Transient department");
            Assert.Contains("Name: Transient department", lines.Take(deleting));
            Assert.DoesNotContain("Name: Transient department", lines.Skip(deleting));
            Assert.Contains("Name: John Paul Smith", lines);
            Assert.Contains("JobTitle: Clerk", lines);
            Assert.Contains("2 Employee records", lines);
        }

        [Fact]
        public void OutputSwitchWithAMissingFilePrintsTheException()
        {
            string output = RunEngine("-c -o -i Missing.bpuk14");

            Assert.Contains("Exception: ", output);
            Assert.Contains("Any key to exit...", output);
        }

        [Fact]
        public void TestSwitchSendsTheSubmissionToTheGatewayUntilAccepted()
        {
            using (var gateway = new Gateway())
            {
                gateway.Start(0);
                string configPath = Path.Combine(_folder, "UK.BrightPay.Engine.OSX.exe.config");
                File.WriteAllText(configPath, File.ReadAllText(configPath).Replace("http://127.0.0.1:8731/submission", gateway.SubmissionUrl));

                string output = RunEngine("-c -t");

                Assert.Contains("Sending RTI submission : ", output);
                Assert.Contains("Submission property changed Status : Sending", output);
                Assert.Contains("Submission property changed Status : Polling", output);
                Assert.Contains("Submission property changed Status : Accepted", output);
                Assert.Contains("<SuccessResponse>Accepted ", output);
                Assert.EndsWith("Finished sending RTI submission : 0 (Accepted)" + Environment.NewLine, output);
                Assert.Equal(0, gateway.StoredCount);
            }
        }

        [Fact]
        public void TestSwitchWithASubmissionTheGatewayRefusesEndsRejectedWithItsError()
        {
            using (var gateway = new Gateway())
            {
                gateway.Start(0);
                string configPath = Path.Combine(_folder, "UK.BrightPay.Engine.OSX.exe.config");
                File.WriteAllText(configPath, File.ReadAllText(configPath).Replace("http://127.0.0.1:8731/submission", gateway.SubmissionUrl));
                string submissionPath = Path.Combine(_folder, "SubmissionTest.bpuk14.xml");
                File.WriteAllText(submissionPath, File.ReadAllText(submissionPath).Replace("<TaxablePay>2500.00</TaxablePay>", "<TaxablePay>2600.00</TaxablePay>"));

                string output = RunEngine("-c -t");

                Assert.Contains("Submission property changed ErrorInformation : The supplied IRmark is incorrect.", output);
                Assert.Contains("Submission property changed Status : Rejected", output);
                Assert.EndsWith("Finished sending RTI submission : 0 (Rejected)" + Environment.NewLine, output);
            }
        }
    }
}
