/*
 * Declares an importer contract that fetches employers and imports a chosen list of them. It
 * raises events for each imported file, for cancellation and for failure, and exposes message,
 * progress and extra text as observable properties.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Belvovan.UK.BrightPay.Data
{
    public interface IHmrcBasicToolsImporter : INotifyPropertyChanged, INotifyPropertyChanging
    {
        List<HmrcBasicToolsEmployer> ImportableEmployers { get; set; }

        event System.EventHandler<BrightPayImportEventArgs> FileImported;

        event System.EventHandler Cancelled;

        /// <summary>
        /// Failed uses the BackgroundWorker completion delegate, so its handlers receive
        /// RunWorkerCompletedEventArgs with Error, Cancelled and Result.
        /// </summary>
        event RunWorkerCompletedEventHandler Failed;

        void GetEmployers();
        void ImportEmployers(List<HmrcBasicToolsEmployer> importableHmrcEmployers, string importToPath = null);

        bool Cancel();

        string AdditionalInformation { get; set; }
        string Message { get; set; }
        double Progress { get; set; }
    }
}
