/*
 * Declares an importer contract where Import takes file paths, progress and messages surface
 * through property-change notifications, and events report imported files, cancellation or
 * failure.
 */
using System;
using System.Data.Entity;
using System.ComponentModel;
using System.Xml.Serialization;

using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    public interface IMoneysoftImporter : INotifyPropertyChanged, INotifyPropertyChanging
    {
        event EventHandler<BrightPayImportEventArgs> FileImported;
        event EventHandler Cancelled;
        /// <summary>
        /// Handlers receive RunWorkerCompletedEventArgs.
        /// </summary>
        event RunWorkerCompletedEventHandler Failed;

        string AdditionalInformation { get; set; }
        string Message { get; set; }
        double Progress { get; set; }

        bool Cancel();
        void Import( string[] _filePaths );
    }

 
}
