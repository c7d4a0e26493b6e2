/*
 * Importer contract driven through delegate properties: Func hooks supply the output folder, input
 * paths, chosen options and year-to-date choice, while Action hooks receive progress, imported
 * file, cancellation and failure notices.
 */
using System;
using System.Collections.Generic;

namespace Belvovan.UK.BrightPay.Data.Importing
{
    public interface IImporter
    {
        string ProductName { get; }

        Func<string> GetOutputDirectoryPath { get; set; }
        Func<ImporterInputRequest, string[]> GetInputFilePaths { get; set; }
        Func<List<ImporterOption>, List<ImporterOption>> GetSelectedOptions { get; set; }
        Func<bool> IsImportYearToDateAmounts { get; set; }

        Action<ImporterProgress> OnProgress { get; set; }
        Action<string> OnFileImported { get; set; }
        Action OnCancelled { get; set; }
        Action<string> OnFailed { get; set; }

        void Import();
        void Cancel();
    }
}
