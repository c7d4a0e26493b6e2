/*
 * Contract for one selectable item in a batch run: selection with a change event, a
 * BatchTaskStatus, text, progress, an ordering key, an optional wait time and Reset.
 */
using System;

namespace Belvovan.UK.BrightPay.Data.Batch {
    public interface IBatchTaskTarget
    {
        event EventHandler IsSelectedChanged;
        bool IsSelectable { get; set; }
        bool IsSelected { get; set; }
        BatchTaskStatus Status { get; set; }
        string Description { get; set; }
        string AdditionalInformation { get; set; }
        double Progress { get; set; }
        object Order { get; set; }
        DateTime? WaitUntil { get; set; }

        void Reset();
    }
}
