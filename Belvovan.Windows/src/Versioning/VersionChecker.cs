/*
 * Asks a web endpoint for a product's latest release, compares it with the entry assembly version,
 * and shows a release dialog when the release is newer. Check sends the request, parses the XML
 * reply, and filters it through IsUpdateableTo, which applies the skipped version, the remind time
 * and a major.minor.build comparison. ReleaseDialog_Closing turns the dialog's result into the
 * Accept, Remind or Skip event, and on acceptance opens a DownloadDialog. Dialogs are queued on
 * the application dispatcher, and Cancel stops a pending request through the shared token source.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Net.Http;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Threading;
using System.Xml;
using System.Threading;
using System.Threading.Tasks;
using Belvovan.Utilities;

namespace Belvovan.Windows.Versioning
{
	public class VersionChecker
	{
		/// <summary>
		/// Replaced on each Check and disposed when its request block ends; Cancel reaches it
		/// through this field.
		/// </summary>
		private CancellationTokenSource _cancellationTokenSource;

		public event EventHandler Accept;
		public event EventHandler Remind;
		/// <summary>
		/// Passes on the version the user confirmed skipping.
		/// </summary>
		public event EventHandler<SkipEventArgs> Skip;

		// Properties

		public string Url { get; set; }
		/// <summary>
		/// Until this UTC time, checks that do not ignore reminders report no update.
		/// </summary>
		public DateTime RemindDateTime { get; set; }
		/// <summary>
		/// Compared by exact string equality with the server's version string.
		/// </summary>
		public string SkipVersionString { get; set; }
		public VersioningType VersioningType { get; set; }

		public String DialogTitle { get; set; }
		public String SkipMessageTitle { get; set; }
		public String SkipMessageAdditionalInformation { get; set; }

		public string ApplicationDirectory { get; set; }
		public string ApplicationExecutable { get; set; }

		// Constructors

		public VersionChecker(string url) : this(url, DateTimeUtilities.UtcMinValue, "0.0.0", VersioningType.MajorMinorBuild)
		{
		}

		/// <summary>
		/// The shorter constructor chains here with a minimum remind time, "0.0.0" as the skipped
		/// version and MajorMinorBuild.
		/// </summary>
		public VersionChecker(string url, DateTime remindDateTime, string skipVersionString) : this(url, remindDateTime, skipVersionString, VersioningType.MajorMinorBuild)
		{
		}

		public VersionChecker(string url, DateTime remindDateTime, string skipVersionString, VersioningType type)
		{
			this.Url = url.EndsWith("/") ? url : url + "/";
			this.RemindDateTime = remindDateTime;
			this.SkipVersionString = skipVersionString;
			this.VersioningType = type;

			this.DialogTitle = "Update";
			this.SkipMessageTitle = "Are you sure you want to skip this update?";
			this.SkipMessageAdditionalInformation = "If you choose to skip this update, no action will be taken, and you will not be automatically reminded about it any further. You will still be able to update manually by clicking 'Check for Updates' in the 'Help' menu.";
		}

		// Methods

		public async Task Check(int productId, Boolean ignoreRemindAndSkip, Boolean notifyIfNone)
		{
			// Without a WPF application there is no dispatcher to show dialogs on, so the check
			// does nothing.
			if (Application.Current == null)
				return;

			String responseBody;
			using (_cancellationTokenSource = new CancellationTokenSource())
			{
				var client = new HttpClient();
				// For example, product 7 sends a GET to Url + "VersionRequest.ashx?ProductId=7".
				using (var request = new HttpRequestMessage(HttpMethod.Get, this.Url + "VersionRequest.ashx?ProductId=" + productId))
				{
					HttpResponseMessage responseMessage;
					try
					{
						responseMessage = await client.SendAsync(request, _cancellationTokenSource.Token);
					}
					catch (System.OperationCanceledException)
					{
						return; // Request was canceled by the caller.
					}
					catch (HttpRequestException)
					{
						// If we couldn't contact the web server, we probably just don't have an internet
						// connection, or the site is broken. Either way, just tell them we couldn't
						// check for updates.
						if (notifyIfNone)
						{
							// Posted to the dispatcher so the dialog opens on the UI thread,
							// whatever thread the await resumed on.
							Application.Current.Dispatcher.BeginInvoke((Action)(() =>
							{
								var messageDialog = new MessageDialog { Title = this.DialogTitle, Message = "An error occurred while checking for updates.", AdditionalInformation = "Please ensure you have an active internet connection and try again.", WindowStartupLocation = WindowStartupLocation.CenterScreen };
								messageDialog.ShowDialog();
							}));
						}
						return;
					}
					responseBody = await responseMessage.Content.ReadAsStringAsync();
				}
			}

			var document = new XmlDocument();
			// LoadXml is outside any try, so a malformed body throws XmlException out through the
			// returned task.
			document.LoadXml(responseBody);

			var xeResult = document.DocumentElement;
			// The XPath selects the Product child whose ID matches; product 7 gives
			// "Product[@ID=7]". The null-conditional handles a document without a root.
			var xeProduct = xeResult?.SelectSingleNode(string.Format("Product[@ID={0}]", productId)) as XmlElement;
			// A missing root, a Type other than "Success", a missing product or a release that is
			// not newer all end the same way. The "no updates" message appears only when
			// notifyIfNone is set.
			if (xeResult == null || xeResult.GetAttribute("Type") != "Success" || xeProduct == null || !this.IsUpdateableTo(xeProduct.GetAttribute("Version"), ignoreRemindAndSkip))
			{
				if (notifyIfNone)
				{
					Application.Current.Dispatcher.BeginInvoke((Action)(() =>
					{
						var messageDialog = new MessageDialog { Title = this.DialogTitle, Message = "No updates are currently available.", AdditionalInformation = "You are already using the latest version. Please check again later.", WindowStartupLocation = WindowStartupLocation.CenterScreen };
						messageDialog.ShowDialog();
					}));
				}
				return;
			}

			try
			{
				// The try covers only queuing the work; exceptions inside the lambda are raised
				// later on the dispatcher, not here.
				Application.Current.Dispatcher.BeginInvoke((Action)(() =>
				{
					var downloadDialog = new ReleaseDialog
					{
						Title = this.DialogTitle,
						DownloadUrlX64 = xeProduct.HasAttribute("DownloadUrlX64") ? xeProduct.GetAttribute("DownloadUrlX64") : null,
						DownloadUrlX86 = xeProduct.GetAttribute("DownloadUrl"),
						ProductName = xeProduct.GetAttribute("FriendlyName"),
						NewVersion = xeProduct.GetAttribute("Version"),
						OldVersion = this.GetAssemblyVersion(),
						AdditionalInformation = xeProduct.GetAttribute("AdditionalInformation"),
						ReleaseDate = xeProduct.HasAttribute("ReleaseDate") ? DateTimeUtilities.UtcParseExact(xeProduct.GetAttribute("ReleaseDate"), "yyyy-MM-dd") : default(DateTime?),
						ReleaseNotesHtml = !string.IsNullOrEmpty(xeProduct.InnerText) ? xeProduct.InnerText : null,
						IsSkipDisabled = !xeProduct.HasAttribute("IsSkippable")
					};

					// The Closing handler decides the outcome. Show is non-modal, so Check returns
					// without waiting for the user.
					downloadDialog.Closing += this.ReleaseDialog_Closing;
					downloadDialog.Show();
				}));
			}
			catch (Exception e)
			{
				System.Diagnostics.Debug.WriteLine(e.Message);
			}
		}

		public void Cancel()
		{
			if(this._cancellationTokenSource == null)
			{
				return;
			}

			// Reads the source's non-public IsDisposed property by reflection. If the property is
			// not found, the result is null rather than a Boolean, and no cancel is attempted.
			var isDisposed = typeof(CancellationTokenSource).GetProperty("IsDisposed", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.GetValue(this._cancellationTokenSource);
			if ((isDisposed is Boolean) && !((Boolean)isDisposed))
			{
				// The empty catch absorbs an exception from Cancel, such as one thrown if the
				// source is disposed between the check and the call.
				try { this._cancellationTokenSource.Cancel(); } catch { }
			}
		}

		private void ReleaseDialog_Closing(object sender, CancelEventArgs args)
		{
			var dialog = (ReleaseDialog)sender;

			// A true result accepts and a null result reminds. A false result asks for
			// confirmation before skipping.
			if (dialog.DialogResult == true)
			{
				this.Accept?.Invoke(this, EventArgs.Empty);

                this.Download(dialog.GetRelevantDownloadUrl(), dialog.ProductName, dialog.NewVersion);
			}
			else if (dialog.DialogResult == null)
			{
				this.Remind?.Invoke(this, EventArgs.Empty);
			}
			else if (dialog.DialogResult == false)
			{
				var shouldSkip = new YesNoDialog { Title = this.DialogTitle, Message = this.SkipMessageTitle, AdditionalInformation = this.SkipMessageAdditionalInformation, WindowStartupLocation = WindowStartupLocation.CenterOwner, Owner = dialog }.ShowDialog();

				if (shouldSkip == true)
				{
					this.Skip?.Invoke(this, new SkipEventArgs(dialog.NewVersion));
				}
				else
				{
					// Declining the skip confirmation cancels Closing, so the release dialog stays
					// open.
					args.Cancel = true;
				}
			}
		}

		private void Download(string url, string productName, string version)
		{
			// DownloadDialog sets DialogResult, so it is shown modally with ShowDialog.
			Application.Current.Dispatcher.BeginInvoke((Action)(() =>
			{
				var downloadDialog = new DownloadDialog(url) { Title = this.DialogTitle, ProductName = productName, Version = version, ApplicationDirectory = this.ApplicationDirectory, ApplicationExecutable = this.ApplicationExecutable };
				downloadDialog.ShowDialog();
			}));
		}

		private Boolean IsUpdateableTo(string version, Boolean ignoreRemindAndSkip)
		{
			// When ignoreRemindAndSkip is true, both the skipped version and the remind time are
			// bypassed.
			if (!ignoreRemindAndSkip && this.SkipVersionString == version)
				return false;

			if (!ignoreRemindAndSkip && DateTime.UtcNow < this.RemindDateTime)
				return false;

			var versionCurrent = Assembly.GetEntryAssembly().GetName().Version;

			if (this.VersioningType == VersioningType.MajorMinorBuild)
			{
				// Only exactly three numeric parts are accepted; "1.2" and "1.2.3-beta" both give
				// false.
				if (!Regex.IsMatch(version, @"^\d+\.\d+\.\d+$"))
					return false;

				var versionString = version.Split('.');

				// Compares part by part. With current version 1.4.2, "1.5.0" is newer through the
				// minor part, "2.0.0" through the major part, and "1.4.2" is not newer.
				return int.Parse(versionString[0]) > versionCurrent.Major || (int.Parse(versionString[0]) == versionCurrent.Major && int.Parse(versionString[1]) > versionCurrent.Minor) || (int.Parse(versionString[0]) == versionCurrent.Major && int.Parse(versionString[1]) == versionCurrent.Minor && int.Parse(versionString[2]) > versionCurrent.Build);
			}

			// Any other versioning type never reports an update.
			return false;
		}

		private String GetAssemblyVersion()
		{
			var versionCurrent = Assembly.GetEntryAssembly().GetName().Version;

			if (this.VersioningType == VersioningType.MajorMinorBuild)
			{
				// The revision is dropped, matching the three-part form the server's versions are
				// checked against.
				return versionCurrent.Major + "." + versionCurrent.Minor + "." + versionCurrent.Build;
			}

			return null;
		}
    }
}
