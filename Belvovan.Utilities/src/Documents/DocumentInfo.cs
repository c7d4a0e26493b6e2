/*
 * Holds the page layout, recipients and email fields for one document, and sends the document by
 * email through a dispatcher request. Every property setter raises PropertyChanging and
 * PropertyChanged around the assignment, and derived flags are announced together with the field
 * they depend on. The settings-based constructor copies page size, margins, reply-to address and
 * password from persisted settings, then builds the recipient list and the default body.
 * OnEmailSent writes recent recipients, body text and password choices back into the settings,
 * saves them once if anything changed, and clears To and Cc.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Mail;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Belvovan.Utilities.Documents.Email;
using Belvovan.Utilities.DispatcherClient;

namespace Belvovan.Utilities.Documents
{
    public class DocumentInfo : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Type given to recent recipients taken from settings when any default option carries a
        /// Type.
        /// </summary>
        public const string OtherRecipientCategoryName = "OTHER";

        private string _title;
        private double _pageWidth;
        private double _pageHeight;
        private double _leftMargin;
        private double _topMargin;
        private double _rightMargin;
        private double _bottomMargin;
        private bool _isRepeatTableHeaders;
        private List<RecipientOption> _recipientOptions;
        private string _exportPath;
        private string _emailReplyTo;
        private string _emailTo;
        private string _emailCc;
        private string _emailSubject;
        private string _emailBody;
        private string _emailSignature;
        private string _emailAttachmentContent;
        private string _emailAttachmentFileName;
        private bool _emailAttachmentIsPasswordProtected;
        private string _emailAttachmentPassword;
        private string _defaultPassword;
        private bool _isPageRangeEnabled;
        private List<RecentEmailContent> _recentEmailContents;
        /// <summary>
        /// Null when the instance is built with the parameterless constructor or with null
        /// settings. SendEmail, OnEmailSent and the initialisers read it without a null check, so
        /// they need an instance made with settings.
        /// </summary>
        private readonly IPersistableDocumentSettings _settings;
        /// <summary>
        /// Copy of the recipient options passed to the constructor, kept apart from
        /// RecipientOptions so that re-initialising can rebuild the list from it.
        /// </summary>
        private readonly List<RecipientOption> _defaultRecipientOptions;

        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;

        public string Title
        {
            get { return _title; }
            // After notifying, fills EmailSubject and EmailAttachmentFileName from the title only
            // while they are still empty, so a later title change leaves values already set alone.
            // The file name is the title passed through RemoveInvalidFilenameCharacters with "-"
            // as the replacement, with .pdf appended.
            set
            {
                OnPropertyChanging(nameof(Title));
                _title = value;
                OnPropertyChanged(nameof(Title));

                if (string.IsNullOrEmpty(EmailSubject))
                {
                    EmailSubject = Title;
                }

                if (string.IsNullOrEmpty(EmailAttachmentFileName))
                {
                    EmailAttachmentFileName = $"{FileUtilities.RemoveInvalidFilenameCharacters(Title, "-")}.pdf";
                }
            }
        }

        public double PageWidth
        {
            get { return _pageWidth; }
            set
            {
                OnPropertyChanging(nameof(PageWidth));
                _pageWidth = value;
                OnPropertyChanged(nameof(PageWidth));
            }
        }

        public double PageHeight
        {
            get { return _pageHeight; }
            set
            {
                OnPropertyChanging(nameof(PageHeight));
                _pageHeight = value;
                OnPropertyChanged(nameof(PageHeight));
            }
        }

        public double LeftMargin
        {
            get { return _leftMargin; }
            set
            {
                OnPropertyChanging(nameof(LeftMargin));
                _leftMargin = value;
                OnPropertyChanged(nameof(LeftMargin));
            }
        }

        public double TopMargin
        {
            get { return _topMargin; }
            set
            {
                OnPropertyChanging(nameof(TopMargin));
                _topMargin = value;
                OnPropertyChanged(nameof(TopMargin));
            }
        }

        public double RightMargin
        {
            get { return _rightMargin; }
            set
            {
                OnPropertyChanging(nameof(RightMargin));
                _rightMargin = value;
                OnPropertyChanged(nameof(RightMargin));
            }
        }

        public double BottomMargin
        {
            get { return _bottomMargin; }
            set
            {
                OnPropertyChanging(nameof(BottomMargin));
                _bottomMargin = value;
                OnPropertyChanged(nameof(BottomMargin));
            }
        }

        public bool IsRepeatTableHeaders
        {
            get { return _isRepeatTableHeaders; }
            set
            {
                OnPropertyChanging(nameof(IsRepeatTableHeaders));
                _isRepeatTableHeaders = value;
                OnPropertyChanged(nameof(IsRepeatTableHeaders));
            }
        }

        public List<RecipientOption> RecipientOptions
        {
            get { return _recipientOptions; }
            set
            {
                OnPropertyChanging(nameof(RecipientOptions));
                _recipientOptions = value;
                OnPropertyChanged(nameof(RecipientOptions));
            }
        }

        public string ExportPath
        {
            get { return _exportPath; }
            // IsExportable is derived from ExportPath, so its notifications bracket the same
            // assignment.
            set
            {
                OnPropertyChanging(nameof(ExportPath));
                OnPropertyChanging(nameof(IsExportable));
                _exportPath = value;
                OnPropertyChanged(nameof(ExportPath));
                OnPropertyChanged(nameof(IsExportable));
            }
        }

        public string EmailReplyTo
        {
            get { return _emailReplyTo; }
            set
            {
                OnPropertyChanging(nameof(EmailReplyTo));
                _emailReplyTo = value;
                OnPropertyChanged(nameof(EmailReplyTo));
            }
        }

        public string EmailTo
        {
            get { return _emailTo; }
            set
            {
                OnPropertyChanging(nameof(EmailTo));
                _emailTo = value;
                OnPropertyChanged(nameof(EmailTo));
            }
        }

        public string EmailCc
        {
            get { return _emailCc; }
            set
            {
                OnPropertyChanging(nameof(EmailCc));
                _emailCc = value;
                OnPropertyChanged(nameof(EmailCc));
            }
        }

        public string EmailSubject
        {
            get { return _emailSubject; }
            set
            {
                OnPropertyChanging(nameof(EmailSubject));
                _emailSubject = value;
                OnPropertyChanged(nameof(EmailSubject));
            }
        }

        public string EmailBody
        {
            get { return _emailBody; }
            set
            {
                OnPropertyChanging(nameof(EmailBody));
                _emailBody = value;
                OnPropertyChanged(nameof(EmailBody));
            }
        }

        public string EmailSignature
        {
            get { return _emailSignature; }
            set
            {
                OnPropertyChanging(nameof(EmailSignature));
                _emailSignature = value;
                OnPropertyChanged(nameof(EmailSignature));
            }
        }

        public string EmailAttachmentContent
        {
            get { return _emailAttachmentContent; }
            // IsEmailable is announced together with the content, even though its getter returns
            // true regardless.
            set
            {
                OnPropertyChanging(nameof(EmailAttachmentContent));
                OnPropertyChanging(nameof(IsEmailable));
                _emailAttachmentContent = value;
                OnPropertyChanged(nameof(EmailAttachmentContent));
                OnPropertyChanged(nameof(IsEmailable));
            }
        }

        public string EmailAttachmentFileName
        {
            get { return _emailAttachmentFileName; }
            set
            {
                OnPropertyChanging(nameof(EmailAttachmentFileName));
                _emailAttachmentFileName = value;
                OnPropertyChanged(nameof(EmailAttachmentFileName));
            }
        }

        public bool EmailAttachmentIsPasswordProtected
        {
            get { return _emailAttachmentIsPasswordProtected; }
            set
            {
                OnPropertyChanging(nameof(EmailAttachmentIsPasswordProtected));
                _emailAttachmentIsPasswordProtected = value;
                OnPropertyChanged(nameof(EmailAttachmentIsPasswordProtected));
            }
        }

        public string EmailAttachmentPassword
        {
            get { return _emailAttachmentPassword; }
            set
            {
                OnPropertyChanging(nameof(EmailAttachmentPassword));
                _emailAttachmentPassword = value;
                OnPropertyChanged(nameof(EmailAttachmentPassword));
            }
        }

        public string DefaultPassword
        {
            get { return _defaultPassword; }
            set
            {
                OnPropertyChanging(nameof(DefaultPassword));
                _defaultPassword = value;
                OnPropertyChanged(nameof(DefaultPassword));
            }
        }

        public bool IsPageRangeEnabled
        {
            get { return _isPageRangeEnabled; }
            set
            {
                OnPropertyChanging(nameof(IsPageRangeEnabled));
                _isPageRangeEnabled = value;
                OnPropertyChanged(nameof(IsPageRangeEnabled));
            }
        }

        public List<RecentEmailContent> RecentEmailContents {
            get { return _recentEmailContents; }
            set
            {
                OnPropertyChanging(nameof(RecentEmailContents));
                _recentEmailContents = value;
                OnPropertyChanged(nameof(RecentEmailContents));
            }
        }

        public bool IsPrintable { get { return true; } }
        /// <summary>
        /// True exactly when an export path is set; IsPrintable and IsEmailable are constant true.
        /// </summary>
        public bool IsExportable { get { return !string.IsNullOrEmpty(ExportPath); } }
        public bool IsEmailable { get { return true; } }

        public DocumentInfo()
        {
        }

        public DocumentInfo(IPersistableDocumentSettings settings)
            : this(settings, null, null)
        {
        }

        public DocumentInfo(IPersistableDocumentSettings settings, PageOrientation? overridingOrientation)
            : this(settings, overridingOrientation, null)
        {
        }

        public DocumentInfo(IPersistableDocumentSettings settings, IEnumerable<RecipientOption> recipientOptions)
            : this(settings, null, recipientOptions)
        {
        }

        /// <summary>
        /// A null settings object returns before anything is set, leaving every field at its
        /// default.
        /// </summary>
        public DocumentInfo(IPersistableDocumentSettings settings, PageOrientation? overridingOrientation, IEnumerable<RecipientOption> recipientOptions)
        {
            if (settings == null)
            {
                return;
            }

            _settings = settings;

            // When page settings are ignored, page size and margins stay at 0.
            if (!_settings.IsIgnorePageSettings)
            {
                PageWidth = _settings.PrintPageWidth;
                PageHeight = _settings.PrintPageHeight;

                // Swaps width and height when they contradict the requested orientation: 842 by
                // 595 with Portrait becomes 595 by 842. A square page, a matching orientation or
                // no override is left as is.
                if (overridingOrientation.HasValue && ((overridingOrientation.Value == PageOrientation.Portrait && PageWidth > PageHeight) || (overridingOrientation.Value == PageOrientation.Landscape && PageWidth < PageHeight)))
                {
                    var pageWidth = PageHeight;
                    PageHeight = PageWidth;
                    PageWidth = pageWidth;
                }

                LeftMargin = _settings.PrintLeftMargin;
                TopMargin = _settings.PrintTopMargin;
                RightMargin = _settings.PrintRightMargin;
                BottomMargin = _settings.PrintBottomMargin;
            }

            EmailReplyTo = _settings.EmailReplyTo;
            // DefaultPassword must be set before InitialiseRecipientOptions runs, because that
            // method gives it to each recent recipient it adds.
            DefaultPassword = _settings.IsPasswordRequired ? _settings.Password : null;
            // ToList takes a snapshot, so later changes to the caller's sequence do not affect the
            // defaults.
            _defaultRecipientOptions = recipientOptions?.ToList();

            InitialiseRecipientOptions();
            InitialiseContent();
        }

        /// <summary>
        /// Passing null selects the path that sends EmailAttachmentContent for conversion instead
        /// of ready-made bytes.
        /// </summary>
        public async Task<bool> SendEmail()
        {
            return await SendEmail(null);
        }

        /// <summary>
        /// Builds one EmailPart and starts the dispatcher on a new thread. The task completes with
        /// true only if the Sent event fired; the Error event completes it with false.
        /// </summary>
        public async Task<bool> SendEmail(byte[] attachmentBytes)
        {
            var request = new EmailPart
            {
                Domain = _settings.EmailDomain,
                DomainUser = "docs",
                ReplyTo = EmailReplyTo,
                Subject = EmailSubject,
                Body = EmailBody,
                IsBodyHtml = false
            };

            foreach (var emailAddress in Regex.Split(EmailTo.Trim(), @"\s*,\s*"))
            {
                request.To.Add(CreateMailAddress(emailAddress));
            }

            // Cc is optional; a null, empty or whitespace value adds no Cc addresses.
            if (!string.IsNullOrWhiteSpace(EmailCc))
            {
                foreach (var emailAddress in Regex.Split(EmailCc.Trim(), @"\s*,\s*"))
                {
                    request.Cc.Add(CreateMailAddress(emailAddress));
                }
            }

            // Supplied bytes are sent unchanged as a base64 PDF attachment, with no password and
            // no page geometry.
            if (attachmentBytes != null)
            {
                request.Attachments.Add(new EmailPartAttachment
                {
                    Type = EmailPartAttachmentType.Pdf,
                    Filename = FileUtilities.RemoveInvalidFilenameCharacters(!string.IsNullOrEmpty(EmailAttachmentFileName) ? EmailAttachmentFileName : "test.txt", ""),
                    Content = Convert.ToBase64String(attachmentBytes)
                });
            }
            else
            {
                // Without bytes, the raw content is sent with Convert set, together with the page
                // size and margins. The password goes along only when protection is on and a
                // password is present.
                request.Attachments.Add(new EmailPartAttachment
                {
                    Type = EmailPartAttachmentType.Pdf,
                    Filename = FileUtilities.RemoveInvalidFilenameCharacters(!string.IsNullOrEmpty(EmailAttachmentFileName) ? EmailAttachmentFileName : "test.txt", ""),
                    Password = EmailAttachmentIsPasswordProtected && !string.IsNullOrEmpty(EmailAttachmentPassword) ? EmailAttachmentPassword : null,
                    Content = EmailAttachmentContent,
                    Convert = true,
                    FlowDocumentPageWidth = PageWidth,
                    FlowDocumentPageHeight = PageHeight,
                    FlowDocumentLeftMargin = LeftMargin,
                    FlowDocumentTopMargin = TopMargin,
                    FlowDocumentRightMargin = RightMargin,
                    FlowDocumentBottomMargin = BottomMargin
                });
            }

            // The request is sent on its own thread; wait on a semaphore that is signalled once it has either
            // been sent or failed.

            var signal = new SemaphoreSlim(0, 1);
            var isSuccess = false;

            var dispatcher = new Request(_settings.EmailDispatcherUrl);
            dispatcher.Parts.Add(request);
            dispatcher.Error += (s, a) => { signal.Release(); };
            // isSuccess is written before Release, so the value read after WaitAsync reflects the
            // Sent event.
            dispatcher.Sent += (s, a) => { isSuccess = true; signal.Release(); };
            new Thread(() => dispatcher.Send()).Start();

            // WaitAsync frees the caller's thread until one of the two handlers releases the
            // semaphore.
            await signal.WaitAsync();
            return isSuccess;
        }

        private MailAddress CreateMailAddress(string emailAddress)
        {
            // Takes the display name from a recipient option whose address matches, ignoring case.
            // Options without a name are passed over, and the bare address is used when nothing
            // matches.
            var option = RecipientOptions?.FirstOrDefault(e => string.Equals(e.Address, emailAddress, StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(e.Name));

            if (option != null)
            {
                return new MailAddress(option.Address, option.Name);
            }

            return new MailAddress(emailAddress);
        }

        public void OnEmailSent()
        {
            var saveSettings = false;

            // The reply-to address is written to settings only when none is stored there yet.
            if (string.IsNullOrEmpty(_settings.EmailReplyTo))
            {
                _settings.EmailReplyTo = EmailReplyTo;
                saveSettings = true;
            }

            // A To or Cc value is offered as a recent recipient only when it matches none of the
            // constructor's default options, compared as a whole string and ignoring case. When
            // StoreRecentEmailRecipient returns true, RecipientOptions is rebuilt.
            if ((!string.IsNullOrEmpty(EmailTo) && (_defaultRecipientOptions == null || !_defaultRecipientOptions.Any(e => string.Equals(EmailTo, e.Address, StringComparison.OrdinalIgnoreCase))) && _settings.StoreRecentEmailRecipient(EmailTo)) ||
                (!string.IsNullOrEmpty(EmailCc) && (_defaultRecipientOptions == null || !_defaultRecipientOptions.Any(e => string.Equals(EmailCc, e.Address, StringComparison.OrdinalIgnoreCase))) && _settings.StoreRecentEmailRecipient(EmailCc)))
            {
                InitialiseRecipientOptions();
                saveSettings = true;
            }

            // When StoreRecentEmailContent returns true, the content is re-initialised, which also
            // resets EmailBody to the default body plus signature.
            if (_settings.StoreRecentEmailContent(EmailBody))
            {
                InitialiseContent();
                saveSettings = true;
            }

            // The password is remembered only if it differs, ignoring case, from every recipient
            // option's password. saveSettings becomes true only when the required flag changes or,
            // with protection on, the password text changes.
            if (_settings.IsPasswordRemembered)
            {
                if (RecipientOptions == null || RecipientOptions.All(e => !string.Equals(e.Password, EmailAttachmentPassword, StringComparison.OrdinalIgnoreCase)))
                {
                    saveSettings |= _settings.IsPasswordRequired != EmailAttachmentIsPasswordProtected || (EmailAttachmentIsPasswordProtected && _settings.Password != EmailAttachmentPassword);
                    _settings.IsPasswordRequired = EmailAttachmentIsPasswordProtected;

                    if (EmailAttachmentIsPasswordProtected)
                    {
                        _settings.Password = EmailAttachmentPassword;
                    }
                }
            }

            // Settings are saved at most once, after all changes have been made.
            if (saveSettings)
            {
                _settings.Save();
            }

            // Runs after any re-initialisation above, so a default recipient selected there is
            // cleared as well.
            EmailTo = null;
            EmailCc = null;
        }

        /// <summary>
        /// Rebuilds the list from scratch. Default options come first, then recent recipients from
        /// settings whose address is not already present, ignoring case.
        /// </summary>
        private void InitialiseRecipientOptions()
        {
            RecipientOptions = new List<RecipientOption>();

            if (_defaultRecipientOptions != null)
            {
                RecipientOptions.AddRange(_defaultRecipientOptions);
            }

            var typesSpecified = RecipientOptions.Any(e => !string.IsNullOrEmpty(e.Type));
            var recipients = _settings.GetRecentEmailRecipients();

            if (recipients != null)
            {
                foreach (var recipient in recipients)
                {
                    if (!RecipientOptions.Any(e => string.Equals(e.Address, recipient.Address, StringComparison.OrdinalIgnoreCase)))
                    {
                        RecipientOptions.Add(new RecipientOption(typesSpecified ? OtherRecipientCategoryName : null, null, recipient.Address, DefaultPassword));
                    }
                }
            }

            if (RecipientOptions.Count > 0)
            {
                // Only the first option marked IsSelectedByDefault is considered, and if its
                // address is empty nothing is preselected. It can turn protection on and set a
                // password, but it never turns protection off or clears a password.
                var defaultOption = RecipientOptions.FirstOrDefault(e => e.IsSelectedByDefault);

                if (!string.IsNullOrEmpty(defaultOption?.Address))
                {
                    EmailTo = defaultOption.Address;

                    if (defaultOption.IsPasswordProtected)
                    {
                        EmailAttachmentIsPasswordProtected = true;
                    }

                    if (!string.IsNullOrEmpty(defaultOption.Password))
                    {
                        EmailAttachmentPassword = defaultOption.Password;
                    }
                }
            }
            else
            {
                // An empty list becomes null, so after this method runs RecipientOptions is either
                // null or non-empty.
                RecipientOptions = null;
            }
        }

        /// <summary>
        /// Uses the default body from settings and appends the signature after a blank line when
        /// the signature has non-whitespace text: body "Hi" with signature "Regards" gives "Hi",
        /// two newlines, then "Regards". EmailSignature is updated only in that case, so an empty
        /// stored signature leaves its previous value in place.
        /// </summary>
        private void InitialiseContent()
        {
            var emailBody = _settings.EmailDefaultBody;

            if (!string.IsNullOrWhiteSpace(_settings.EmailSignature))
            {
                emailBody = $"{emailBody}{Environment.NewLine}{Environment.NewLine}{_settings.EmailSignature}";
                EmailSignature = _settings.EmailSignature;
            }

            EmailBody = emailBody;
            RecentEmailContents = _settings.GetRecentEmailContents();
        }

        private void OnPropertyChanging(string propertyName)
        {
            // With no subscribers, the ?. skips the call.
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
