/*
 * Downloads an update installer into the temp folder and checks its Authenticode signature and
 * signer before marking the download complete. It then hands off to a hidden command script that
 * runs the installer and restarts the application. Loading the window starts the download, and the
 * WebClient's progress and completion callbacks set the bound PercentageDownloaded and IsComplete
 * properties. Error and Cancel share the WebClient and close the window with a null DialogResult.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Threading;

namespace Belvovan.Windows.Versioning
{
	public partial class DownloadDialog : Window
	{
		/// <summary>
		/// Created in Window_Loaded; Cancel and Error use it to stop the transfer and detach its
		/// handlers.
		/// </summary>
		private WebClient _webClient;
		/// <summary>
		/// Full temp-folder path the download is written to; the completion check and the install
		/// step both read it.
		/// </summary>
		private String _tempPath;
		// Properties

		public static readonly DependencyProperty ProductNameProperty = DependencyProperty.Register
		(
			"ProductName",
			typeof(string),
			typeof(DownloadDialog),
			null
		);
		public string ProductName
		{
			get { return (string)this.GetValue(ProductNameProperty); }
			set { this.SetValue(ProductNameProperty, value); }
		}

		public static readonly DependencyProperty VersionProperty = DependencyProperty.Register
		(
			"Version",
			typeof(string),
			typeof(DownloadDialog),
			null
		);
		public string Version
		{
			get { return (string)this.GetValue(VersionProperty); }
			set { this.SetValue(VersionProperty, value); }
		}

		public static readonly DependencyProperty PercentageDownloadedProperty = DependencyProperty.Register
		(
			"PercentageDownloaded",
			typeof(int),
			typeof(DownloadDialog),
			null
		);
		/// <summary>
		/// Copied from each WebClient progress event, so it holds a whole percent for binding.
		/// </summary>
		public int PercentageDownloaded
		{
			get { return (int)this.GetValue(PercentageDownloadedProperty); }
			set { this.SetValue(PercentageDownloadedProperty, value); }
		}

		public static readonly DependencyProperty IsCompleteProperty = DependencyProperty.Register
		(
			"IsComplete",
			typeof(bool),
			typeof(DownloadDialog),
			null
		);
		/// <summary>
		/// Set to true only after the file exists and passes both signature checks; nothing here
		/// sets it back to false.
		/// </summary>
		public bool IsComplete
		{
			get { return (bool)this.GetValue(IsCompleteProperty); }
			set { this.SetValue(IsCompleteProperty, value); }
		}

		/// <summary>
		/// When null, InstallButton_Click falls back to the current directory.
		/// </summary>
		public string ApplicationDirectory { get; set; }
		/// <summary>
		/// When null, InstallButton_Click falls back to the process command line.
		/// </summary>
		public string ApplicationExecutable { get; set; }

		private String Url { get; set; }

		// Constructors

		public DownloadDialog(string url)
		{
			this.Url = url;
			this.InitializeComponent();
		}


		// Window Events

		private void Window_Loaded(object sender, RoutedEventArgs args)
		{
			// Detaches itself, so the download starts once even if Loaded is raised again.
			this.Loaded -= Window_Loaded;

			var filename = Url.Substring(Url.LastIndexOf('/') + 1);
			_tempPath = Environment.ExpandEnvironmentVariables("%temp%\\" + filename);

			// Queued at background priority, so the client is created and the download started
			// after the window's pending work.
			this.Dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)(() =>
			{
				// A null Proxy makes the client connect without any proxy.
				this._webClient = new WebClient { Proxy = null };
				// The user agent comes from application-wide properties and is added only when one
				// has been set.
				if (Application.Current.Properties["UserAgent"] != null)
				{
					_webClient.Headers.Add("user-agent", Application.Current.Properties["UserAgent"].ToString());
				}
				this._webClient.DownloadProgressChanged += this.Client_DownloadProgressChanged;
				this._webClient.DownloadFileCompleted += this.Client_DownloadFileCompleted;
				this._webClient.DownloadFileAsync(new Uri(Url), _tempPath);
			}));
		}

		private void Client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs args)
		{
			this.PercentageDownloaded = args.ProgressPercentage;
		}

		private void Client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs args)
		{
			// The completion arguments are not inspected, so a missing file is the failure signal
			// here.
			if (!File.Exists(_tempPath))
			{
				this.Error();
				return;
			}

			try
			{
				// CreateFromSignedFile throws for a file without a signature, and the catch below
				// turns that into Error.
				var certificates = new X509Certificate2Collection(new X509Certificate2(X509Certificate.CreateFromSignedFile(_tempPath)));
				// Both checks are required: Windows must trust the signature, and a certificate
				// subject must contain one of the two names as a substring.
				if (!IsTrusted(_tempPath) || !certificates.Cast<X509Certificate2>().Any(cert => cert.Subject.Contains("Example Publisher") || cert.Subject.Contains("Belvovan Software")))
				{
					this.Error();
					return;
				}
			}
			catch (Exception)
			{
				this.Error();
				return;
			}

			this.IsComplete = true;
		}

		private void InstallButton_Click(object sender, RoutedEventArgs args)
		{
			var installDirectory = this.ApplicationDirectory ?? Environment.CurrentDirectory;
			var appName = this.ApplicationExecutable ?? Environment.CommandLine;

			string installerPath;
			// Only .exe downloads are run; ToLower lets ".EXE" pass too.
			if (Path.GetExtension(_tempPath).ToLower().Equals(".exe"))
			{
				installerPath = _tempPath;
			}
			else
			{
				this.Error();
				return;
			}

			// A uniquely named .cmd file in temp runs the installer, changes to the install
			// directory, then starts the application, in that order.
			string batPath = Environment.ExpandEnvironmentVariables("%temp%\\" + Guid.NewGuid().ToString() + ".cmd");
			using (var writer = new StreamWriter(batPath))
			{
				writer.WriteLine("\"" + installerPath + "\"");
				writer.WriteLine("cd \"" + installDirectory + "\"");
				writer.WriteLine(appName);
				writer.Close();
			}

			var process = new System.Diagnostics.Process();
			process.StartInfo.FileName = batPath;
			process.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
			process.Start();

			// The process exits right after starting the script, without waiting for it.
			Environment.Exit(0);
		}

		private void CancelButton_Click(object sender, RoutedEventArgs args)
		{
			if (new YesNoDialog { Title = this.Title, Message = "Are you sure you want to cancel?", AdditionalInformation = "If you continue, the update will no longer proceed, and you may be reminded about the update again. To manually start the update process, by click 'Check for Updates' in the 'Help' menu.", WindowStartupLocation = WindowStartupLocation.CenterOwner, Owner = this }.ShowDialog() == true)
			{
				this.Cancel();
			}
		}

		private void Error()
		{
			new MessageDialog { Title = this.Title, Message = "An error occurred during the update. Your files have not been altered.", WindowStartupLocation = WindowStartupLocation.CenterOwner, Owner = this }.ShowDialog();
			this.Cancel();
		}

		private void Cancel()
		{
			// CancelAsync is called only while a transfer is running. Detaching the handlers keeps
			// a late completion from calling Error on a window that is closing.
			if (_webClient.IsBusy)
				_webClient.CancelAsync();
			_webClient.DownloadProgressChanged -= this.Client_DownloadProgressChanged;
			_webClient.DownloadFileCompleted -= this.Client_DownloadFileCompleted;

			// Closes with a null result; VersionChecker opens this window with ShowDialog.
			this.DialogResult = null;
			this.Close();
		}

		/// <summary>
		/// Unicode marshalling sends the path as a UTF-16 string for the wide-character API.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct WinTrustFileInfo
		{
			public int cbStruct;
			public string pcwszFilePath;
			public IntPtr hFile;
			public IntPtr pgKnownSubject;
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct WinTrustData
		{
			public int cbStruct;
			public IntPtr pPolicyCallbackData;
			public IntPtr pSIPClientData;
			public int dwUIChoice;
			public int fdwRevocationChecks;
			public int dwUnionChoice;
			public IntPtr pFile;
			public int dwStateAction;
			public IntPtr hWVTStateData;
			public IntPtr pwszURLReference;
			public int dwProvFlags;
			public int dwUIContext;
		}

		[DllImport("wintrust.dll", CharSet = CharSet.Unicode)]
		private static extern int WinVerifyTrust(IntPtr hwnd, ref Guid pgActionID, ref WinTrustData pWVTData);

		private static bool IsTrusted(string path)
		{
			// The file info is copied into unmanaged memory because WinTrustData refers to it only
			// through the pFile pointer.
			var file = new WinTrustFileInfo { cbStruct = Marshal.SizeOf(typeof(WinTrustFileInfo)), pcwszFilePath = path };
			var filePtr = Marshal.AllocHGlobal(file.cbStruct);
			Marshal.StructureToPtr(file, filePtr, false);
			try
			{
				var data = new WinTrustData { cbStruct = Marshal.SizeOf(typeof(WinTrustData)), dwUIChoice = 2, dwUnionChoice = 1, pFile = filePtr };
				var action = new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE");
				// A zero return means the file is trusted; any other code gives false.
				return WinVerifyTrust(IntPtr.Zero, ref action, ref data) == 0;
			}
			finally
			{
				// DestroyStructure frees the marshalled path string before FreeHGlobal releases
				// the block itself.
				Marshal.DestroyStructure(filePtr, typeof(WinTrustFileInfo));
				Marshal.FreeHGlobal(filePtr);
			}
		}
	}
}
