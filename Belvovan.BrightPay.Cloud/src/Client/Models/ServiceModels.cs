/*
 * Request and result shapes for command dispatch, demo payroll setup, account management URLs,
 * employer slots and support requests. They also include one small in-memory registry of
 * document-availability entries. DocumentAvailabilityNotifications is the only type with
 * behaviour: GetItem looks up an entry by document type code and date, or creates one, under a
 * lock on the instance. The support-request types form a two-step flow. The init output hands back
 * upload items that carry URLs, and the complete input returns upload items along with per-upload
 * success flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belvovan.BrightPay.Cloud.Client.Models
{
    public class StopServicesOutput : BaseOutput
    {
    }

    /// <summary>
    /// Several commands can go to one payroll in a single call. Each result in
    /// ClientSendCommandsOutput repeats its CommandType next to a CloudResult.
    /// </summary>
    public class ClientSendCommandsInput
    {
        public string CloudPayrollID { get; set; }
        public List<ClientSendCommandItem> Commands { get; set; }
    }

    public class ClientSendCommandItem
    {
        public string CommandType { get; set; }
        public string CommandData { get; set; }
    }

    public class ClientSendCommandResult
    {
        public string CommandType { get; set; }
        public CloudResult Result { get; set; }
    }

    public class ClientSendCommandsOutput : BaseOutput
    {
        public List<ClientSendCommandResult> CommandResults { get; set; }
    }

    public class ClientInitialiseDemoPayrollInput
    {
        public string PayrollName { get; set; }
        public string PayeOfficeNumber { get; set; }
        public string PayeReference { get; set; }
        public string EmployerRegistrationNumber { get; set; }
        public string JurisdictionCode { get; set; }
        public string ClientApplication { get; set; }
    }

    public class ClientInitialiseDemoPayrollOutput : BaseOutput
    {
        public string DemoPayrollID { get; set; }
        public string UploadPayrollUrl { get; set; }
        /// <summary>
        /// The property is named AccessKetID, and it is returned together with AccessKeySecret.
        /// </summary>
        public string AccessKetID { get; set; }
        public string AccessKeySecret { get; set; }
    }

    /// <summary>
    /// DemoPayrollID here is the identifier returned by ClientInitialiseDemoPayrollOutput.
    /// </summary>
    public class ClientCompleteDemoPayrollInput
    {
        public string DemoPayrollID { get; set; }
    }

    public class ClientCompleteDemoPayrollOutput : BaseOutput
    {
        public string DemoPayrollUrl { get; set; }
    }

    /// <summary>
    /// String codes used as DocumentTypeCode values; they are compared by exact string equality in
    /// GetItem.
    /// </summary>
    public class DocumentNotificationTypes
    {
        public const string Payslip = "PSLP";
        public const string P60 = "P60";
        public const string P45 = "P45";
        public const string AePostponed = "AE_POSTPONED";
        public const string AeEnrolled = "AE_ENROLLED";
        public const string AeAlreadyEnrolled = "AE_ALREADY_ENROLLED";
        public const string AeOptInJoin = "AE_OPT_IN_JOIN";
    }

    /// <summary>
    /// Keeps at most one item per pair of type code and DateTime, as long as items are added only
    /// through GetItem.
    /// </summary>
    public class DocumentAvailabilityNotifications
    {
        public List<DocumentAvailablityItem> DocumentAvailabilityItems { get; set; }

        public DocumentAvailabilityNotifications()
        {
            // The list starts empty rather than null, so GetItem can search it straight away.
            DocumentAvailabilityItems = new List<DocumentAvailablityItem>();
        }

        // Returns the item for the document type and date, adding a new one if none exists
        public DocumentAvailablityItem GetItem(string sDocumentTypeCode, DateTime availabilityDateTime)
        {
            DocumentAvailablityItem item;
            // Holding the lock across both the search and the insert stops two concurrent GetItem
            // calls from each adding an item for the same key.
            lock (this)
            {
                // DateTime == compares ticks only and ignores Kind. Two calls with the same code
                // and time return the same item, while times one tick apart create two items.
                item = DocumentAvailabilityItems.FirstOrDefault(i => i.DocumentTypeCode == sDocumentTypeCode && i.AvailabiltyDateTime == availabilityDateTime);
                if (item == null)
                {
                    item = new DocumentAvailablityItem
                    {
                        RecipientsHash = string.Empty,
                        DocumentTypeCode = sDocumentTypeCode,
                        AvailabiltyDateTime = availabilityDateTime
                    };
                    DocumentAvailabilityItems.Add(item);
                }
            }
            // The stored instance is returned, not a copy, so a caller that sets RecipientsHash on
            // it changes the entry held in the list.
            return item;
        }
    }

    public class DocumentAvailablityItem
    {
        public string DocumentTypeCode { get; set; }
        public string RecipientsHash { get; set; }
        public DateTime AvailabiltyDateTime { get; set; }
    }

    public class ClientGetManageAccountUrlInput
    {
        public string PayrollID { get; set; }
    }

    public class ClientGetManageAccountUrlOutput : BaseOutput
    {
        public string ManagePayrollUrl { get; set; }
    }

    /// <summary>
    /// AvailableSlots and TotalSlots come back as two separate ints; no relation between them is
    /// enforced here.
    /// </summary>
    public class ClientQueryAvailableEmployerSlotsOutput : BaseOutput
    {
        public int AvailableSlots { get; set; }
        public int TotalSlots { get; set; }
    }

    public class ClientInitSupportRequestInput
    {
        public string ContactName { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string Company { get; set; }
        public string Reference { get; set; }
        public string JurisdictionCode { get; set; }
        public string ApplicationName { get; set; }
        public string ApplicationVersion { get; set; }
        public int YearEnding { get; set; }
        public string OperatingSystem { get; set; }
        public string OperatingSystemVersion { get; set; }
        public string DotNetVersion { get; set; }
        public string Message { get; set; }
        public bool PayrollFileIncluded { get; set; }
        public string PayrollFilename { get; set; }
        public bool DiagnosticDataIncluded { get; set; }
        /// <summary>
        /// Attachments is a list of strings, while the init output returns one
        /// SupportAttachmentUploadItem per attachment in AttachmentUploadItems.
        /// </summary>
        public List<string> Attachments { get; set; }
        public string License { get; set; }
    }

    public class ClientInitSupportRequestOutput : BaseOutput
    {
        public string SupportRequestID { get; set; }
        /// <summary>
        /// The payroll file and the diagnostic data each get their own upload item, separate from
        /// the attachment list.
        /// </summary>
        public SupportAttachmentUploadItem PayrollUploadItem { get; set; }
        public SupportAttachmentUploadItem DiagnosticUploadItem { get; set; }
        public List<SupportAttachmentUploadItem> AttachmentUploadItems { get; set; }
        public string EncryptKey { get; set; }
    }

    public class SupportAttachmentUploadItem
    {
        public string AttachmentID { get; set; }
        /// <summary>
        /// FilePath and UploadUrl sit together, so one item links a local file to the URL it is
        /// uploaded to.
        /// </summary>
        public string FilePath { get; set; }
        public string UploadUrl { get; set; }
    }

    public class ClientCompleteSupportRequestInput
    {
        public string SupportRequestID { get; set; }
        /// <summary>
        /// Success is reported per upload: two flags for the payroll and diagnostic uploads, plus
        /// the returned attachment items.
        /// </summary>
        public bool PayrollUploadSucceeded { get; set; }
        public bool DiagnosticUploadSucceeded { get; set; }
        public List<SupportAttachmentUploadItem> AttachmentUploadItems { get; set; }
    }

    public class ClientCompleteSupportRequestOutput : BaseOutput
    {
    }
}
