using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;
using System.Windows;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Belvovan.IE.BrightPay.Data;
using Belvovan.IE.BrightPay.UI;
using Belvovan.Windows;

namespace Belvovan.IE.BrightPay.Properties
{
    /// <summary>
    /// The user's settings: folders, employee ordering, the recently opened employer files, the
    /// print page setup and per-document e-mail settings, the ROS certificates set up on this
    /// machine and the page setup the P45 viewer prints with (sizes in inches).
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings) Synchronized(new Settings());

        [UserScopedSetting, DefaultSettingValue("")]
        public string DataPath
        {
            get { return (string) this["DataPath"]; }
            set { this["DataPath"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string ExportPath
        {
            get { return (string) this["ExportPath"]; }
            set { this["ExportPath"] = value; }
        }

        /// <summary>The licence (Belvovan.Utilities.Licensing.Licence), as its string.</summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string LicenceString
        {
            get { return (string) this["LicenceString"]; }
            set { this["LicenceString"] = value; }
        }

        /// <summary>When the program first ran (round-trip UTC), where the trial starts.</summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string FirstRunDateTime
        {
            get { return (string) this["FirstRunDateTime"]; }
            set { this["FirstRunDateTime"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("Surname")]
        public EmployeeOrderingMethod EmployeeOrderingMethod
        {
            get { return (EmployeeOrderingMethod) this["EmployeeOrderingMethod"]; }
            set { this["EmployeeOrderingMethod"] = value; }
        }

        /// <summary>
        /// The recently opened employer files, one <see cref="UI.Startup.RecentlyOpenedFile"/>
        /// string each.
        /// </summary>
        [UserScopedSetting]
        public StringCollection RecentlyOpenedFiles
        {
            get { return (StringCollection) this["RecentlyOpenedFiles"]; }
            set { this["RecentlyOpenedFiles"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool PrintIsLandscape
        {
            get { return (bool) this["PrintIsLandscape"]; }
            set { this["PrintIsLandscape"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("8.27")]
        public double PrintPageWidth
        {
            get { return (double) this["PrintPageWidth"]; }
            set { this["PrintPageWidth"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("11.69")]
        public double PrintPageHeight
        {
            get { return (double) this["PrintPageHeight"]; }
            set { this["PrintPageHeight"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0.5")]
        public double PrintLeftMargin
        {
            get { return (double) this["PrintLeftMargin"]; }
            set { this["PrintLeftMargin"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0.5")]
        public double PrintTopMargin
        {
            get { return (double) this["PrintTopMargin"]; }
            set { this["PrintTopMargin"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0.5")]
        public double PrintRightMargin
        {
            get { return (double) this["PrintRightMargin"]; }
            set { this["PrintRightMargin"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0.5")]
        public double PrintBottomMargin
        {
            get { return (double) this["PrintBottomMargin"]; }
            set { this["PrintBottomMargin"] = value; }
        }

        /// <summary>The e-mail settings of each kind of document (Data.DocumentSettings), as JSON.</summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string DocumentSettings
        {
            get { return (string) this["DocumentSettings"]; }
            set { this["DocumentSettings"] = value; }
        }

        /// <summary>The recent e-mail recipients shared by all documents, as JSON.</summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string RecentEmailRecipients
        {
            get { return (string) this["RecentEmailRecipients"]; }
            set { this["RecentEmailRecipients"] = value; }
        }

        /// <summary>Whether the attachment password last used is kept for the next e-mail.</summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool EmailIsPasswordRemembered
        {
            get { return (bool) this["EmailIsPasswordRemembered"]; }
            set { this["EmailIsPasswordRemembered"] = value; }
        }

        /// <summary>The text added below the body of every e-mail.</summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string EmailSignature
        {
            get { return (string) this["EmailSignature"]; }
            set { this["EmailSignature"] = value; }
        }

        /// <summary>
        /// The certificates as a JSON list of <see cref="Certificate.ToDictionary"/> entries.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string Certificates
        {
            get { return (string) this["Certificates"]; }
            set { this["Certificates"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("8.27")]
        public double P45_PrintPageWidth
        {
            get { return (double) this["P45_PrintPageWidth"]; }
            set { this["P45_PrintPageWidth"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("11.69")]
        public double P45_PrintPageHeight
        {
            get { return (double) this["P45_PrintPageHeight"]; }
            set { this["P45_PrintPageHeight"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0.5")]
        public double P45_PrintLeftMargin
        {
            get { return (double) this["P45_PrintLeftMargin"]; }
            set { this["P45_PrintLeftMargin"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0.5")]
        public double P45_PrintTopMargin
        {
            get { return (double) this["P45_PrintTopMargin"]; }
            set { this["P45_PrintTopMargin"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0.5")]
        public double P45_PrintRightMargin
        {
            get { return (double) this["P45_PrintRightMargin"]; }
            set { this["P45_PrintRightMargin"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0.5")]
        public double P45_PrintBottomMargin
        {
            get { return (double) this["P45_PrintBottomMargin"]; }
            set { this["P45_PrintBottomMargin"] = value; }
        }

        public List<Certificate> GetCertificates()
        {
            if (string.IsNullOrWhiteSpace(Certificates))
            {
                return new List<Certificate>();
            }

            // Each value is turned back into its property's type, as FromDictionary sets the
            // properties with the values as given.
            return JArray.Parse(Certificates).OfType<JObject>()
                .Select(e => Certificate.FromDictionary(e.Properties()
                    .Where(f => typeof(Certificate).GetProperty(f.Name)?.CanWrite == true && f.Value.Type != JTokenType.Null)
                    .ToDictionary(f => f.Name, f => f.Value.ToObject(typeof(Certificate).GetProperty(f.Name).PropertyType))))
                .Where(e => e != null)
                .ToList();
        }

        /// <summary>
        /// Records a certificate, in place of one with the same thumbprint, and saves the settings.
        /// </summary>
        public void AddCertificate(Certificate certificate)
        {
            var certificates = GetCertificates().Where(e => !string.Equals(e.Thumbprint, certificate.Thumbprint, StringComparison.OrdinalIgnoreCase)).ToList();
            certificates.Add(certificate);
            Certificates = JsonConvert.SerializeObject(certificates.Select(e => e.ToDictionary()));
            Save();
        }

        /// <summary>
        /// The certificate and password to sign a submission with: the preferred certificate,
        /// else the only or default one, else the one the user picks; its password is asked for
        /// when not remembered. Null when there is none or the user cancels; with no certificate
        /// set up, onNoCertificates is called after the user is told.
        /// </summary>
        public CertificateSettings GetCertificateSettings(string preferredThumbprint, Action onNoCertificates, Action<Certificate> onSelected, DependencyObject owner)
        {
            var ownerWindow = owner as Window ?? Window.GetWindow(owner);
            var certificates = GetCertificates().Where(e => e.IsValid).ToList();

            if (certificates.Count == 0)
            {
                new MessageDialog
                {
                    Title = "BrightPay 2026",
                    Message = "No ROS certificate has been set up.",
                    AdditionalInformation = "A ROS certificate is needed to communicate with Revenue. Please add your certificate before continuing.",
                    Owner = ownerWindow
                }.ShowDialog();

                onNoCertificates?.Invoke();

                return null;
            }

            var certificate = certificates.FirstOrDefault(e => !string.IsNullOrEmpty(preferredThumbprint) && string.Equals(e.Thumbprint, preferredThumbprint, StringComparison.OrdinalIgnoreCase))
                              ?? (certificates.Count == 1 ? certificates[0] : certificates.FirstOrDefault(e => e.IsDefault));

            if (certificate == null)
            {
                var selectionDialog = new CertificateSelectionDialog(certificates) { Owner = ownerWindow };

                if (selectionDialog.ShowDialog() != true || selectionDialog.Certificate == null)
                {
                    return null;
                }

                certificate = selectionDialog.Certificate;
            }

            var password = certificate.Password;

            if (string.IsNullOrEmpty(password))
            {
                var passwordDialog = new PasswordPromptDialog { Title = "BrightPay 2026", Message = string.Format("Please enter the password for the certificate {0}.", certificate.Name), Owner = ownerWindow };

                if (passwordDialog.ShowDialog() != true)
                {
                    return null;
                }

                password = passwordDialog.ResponsePassword;

                if (!Certificate.IsPasswordCorrect(certificate.FilePath, password))
                {
                    new MessageDialog { Title = "BrightPay 2026", Message = "The password is incorrect.", AdditionalInformation = "Please try again. Passwords are case sensitive.", Owner = ownerWindow }.ShowDialog();

                    return null;
                }
            }

            onSelected?.Invoke(certificate);

            return new CertificateSettings(certificate.FilePath, password, certificate.Type == CertificateType.Agent ? certificate.Tain : null);
        }
    }
}
