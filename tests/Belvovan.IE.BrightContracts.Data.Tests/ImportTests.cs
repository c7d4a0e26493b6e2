using System;
using System.IO;
using System.Threading;
using Belvovan.IE.BrightContracts.Data;
using Xunit;

namespace Belvovan.IE.BrightContracts.Data.Tests
{
    /// <summary>
    /// The data file an import creates is written through the framework's Entity Framework 4, which
    /// Mono ships without its schema resources: under Mono only the importer's own steps run.
    /// </summary>
    public class ImportTests : IDisposable
    {
        private readonly string _directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public ImportTests()
        {
            Directory.CreateDirectory(_directory);
        }

        public void Dispose()
        {
            Directory.Delete(_directory, true);
        }

        [Fact]
        public void ImportOfAFileThatCannotBeOpenedFailsWithTheReasonAndCreatesNoDataFile()
        {
            string missingFilePath = Path.Combine(_directory, "Example Trading.bpie");
            var importer = new BrightPayImporter(_directory);
            Exception error = null;
            bool isImported = false;
            var done = new ManualResetEventSlim();
            importer.FileImported += (sender, args) => { isImported = true; done.Set(); };
            importer.Failed += (sender, args) => { error = args.Error; done.Set(); };

            importer.Import(new[] { missingFilePath });

            Assert.True(done.Wait(TimeSpan.FromMinutes(1)));
            Assert.False(isImported);
            Assert.Equal(string.Format("The file '{0}' could not be opened. Please ensure it is a valid BrightPay file, and that it is not currently open in BrightPay or in use by another process.", missingFilePath), error.Message);
            Assert.Empty(Directory.GetFiles(_directory));
        }
    }
}
