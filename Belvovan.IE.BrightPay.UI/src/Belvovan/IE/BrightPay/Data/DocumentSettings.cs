using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using Newtonsoft.Json;
using Belvovan.IE.BrightPay.Properties;
using Belvovan.Utilities.Documents;
using Belvovan.Utilities.Documents.Email;
using Belvovan.Windows;

namespace Belvovan.IE.BrightPay.Data;

/// <summary>
/// The page and e-mail settings of one kind of document (e.g. "PSR Request Summary", "P60"),
/// kept in the user's settings. Documents laid out on their own templates ignore the page
/// settings; the others are printed on the page size and margins of the print preferences (in
/// inches). The reply-to address, the attachment password and the recent message texts are kept
/// per kind of document; the recent recipients are shared by all documents.
/// </summary>
public class DocumentSettings : IPersistableDocumentSettings
{
    private const int MaximumRecentEmailRecipients = 20;
    private const int MaximumRecentEmailContents = 10;

    private static List<RecentEmailRecipient> _recentEmailRecipients;

    private readonly Stored _stored;

    public string Name { get; }

    public bool IsIgnorePageSettings { get; }

    public DocumentSettings(string name, bool isIgnorePageSettings = false)
    {
        Name = name;
        IsIgnorePageSettings = isIgnorePageSettings;
        _stored = Load().TryGetValue(name, out Stored stored) ? stored : new Stored();
    }

    public double PrintPageWidth => (Settings.Default.PrintIsLandscape ? Settings.Default.PrintPageHeight : Settings.Default.PrintPageWidth).ConvertToPixels();

    public double PrintPageHeight => (Settings.Default.PrintIsLandscape ? Settings.Default.PrintPageWidth : Settings.Default.PrintPageHeight).ConvertToPixels();

    public double PrintLeftMargin => Settings.Default.PrintLeftMargin.ConvertToPixels();

    public double PrintTopMargin => Settings.Default.PrintTopMargin.ConvertToPixels();

    public double PrintRightMargin => Settings.Default.PrintRightMargin.ConvertToPixels();

    public double PrintBottomMargin => Settings.Default.PrintBottomMargin.ConvertToPixels();

    public string EmailReplyTo
    {
        get { return _stored.EmailReplyTo; }
        set { _stored.EmailReplyTo = value; }
    }

    public bool IsPasswordRequired
    {
        get { return _stored.IsPasswordRequired; }
        set { _stored.IsPasswordRequired = value; }
    }

    public string Password
    {
        get { return _stored.Password; }
        set { _stored.Password = value; }
    }

    public bool IsPasswordRemembered => Settings.Default.EmailIsPasswordRemembered;

    /// <summary>The domain the dispatcher sends the e-mails from.</summary>
    public string EmailDomain => ConfigurationManager.AppSettings["Dispatcher.Domain"];

    public string EmailDispatcherUrl => ConfigurationManager.AppSettings["Dispatcher.Url" + (Debugger.IsAttached ? ".Debugger" : string.Empty)] + "Queue.ashx";

    public string EmailDefaultBody => "Please find attached your " + Name + ".";

    public string EmailSignature => Settings.Default.EmailSignature;

    private static List<RecentEmailRecipient> RecentEmailRecipients
    {
        get
        {
            if (_recentEmailRecipients == null)
                _recentEmailRecipients = string.IsNullOrEmpty(Settings.Default.RecentEmailRecipients)
                    ? new List<RecentEmailRecipient>()
                    : JsonConvert.DeserializeObject<List<Dictionary<string, object>>>(Settings.Default.RecentEmailRecipients).Select(RecentEmailRecipient.FromDictionary).ToList();
            return _recentEmailRecipients;
        }
    }

    public bool StoreRecentEmailRecipient(string address)
    {
        if (RecentEmailRecipients.Any(e => string.Equals(e.Address, address, StringComparison.OrdinalIgnoreCase))) return false;

        RecentEmailRecipients.Insert(0, new RecentEmailRecipient(DateTime.Now, address));
        if (RecentEmailRecipients.Count > MaximumRecentEmailRecipients) RecentEmailRecipients.RemoveRange(MaximumRecentEmailRecipients, RecentEmailRecipients.Count - MaximumRecentEmailRecipients);
        return true;
    }

    public bool StoreRecentEmailContent(string content)
    {
        if (string.IsNullOrWhiteSpace(content) || content == EmailDefaultBody || GetRecentEmailContents().Any(e => e.Content == content)) return false;

        _stored.RecentEmailContents.Insert(0, new RecentEmailContent(Name, DateTime.Now, content).ToDictionary());
        if (_stored.RecentEmailContents.Count > MaximumRecentEmailContents) _stored.RecentEmailContents.RemoveRange(MaximumRecentEmailContents, _stored.RecentEmailContents.Count - MaximumRecentEmailContents);
        return true;
    }

    public IEnumerable<RecentEmailRecipient> GetRecentEmailRecipients()
    {
        return RecentEmailRecipients.ToList();
    }

    public List<RecentEmailContent> GetRecentEmailContents()
    {
        return _stored.RecentEmailContents.Select(RecentEmailContent.FromDictionary).ToList();
    }

    public void Save()
    {
        Dictionary<string, Stored> all = Load();
        all[Name] = _stored;
        Settings.Default.DocumentSettings = JsonConvert.SerializeObject(all);
        Settings.Default.RecentEmailRecipients = JsonConvert.SerializeObject(RecentEmailRecipients.Select(e => e.ToDictionary()).ToList());
        Settings.Default.Save();
    }

    private static Dictionary<string, Stored> Load()
    {
        return string.IsNullOrEmpty(Settings.Default.DocumentSettings)
            ? new Dictionary<string, Stored>()
            : JsonConvert.DeserializeObject<Dictionary<string, Stored>>(Settings.Default.DocumentSettings);
    }

    private class Stored
    {
        public string EmailReplyTo { get; set; }

        public bool IsPasswordRequired { get; set; }

        public string Password { get; set; }

        public List<Dictionary<string, object>> RecentEmailContents { get; set; } = new List<Dictionary<string, object>>();
    }
}
