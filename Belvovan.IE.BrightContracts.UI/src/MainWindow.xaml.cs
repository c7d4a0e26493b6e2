/*
 * Runs the program's main window: on load it refreshes the stored JLC agreements from an embedded
 * XML resource, sets the title from the licence state, starts a timer that schedules contract
 * status updates, and registers child controls as handlers for top-level navigation segments.
 * Navigation reaches Navigate through Navigator.Allowed; Navigate stores the first segment in Path
 * and passes the rest of the path to the matching handler. Update checks for handbook and contract
 * section definitions run on worker threads and post their results to the UI thread through the
 * Available... dependency properties. The Accept methods then download and install a pending
 * definition, and the Skip methods record its date so it is not offered again. Window_Closed tears
 * down timers, child windows, threads and the Entities context in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Objects;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Threading;
using System.Xml;
using Belvovan.IE.BrightContracts.Controls;
using Belvovan.IE.BrightContracts.Data;
using Belvovan.IE.BrightContracts.Properties;
using Belvovan.IE.BrightContracts.UI.EmployeesAndContracts;
using Belvovan.IE.BrightContracts.UI.Employers;
using Belvovan.IE.BrightContracts.UI.Handbooks;
using Belvovan.IE.BrightContracts.UI.PrivacyPolicies;
using Belvovan.IE.BrightContracts.UI.Summary;
using Belvovan.Utilities;
using Belvovan.Windows;
using Belvovan.Windows.Controls;
using Belvovan.Windows.Navigation;

namespace Belvovan.IE.BrightContracts.UI
{
    internal partial class MainWindow : Belvovan.IE.BrightContracts.Controls.Window, INavigator, INavigationPathHandler
    {
        /// <summary>
        /// Raised once, from a thread pool timer callback about 2.5 seconds after the navigation
        /// control loads, so handlers run off the UI thread.
        /// </summary>
        public event EventHandler Opened;

        /// <summary>
        /// Holds the name of the current top-level section; Navigate sets it even when no handler
        /// is registered for that name.
        /// </summary>
        public static readonly DependencyProperty PathProperty = DependencyProperty.Register("Path", typeof (string), typeof (MainWindow), null);

        /// <summary>
        /// Period in milliseconds for the contract status timer: 300000 ms is five minutes.
        /// </summary>
        private const int CheckContractDatesPeriod = 300000;

        private readonly Navigator _navigator = new Navigator();
        /// <summary>
        /// Keyed by the first segment of a navigation path; filled in Window_Loaded and used by
        /// Navigate.
        /// </summary>
        private readonly Dictionary<string, INavigationPathHandler> _pathHandlers = new Dictionary<string, INavigationPathHandler>();
        /// <summary>
        /// Windows added by RegisterChildWindow; each removes itself when closed, and any still
        /// open are closed in Window_Closed.
        /// </summary>
        private readonly List<System.Windows.Window> _childWindows = new List<System.Windows.Window>();
        /// <summary>
        /// Threads in this list are aborted in Window_Closed.
        /// </summary>
        private readonly List<Thread> _childThreads = new List<Thread>();

        /// <summary>
        /// Fires immediately and then every CheckContractDatesPeriod on a thread pool thread;
        /// disposed in Window_Closed.
        /// </summary>
        private System.Threading.Timer _timer;
        /// <summary>
        /// One-shot timer that raises Opened; its callback disposes it.
        /// </summary>
        private System.Threading.Timer _openedTimer;
        /// <summary>
        /// -1 means the glass height has not been measured yet; the first UseAeroInterface call
        /// captures it and later composition changes reuse that value.
        /// </summary>
        private int _aeroGlassHeight = -1;
        /// <summary>
        /// Window message sent when desktop composition is switched on or off, handled in WndProc.
        /// </summary>
        private const int WmDwmCompositionChanged = 0x031E;
        /// <summary>
        /// Volatile because the update-check worker threads read it; set once on load when Alt is
        /// held, and when true it appends beta=true to every update URL.
        /// </summary>
        private volatile bool _checkForBetaVersions;

        /// <summary>
        /// Subscribes to temporary file creation before InitializeComponent; the handler is removed
        /// in Window_Closed. The entities argument must not be null.
        /// </summary>
        public MainWindow(Entities entities, string filePath)
        {
            Entities = entities;
            Entities.CreatedTemporaryFile += Entities_CreatedTemporaryFile;

            DataFilePath = filePath;

            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            // Unsubscribes itself so the load work runs only once, even if the window is loaded
            // again.
            Loaded -= Window_Loaded;

            ((App) Application.Current).EmployeeNameDisplayStyleChanged += App_EmployeeNameDisplayStyleChanged;
            ((App) Application.Current).EmployeeOrderingMethodChanged += App_EmployeeOrderingMethodChanged;

            // Taken here, after load, because the native window handle exists only once the window
            // has been shown.
            Handle = new WindowInteropHelper(this).Handle;

			// Builds a culture from the current culture's name and overrides only the long date
			// pattern: day number, full month name, a comma, then the four-digit year. It is set
			// before UpdateData, so DateTime.Parse there uses this thread culture.
			var cultureInfo = CultureInfo.CreateSpecificCulture(CultureInfo.CurrentCulture.Name);
			cultureInfo.DateTimeFormat.LongDatePattern = "d MMMM, yyyy";			
			Thread.CurrentThread.CurrentCulture = cultureInfo;

            // Runs synchronously on the UI thread and saves to the database before the rest of the
            // setup.
            UpdateData();

            ((App) Application.Current).LicenceChanged += App_LicenceChanged;

            // Called once with null arguments to set the initial title; the handler ignores its
            // arguments.
            App_LicenceChanged(null, null);

            // A due time of 0 makes the first status update run at once, then every five minutes,
            // always on a thread pool thread.
            _timer = new System.Threading.Timer(e => Entities.ScheduleUpdateStatusOfAllContracts(), null, 0, CheckContractDatesPeriod);
            Navigator.Allowed += Navigator_NavigationAllowed;

            // These keys must match the first instruction name produced by navigation; any other
            // name only sets Path.
            _pathHandlers["Summary"] = SummaryControl;
            _pathHandlers["Employer"] = EmployerControl;
            _pathHandlers["Handbook"] = HandbooksControl;
            _pathHandlers["Employees"] = EmployeesControl;
            _pathHandlers["PrivacyPolicy"] = PrivacyPolicy;

            // Deferred until the navigation control has loaded so the opened timer and the first
            // navigation to Summary start after layout.
            NavigationControl.Loaded += NavigationControl_Loaded;
            
            // Reset the relevant values in the database so we can check them out when running under Visual Studio.
            if (Debugger.IsAttached)
            {
                Entities.Employer.OverridingHandbookSectionsDefinitionDate = null;
                Entities.Employer.OverridingContractSectionsDefinitionDate = null;
                Entities.SaveChanges();
            }
						
            // Read only at load time: holding Alt while the window loads turns on beta definition
            // checks for this session.
            _checkForBetaVersions = Keyboard.Modifiers == ModifierKeys.Alt;
            
            // Both checks start worker threads and return at once, so the window does not wait for
            // the network.
            CheckUpdateForHandbookSectionsDefinition();
            CheckUpdateForContractSectionsDefinition();            
        }        

        /// <summary>
        /// The native window exists at SourceInitialized, so the message hook can be attached and
        /// glass applied before first display.
        /// </summary>
        private void Window_OnSourceInitialized(object sender, EventArgs args)
        {
            (PresentationSource.FromVisual(this) as HwndSource)?.AddHook(WndProc);

            UseAeroInterface();
        }

        /// <summary>
        /// Reacts only to composition changes, switching to glass or opaque chrome to match;
        /// handled is left false so the message still reaches normal processing.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WmDwmCompositionChanged)
            {
                if (WindowUtilities.DwmIsCompositionEnabled())
                    UseAeroInterface();
                else
                    UseNonAeroInterface();
            }

            return hwnd;
        }

        /// <summary>
        /// Extends glass down from the top by the navigation control's height; if the extension
        /// call reports failure, falls back to the opaque look.
        /// </summary>
        private void UseAeroInterface()
        {
            if (_aeroGlassHeight == -1)
            {
                // The cast truncates, so an ActualHeight of 48.6 becomes 48.
                _aeroGlassHeight = (int) NavigationControl.ActualHeight;
            }

            if (Belvovan.Windows.WindowUtilities.ExtendAeroGlass(this, 0, _aeroGlassHeight, 0, 0))
            {
                NavigationControl.MakeTransparent();

                // With glass active the top border line is removed so the glass meets the content
                // area directly.
                MainBorder.BorderThickness = new Thickness(0, 0, 0, 0);
            }
            else
                UseNonAeroInterface();
        }

        private void UseNonAeroInterface()
        {
            // Opaque look: solid navigation background plus a one-pixel top border.
            NavigationControl.MakeOpaque();

            MainBorder.BorderThickness = new Thickness(0, 1, 0, 0);
        }

        /// <summary>
        /// Each JlcAgreement element is matched to an existing row by its Id attribute against
        /// AdminId; elements with no matching row are skipped, so no new agreements are created.
        /// The flag is then cleared and the context saved whatever its earlier value.
        /// </summary>
        private void UpdateData()
        {
            var definitionDocument = new XmlDocument();

            using (var reader = new StreamReader(Assembly.GetAssembly(typeof (JlcAgreement)).GetManifestResourceStream("Belvovan.IE.BrightContracts.Data.Resources.JlcAgreementsDefinition.xml")))
            {
                definitionDocument.LoadXml(reader.ReadToEnd());
            }

            foreach (XmlElement agreementElement in definitionDocument.DocumentElement.SelectNodes("JlcAgreement"))
            {
                // A missing or non-numeric Id makes int.Parse throw, which stops the loop and
                // escapes Window_Loaded.
                var adminId = int.Parse(agreementElement.GetAttribute("Id"));
                var agreement = Entities.JlcAgreements.FirstOrDefault(e => e.AdminId == adminId);

                if (agreement != null)
                {
                    agreement.EmploymentArea = agreementElement.GetAttribute("EmploymentArea");

                    // HasAttribute separates a missing attribute, stored as null, from one that is
                    // present; the same pattern is used for every optional text field below.
                    agreement.Description = agreementElement.HasAttribute("Description") ? agreementElement.GetAttribute("Description") : null;                    

                    // DateOfOrder is required; DateTime.Parse reads it with the thread culture set
                    // in Window_Loaded and throws when the attribute is missing or malformed.
                    agreement.DateOfOrder = DateTime.Parse(agreementElement.GetAttribute("DateOfOrder"));
                    agreement.NotesOnDateOfOrder = agreementElement.HasAttribute("NotesOnDateOfOrder") ? agreementElement.GetAttribute("NotesOnDateOfOrder") : null;
                    agreement.DownloadForDateOfOrderFileName = agreementElement.HasAttribute("DownloadForDateOfOrderFileName") ? agreementElement.GetAttribute("DownloadForDateOfOrderFileName") : null;
                    // File sizes are optional integers: absent gives null, present but non-numeric
                    // makes int.Parse throw.
                    agreement.DownloadForDateOfOrderFileSize = agreementElement.HasAttribute("DownloadForDateOfOrderFileSize") ? int.Parse(agreementElement.GetAttribute("DownloadForDateOfOrderFileSize")) : (int?) null;
                    agreement.DownloadForDateOfOrderFileType = agreementElement.HasAttribute("DownloadForDateOfOrderFileType") ? agreementElement.GetAttribute("DownloadForDateOfOrderFileType") : null;

                    agreement.HoursDescription = agreementElement.HasAttribute("HoursDescription") ? agreementElement.GetAttribute("HoursDescription") : null;
                    agreement.NotesOnHours = agreementElement.HasAttribute("NotesOnHours") ? agreementElement.GetAttribute("NotesOnHours") : null;

                    agreement.AdultRateDescription = agreementElement.HasAttribute("AdultRateDescription") ? agreementElement.GetAttribute("AdultRateDescription") : null;
                    agreement.NotesOnAdultRate = agreementElement.HasAttribute("NotesOnAdultRate") ? agreementElement.GetAttribute("NotesOnAdultRate") : null;
                    agreement.DownloadForAdultRateFileName = agreementElement.HasAttribute("DownloadForAdultRateFileName") ? agreementElement.GetAttribute("DownloadForAdultRateFileName") : null;
                    agreement.DownloadForAdultRateFileSize = agreementElement.HasAttribute("DownloadForAdultRateFileSize") ? int.Parse(agreementElement.GetAttribute("DownloadForAdultRateFileSize")) : (int?) null;
                    agreement.DownloadForAdultRateFileType = agreementElement.HasAttribute("DownloadForAdultRateFileType") ? agreementElement.GetAttribute("DownloadForAdultRateFileType") : null;

                    agreement.Under18RateDescription = agreementElement.HasAttribute("Under18RateDescription") ? agreementElement.GetAttribute("Under18RateDescription") : null;
                    agreement.NotesOnUnder18Rate = agreementElement.HasAttribute("NotesOnUnder18Rate") ? agreementElement.GetAttribute("NotesOnUnder18Rate") : null;

                    agreement.OvertimeRateDescription = agreementElement.HasAttribute("OvertimeRateDescription") ? agreementElement.GetAttribute("OvertimeRateDescription") : null;
                    agreement.NotesOnOvertimeRate = agreementElement.HasAttribute("NotesOnOvertimeRate") ? agreementElement.GetAttribute("NotesOnOvertimeRate") : null;

                    agreement.SundayRateDescription = agreementElement.HasAttribute("SundayRateDescription") ? agreementElement.GetAttribute("SundayRateDescription") : null;
                    agreement.NotesOnSundayRate = agreementElement.HasAttribute("NotesOnSundayRate") ? agreementElement.GetAttribute("NotesOnSundayRate") : null;

                    // Only the exact value "1" gives true; "true", "yes" or a missing attribute
                    // all give false. The other Is... flags follow the same rule.
                    agreement.IsPensionApplicable = agreementElement.GetAttribute("IsPensionApplicable") == "1";
                    agreement.NotesOnPension = agreementElement.HasAttribute("NotesOnPension") ? agreementElement.GetAttribute("NotesOnPension") : null;

                    agreement.IsSickPayApplicable = agreementElement.GetAttribute("IsSickPayApplicable") == "1";
                    agreement.NotesOnSickPay = agreementElement.HasAttribute("NotesOnSickPay") ? agreementElement.GetAttribute("NotesOnSickPay") : null;

                    agreement.IsRestPeriodsApplicable = agreementElement.GetAttribute("IsRestPeriodsApplicable") == "1";
                    agreement.NotesOnRestPeriods = agreementElement.HasAttribute("NotesOnRestPeriods") ? agreementElement.GetAttribute("NotesOnRestPeriods") : null;

                    agreement.IsHolidaysApplicable = agreementElement.GetAttribute("IsHolidaysApplicable") == "1";
                    agreement.NotesOnHolidays = agreementElement.HasAttribute("NotesOnHolidays") ? agreementElement.GetAttribute("NotesOnHolidays") : null;

                    agreement.IsBoardAndLodgingsApplicable = agreementElement.GetAttribute("IsBoardAndLodgingsApplicable") == "1";
                    agreement.NotesOnBoardAndLodgings = agreementElement.HasAttribute("NotesOnBoardAndLodgings") ? agreementElement.GetAttribute("NotesOnBoardAndLodgings") : null;

                    agreement.IsUnsocialHoursApplicable = agreementElement.GetAttribute("IsUnsocialHoursApplicable") == "1";
                    agreement.NotesOnUnsocialHours = agreementElement.HasAttribute("NotesOnUnsocialHours") ? agreementElement.GetAttribute("NotesOnUnsocialHours") : null;

                    agreement.MiscellaneousNotes = agreementElement.HasAttribute("MiscellaneousNotes") ? agreementElement.GetAttribute("MiscellaneousNotes") : null;

                    agreement.IsRelevant = agreementElement.GetAttribute("IsRelevant") == "1";
                }
            }

            // Cleared after the refresh; this method itself does not check the flag before
            // running.
            Entities.Employer.IsUpdateJlcAgreements = false;
            Entities.SaveChanges();

            Console.WriteLine("Updated JLC agreements");
        }

        private void App_LicenceChanged(object sender, ItemEventArgs<Belvovan.Utilities.Licensing.Licence> args)
        {
            // Employer name, then an expiry suffix taking precedence over a trial suffix, then a
            // separator and the application name; when neither applies, the null middle part adds
            // nothing to Concat.
            Title = string.Concat(Entities.Employer.Name, ((App) Application.Current).Licence.IsExpired() ? " (LICENCE EXPIRED)" : ((App) Application.Current).IsTrialVersion(Entities) ? " (TRIAL MODE)" : null, " - ", "Bright Contracts");
        }

        private void Navigator_NavigationAllowed(object sender, NavigationEventArgs args)
        {
            // Forwards every navigation the Navigator allows to this window's own Navigate.
            Navigate(args.NavigationPath);
        }

        private void NavigationControl_Loaded(object sender, RoutedEventArgs args)
        {
            // One-shot: the handler removes itself so the opened timer and the first navigation
            // happen only once.
            NavigationControl.Loaded -= NavigationControl_Loaded;

            // Due time 2500 ms with period Timeout.Infinite, so the callback runs exactly once.
            _openedTimer = new System.Threading.Timer(OpenedTimer_Callback, null, 2500, Timeout.Infinite);

            Navigator.Navigate(Dispatcher, "Summary");
        }

        /// <summary>
        /// Runs on a thread pool thread: raises Opened, disposes its own timer, then looks for a
        /// pending auto import.
        /// </summary>
        private void OpenedTimer_Callback(object state)
        {
            Opened?.Invoke(this, EventArgs.Empty);

            _openedTimer.Dispose();

            HandleAutoImport();
        }

        public void Reopen()
        {
            // Brings the existing window forward and checks again for an auto import path set
            // since the last check.
            Activate();
            HandleAutoImport();
        }

        /// <summary>
        /// When the app's auto import path is set and the directory exists, schedules the ImportTpm
        /// command on the UI thread 500 ms later with "Date Added" as parameter; otherwise clears
        /// the path so later calls do not retry a missing folder. Building the DispatcherTimer on
        /// this window's Dispatcher lets it be started from the opened timer thread and still tick
        /// on the UI thread.
        /// </summary>
        private void HandleAutoImport()
        {
            if (!string.IsNullOrWhiteSpace(((App) Application.Current).AutoTpmImportPath) && Directory.Exists(((App) Application.Current).AutoTpmImportPath))
            {
                var timer = new System.Windows.Threading.DispatcherTimer(System.Windows.Threading.DispatcherPriority.Background, Dispatcher)
                {
                    Interval = TimeSpan.FromMilliseconds(500)
                };

                timer.Tick += (s, a) =>
                    {
                        // Stopped on the first tick so the import runs only once per schedule.
                        timer.Stop();
                        Commands.ImportTpm.Execute("Date Added", NavigationControl);
                    };

                timer.Start();

                // Returning here skips the reset below, so the path stays set while the import is
                // scheduled.
                return;
            }

            ((App) Application.Current).AutoTpmImportPath = null;
        }

        public void Navigate(NavigationPath navigationPath)
        {
            // The path must have at least one instruction; First throws on an empty one.
            Path = navigationPath.Instructions.First().Name;

            // Handlers get the remaining sub-path, so a two-segment path sends its second segment
            // to the control registered under the first.
            if (_pathHandlers.ContainsKey(Path))
                _pathHandlers[Path].Navigate(navigationPath.GetSubPath());
        }

        internal void RegisterChildWindow(System.Windows.Window window)
        {
            // On close the window's DataContext is cleared and it is removed from the list, so
            // closed windows are not closed again in Window_Closed.
            window.Closed += (s, a) =>
                {
                    window.DataContext = null;
                    _childWindows.Remove(window);
                };

            _childWindows.Add(window);
        }

        private void Window_Closed(object sender, EventArgs args)
        {
            // Synchronous Invoke at SystemIdle priority returns only after queued dispatcher work
            // of higher priority has run, so pending UI work finishes before teardown.
            Dispatcher.Invoke(DispatcherPriority.SystemIdle, (DispatcherOperationCallback) delegate { return null; }, null);

            EmployerControl.EmployerDetailsControl.DeinitializeTips();
            EmployeesControl.EmployeeControl.DeinitializeTips();
            EmployeesControl.ContractControl.DeinitializeTips();

            // The status timer is disposed before the entities are shut down and disposed below.
            _timer.Dispose();

            // Iterates over a copy because closing a window runs its Closed handler, which removes
            // it from _childWindows during the loop.
            foreach (var window in _childWindows.ToList())
                window.Close();

            _childWindows.Clear();

            foreach (var thread in _childThreads.ToList())
                thread.Abort();

            _childThreads.Clear();

            Entities.CreatedTemporaryFile -= Entities_CreatedTemporaryFile;
            // The order is shutdown, close the connection, dispose, then null the reference.
            Entities.Shutdown();
            Entities.Connection.Close();
            Entities.Dispose();
            Entities = null;

            // The app-level event subscriptions made in Window_Loaded are removed so the App no
            // longer holds this window through them.
            Navigator.Allowed -= Navigator_NavigationAllowed;
            ((App) Application.Current).LicenceChanged -= App_LicenceChanged;
            ((App) Application.Current).EmployeeNameDisplayStyleChanged -= App_EmployeeNameDisplayStyleChanged;
            ((App) Application.Current).EmployeeOrderingMethodChanged -= App_EmployeeOrderingMethodChanged;
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs args)
        {
            // Lets the user drag the window by the border, needed when glass chrome replaces the
            // normal title area.
            DragMove();
        }

        private void ContentControl_MouseDoubleClick(object sender, MouseButtonEventArgs args)
        {
            // Double-click toggles between maximised and normal.
            WindowState = WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized;
        }

        private void JlcInformation_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // The parameter must be a boxed int agreement Id; any other type makes the cast throw,
            // and First throws when no row has that Id.
            var jlcAgreementId = (int) args.Parameter;

            var agreement = Entities.JlcAgreements.First(e => e.Id == jlcAgreementId);

            var window = new FlowDocumentViewerWindow(Settings.Default)
                {
                    Title = string.Format("JLC Agreement - {0}", agreement.EmploymentArea),
                    FlowDocument = new JlcAgreementFlowDocument
                        {
                            DataContext = agreement
                        }
                };
            
            // On close, the viewer's dispatcher is flushed at SystemIdle so its pending work
            // finishes before the window goes.
            window.Closed += (s, a) =>
                {
                    window.Dispatcher.Invoke(DispatcherPriority.SystemIdle, (DispatcherOperationCallback) delegate { return null; }, null);
                };

            // Registered so it is closed together with the main window.
            RegisterChildWindow(window);
            
            window.Show();
        }

        internal void App_EmployeeNameDisplayStyleChanged(object sender, EventArgs args)
        {
            // Queued at Background priority, then refreshes only TextBlocks whose Text uses a
            // multi-binding with EmployeeToStringConverter, so employee names redraw in the new
            // style without rebuilding bindings.
            Dispatcher.BeginInvoke(DispatcherPriority.Background, (Action) delegate
                {
                    foreach (var textBlock in this.FindVisualDescendants<TextBlock>(e => BindingOperations.GetMultiBindingExpression(e, TextBlock.TextProperty) != null))
                    {
                        var bindingExpression = BindingOperations.GetMultiBindingExpression(textBlock, TextBlock.TextProperty);

                        if (bindingExpression.ParentMultiBinding.Converter is Converters.EmployeeToStringConverter)
                        {
                            bindingExpression.UpdateTarget();
                        }
                    }
                });
        }

        internal void App_EmployeeOrderingMethodChanged(object sender, EventArgs args)
        {
            // Both lists re-sort in place when the app's employee ordering setting changes.
            SummaryControl.RefreshListOrder();
            EmployeesControl.RefreshListOrder();
        }        

        /// <summary>
        /// The local baseline is the later of the stored definition's Date attribute and the
        /// overriding date, with DateTime.MinValue when no override is set. It is computed on the
        /// calling thread before the worker starts. The worker fetches the server version, and only
        /// a strictly later server date sets the Available properties. Any failure, from network to
        /// parsing, is swallowed, so no update is offered.
        /// </summary>
        public void CheckUpdateForHandbookSectionsDefinition()
        {
            var xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(Entities.Employer.HandbookSectionsDefinition);

            // Dates use the "s" sortable pattern, yyyy-MM-ddTHH:mm:ss; a missing Date attribute
            // makes ParseExact throw here on the calling thread.
            var date = DateTimeUtilities.Max(DateTime.ParseExact(xmlDocument.DocumentElement.GetAttribute("Date"), "s", CultureInfo.CurrentCulture), Entities.Employer.OverridingHandbookSectionsDefinitionDate ?? DateTime.MinValue);

            var thread = new Thread(delegate()
                {
                    // The base URL comes from the Connect.Url app setting, or Connect.Url.Debugger
                    // when a debugger is attached; when beta is off the null argument formats as
                    // nothing.
                    string url = string.Format("{0}GetHandbookSectionsDefinitionVersion.ashx?Template={1}{2}",
                                               ConfigurationManager.AppSettings["Connect.Url" + (Debugger.IsAttached ? ".Debugger" : string.Empty)], Entities.Employer.TemplateId,
                                               _checkForBetaVersions ? "&beta=true" : null);

                    var webRequest = (HttpWebRequest) WebRequest.Create(url);
                    Belvovan.Utilities.NetUtilities.UseWindowsApplicationProxySettings(webRequest);

                    // The user agent is set only when the App has stored one under "UserAgent".
                    if (Application.Current.Properties["UserAgent"] != null)
                        webRequest.UserAgent = Application.Current.Properties["UserAgent"].ToString();

                    string releaseNotes = null;

                    try
                        {
                            string notepadXml;

                            using (var response = webRequest.GetResponse())
                                {
                                    var stream = response.GetResponseStream();

                                    // A null stream is turned into an exception so the catch below
                                    // handles it like any other failure.
                                    if (stream == null) throw new Exception();

                                    using (var streamReader = new StreamReader(stream, Encoding.UTF8))
                                        notepadXml = streamReader.ReadToEnd();
                                }

                            var serverXmlDocument = new XmlDocument();
                            serverXmlDocument.LoadXml(notepadXml);

                            var serverDate = DateTime.ParseExact(serverXmlDocument.DocumentElement.GetAttribute("Date"), "s", CultureInfo.CurrentCulture);

                            var releaseNotesElement = serverXmlDocument.DocumentElement.SelectSingleNode("ReleaseNotes") as XmlElement;
                            if (releaseNotesElement != null) releaseNotes = releaseNotesElement.InnerText;

                            // Dependency properties belong to the UI thread, so the result is
                            // posted there instead of set from the worker.
                            Dispatcher.BeginInvoke((Action) delegate
                                {
                                    // Strictly greater: a server date equal to the baseline offers
                                    // nothing.
                                    if (serverDate > date)
                                    {
                                        AvailableHandbookSectionsDefinitionDate = serverDate;
                                        AvailableHandbookSectionsDefinitionReleaseNotes = releaseNotes;
                                    }
                                });
                        }
                    catch (Exception)
                        {
                            // ignored
                        }
                });

            thread.Start();
        }

        /// <summary>
        /// Returns true with nothing to do when no update is pending. It reads a dependency
        /// property directly, so it must be called on the window's thread. A failed download clears
        /// the waiting state and returns false with the pending update still offered. On success
        /// the raw XML goes to PrepareHandbookSectionsDefinitionUpdate, the pending state is
        /// cleared and a new check starts. SaveChanges is not called here.
        /// </summary>
        public bool AcceptUpdateForHandbookSectionsDefinition()
        {
            if (!AvailableHandbookSectionsDefinitionDate.HasValue) return true;

            Dispatcher.Invoke((Action) (() => IsWaiting = true));

            string url = string.Format("{0}GetHandbookSectionsDefinition.ashx?Template={1}{2}",
                                        ConfigurationManager.AppSettings["Connect.Url" + (Debugger.IsAttached ? ".Debugger" : string.Empty)], Entities.Employer.TemplateId,
                                        _checkForBetaVersions ? "&beta=true" : null);

            var webRequest = (HttpWebRequest) WebRequest.Create(url);
            Belvovan.Utilities.NetUtilities.UseWindowsApplicationProxySettings(webRequest);

            if (Application.Current.Properties["UserAgent"] != null)
                webRequest.UserAgent = Application.Current.Properties["UserAgent"].ToString();

            string notepadXml;

            try
                {
                    using (var response = webRequest.GetResponse())
                        {
                            var stream = response.GetResponseStream();

                            if (stream == null) throw new Exception();

                            using (var streamReader = new StreamReader(stream, Encoding.UTF8))
                                notepadXml = streamReader.ReadToEnd();
                        }
                }
            catch (Exception)
                {
                    Dispatcher.Invoke((Action) (() => IsWaiting = false));
                    return false;
                }

            Entities.Employer.PrepareHandbookSectionsDefinitionUpdate(notepadXml);

            AvailableHandbookSectionsDefinitionDate = null;
            AvailableHandbookSectionsDefinitionReleaseNotes = null;

            // Re-checking compares against the baseline after the update, in case the server has
            // an even newer version.
            CheckUpdateForHandbookSectionsDefinition();

            Dispatcher.Invoke((Action) (() => IsWaiting = false));

            return true;
        }

        /// <summary>
        /// Stores the offered date as the overriding date, so the next check's baseline is at least
        /// that date and only a strictly newer version is offered. Nothing is saved here.
        /// </summary>
        public void SkipUpdateForHandbookSectionsDefinition()
        {
            if (!AvailableHandbookSectionsDefinitionDate.HasValue) return;

            Entities.Employer.OverridingHandbookSectionsDefinitionDate = AvailableHandbookSectionsDefinitionDate;

            AvailableHandbookSectionsDefinitionDate = null;
            AvailableHandbookSectionsDefinitionReleaseNotes = null;
        }

        /// <summary>
        /// Null means no newer handbook definition is known; set by the check's UI callback and
        /// cleared by Accept and Skip.
        /// </summary>
        public static readonly DependencyProperty AvailableHandbookSectionsDefinitionDateProperty = DependencyProperty.Register("AvailableHandbookSectionsDefinitionDate", typeof (DateTime?), typeof (MainWindow), null);

        public DateTime? AvailableHandbookSectionsDefinitionDate
        {
            get { return (DateTime?) GetValue(AvailableHandbookSectionsDefinitionDateProperty); }
            set { SetValue(AvailableHandbookSectionsDefinitionDateProperty, value); }
        }

        /// <summary>
        /// Release notes for the pending handbook definition, or null when the server sent no
        /// ReleaseNotes element.
        /// </summary>
        public static readonly DependencyProperty AvailableHandbookSectionsDefinitionReleaseNotesProperty = DependencyProperty.Register("AvailableHandbookSectionsDefinitionReleaseNotes", typeof (string), typeof (MainWindow), null);

        public string AvailableHandbookSectionsDefinitionReleaseNotes
        {
            get { return (string) GetValue(AvailableHandbookSectionsDefinitionReleaseNotesProperty); }
            set { SetValue(AvailableHandbookSectionsDefinitionReleaseNotesProperty, value); }
        }

        /// <summary>
        /// Same flow as the handbook check, except the baseline is the latest Date among stored
        /// ContractSectionsDefinitions rows, combined with the contract overriding date.
        /// </summary>
        public void CheckUpdateForContractSectionsDefinition()
        {
            var date = DateTimeUtilities.Max(Entities.ContractSectionsDefinitions.Max(e => e.Date), Entities.Employer.OverridingContractSectionsDefinitionDate ?? DateTime.MinValue);

            var thread = new Thread(delegate()
                {
                    string url = string.Format("{0}GetContractSectionsDefinitionVersion.ashx?Template={1}{2}",
                                               ConfigurationManager.AppSettings["Connect.Url" + (Debugger.IsAttached ? ".Debugger" : string.Empty)], Entities.Employer.TemplateId,
                                               _checkForBetaVersions ? "&beta=true" : null);

                    var webRequest = (HttpWebRequest) WebRequest.Create(url);
                    Belvovan.Utilities.NetUtilities.UseWindowsApplicationProxySettings(webRequest);

                    if (Application.Current.Properties["UserAgent"] != null)
                        webRequest.UserAgent = Application.Current.Properties["UserAgent"].ToString();

                    string releaseNotes = null;

                    try
                        {
                            string notepadXml;

                            using (var response = webRequest.GetResponse())
                                {
                                    var stream = response.GetResponseStream();

                                    if (stream == null) throw new Exception();

                                    using (var streamReader = new StreamReader(stream, Encoding.UTF8))
                                        notepadXml = streamReader.ReadToEnd();
                                }

                            var serverXmlDocument = new XmlDocument();
                            serverXmlDocument.LoadXml(notepadXml);

                            var serverDate = DateTime.ParseExact(serverXmlDocument.DocumentElement.GetAttribute("Date"), "s", CultureInfo.CurrentCulture);

                            var releaseNotesElement = serverXmlDocument.DocumentElement.SelectSingleNode("ReleaseNotes") as XmlElement;
                            if (releaseNotesElement != null) releaseNotes = releaseNotesElement.InnerText;

                            // Posted to the UI thread because these dependency properties can only
                            // be set there.
                            Dispatcher.BeginInvoke((Action) delegate
                                {
                                    if (serverDate > date)
                                    {
                                        AvailableContractSectionsDefinitionDate = serverDate;
                                        AvailableContractSectionsDefinitionReleaseNotes = releaseNotes;
                                    }
                                });
                        }
                    catch (Exception)
                        {
                            // ignored
                        }
                });

            thread.Start();
        }

        /// <summary>
        /// Installs a pending contract definition, writing a before-and-after console listing of
        /// every stored definition and how many contracts use it. Unlike the handbook version, it
        /// stores the downloaded text as a new row dated from its first timestamp and saves itself.
        /// </summary>
        public bool AcceptUpdateForContractSectionsDefinition()
        {
            if (!AvailableContractSectionsDefinitionDate.HasValue) return true;

            Console.WriteLine();
            Console.WriteLine("-- BEFORE --");

            foreach (var definition in Entities.ContractSectionsDefinitions)
            {
                Console.WriteLine(definition.Date);
                Console.WriteLine("    " + Entities.Contracts.Count(e => e.ContractSectionsDefinitionId == definition.Id) + " contract(s)");
            }

            Console.WriteLine();
            
            Dispatcher.Invoke((Action) (() => IsWaiting = true));

            string url = string.Format("{0}GetContractSectionsDefinition.ashx?Template={1}{2}",
                                        ConfigurationManager.AppSettings["Connect.Url" + (Debugger.IsAttached ? ".Debugger" : string.Empty)], Entities.Employer.TemplateId,
                                        _checkForBetaVersions ? "&beta=true" : null);

            var webRequest = (HttpWebRequest) WebRequest.Create(url);
            Belvovan.Utilities.NetUtilities.UseWindowsApplicationProxySettings(webRequest);

            if (Application.Current.Properties["UserAgent"] != null)
                webRequest.UserAgent = Application.Current.Properties["UserAgent"].ToString();

            string notepadXml;

            try
                {
                    using (var response = webRequest.GetResponse())
                        {
                            var stream = response.GetResponseStream();

                            if (stream == null) throw new Exception();

                            using (var streamReader = new StreamReader(stream, Encoding.UTF8))
                                notepadXml = streamReader.ReadToEnd();
                        }
                }
            catch (Exception)
                {
                    Dispatcher.Invoke((Action) (() => IsWaiting = false));
                    return false;
                }

            // Scans the raw text for the first timestamp anywhere in it; the download is not
            // parsed as XML here. No match clears the waiting state and returns false.
            var match = Regex.Match(notepadXml, @"\d\d\d\d\-\d\d\-\d\dT\d\d\:\d\d\:\d\d");
            if (!match.Success)
            {
                Dispatcher.Invoke((Action) (() => IsWaiting = false));
                return false;
            }

            var date = DateTime.ParseExact(match.Value, "yyyy-MM-ddTHH:mm:ss", CultureInfo.CurrentCulture);

            // The new row keeps the raw downloaded text as Content and the matched timestamp as
            // Date.
            Entities.ContractSectionsDefinitions.AddObject(new ContractSectionsDefinition
                {
                    Date = date,
                    Content = notepadXml
                });

            // Deletes only definitions older than the new one that no contract references, so
            // existing contracts keep their definitions. For example, with an older definition
            // used by three contracts and another used by none, only the unused one is deleted.
            // The new row is kept because its date is not earlier than itself. ToList runs the
            // query before any deletion.
            foreach (var definition in Entities.ContractSectionsDefinitions.Where(e => e.Date < date && !Entities.Contracts.Select(f => f.ContractSectionsDefinitionId).Contains(e.Id)).ToList())
            {
                Entities.DeleteObject(definition);
            }

            // The override is cleared because the newly stored row now sets the baseline for
            // future checks.
            Entities.Employer.OverridingContractSectionsDefinitionDate = null;

            AvailableContractSectionsDefinitionDate = null;
            AvailableContractSectionsDefinitionReleaseNotes = null;

            // Saved before re-checking so the new row is part of the next baseline query.
            Entities.SaveChanges();

            Console.WriteLine();
            Console.WriteLine("-- AFTER --");

            foreach (var definition in Entities.ContractSectionsDefinitions)
            {
                Console.WriteLine(definition.Date);
                Console.WriteLine("    " + Entities.Contracts.Count(e => e.ContractSectionsDefinitionId == definition.Id) + " contract(s)");
            }

            Console.WriteLine();

            CheckUpdateForContractSectionsDefinition();

            Dispatcher.Invoke((Action) (() => IsWaiting = false));

            return true;
        }

        /// <summary>
        /// Records the offered date as the contract overriding date so that version is not offered
        /// again; not saved here.
        /// </summary>
        public void SkipUpdateForContractSectionsDefinition()
        {
            if (!AvailableContractSectionsDefinitionDate.HasValue) return;

            Entities.Employer.OverridingContractSectionsDefinitionDate = AvailableContractSectionsDefinitionDate;

            AvailableContractSectionsDefinitionDate = null;
            AvailableContractSectionsDefinitionReleaseNotes = null;
        }

        /// <summary>
        /// Null means no newer contract definition is known; set by the check's UI callback and
        /// cleared by Accept and Skip.
        /// </summary>
        public static readonly DependencyProperty AvailableContractSectionsDefinitionDateProperty = DependencyProperty.Register("AvailableContractSectionsDefinitionDate", typeof (DateTime?), typeof (MainWindow), null);

        public DateTime? AvailableContractSectionsDefinitionDate
        {
            get { return (DateTime?) GetValue(AvailableContractSectionsDefinitionDateProperty); }
            set { SetValue(AvailableContractSectionsDefinitionDateProperty, value); }
        }

        public static readonly DependencyProperty AvailableContractSectionsDefinitionReleaseNotesProperty = DependencyProperty.Register("AvailableContractSectionsDefinitionReleaseNotes", typeof (string), typeof (MainWindow), null);

        public string AvailableContractSectionsDefinitionReleaseNotes
        {
            get { return (string) GetValue(AvailableContractSectionsDefinitionReleaseNotesProperty); }
            set { SetValue(AvailableContractSectionsDefinitionReleaseNotesProperty, value); }
        }        

        /// <summary>
        /// Hands each temporary file path created by the entities to the App for tracking.
        /// </summary>
        private void Entities_CreatedTemporaryFile(object sender, ItemEventArgs<string> args)
        {
            ((App) Application.Current).TrackTemporaryFile(args.Item);
        }

        private void WriteChangesToConsole_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Writes the context's pending changes to the console.
            Entities.WriteChangesToConsole();
        }

        private void NavigateUri_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Marked handled before the type check, so a non-string parameter is swallowed
            // silently.
            args.Handled = true;

            // The string is handed to Process.Start, which opens it through the shell.
            if (args.Parameter != null && args.Parameter is string)
                Process.Start((string) args.Parameter);
        }
        
        public string Path
        {
            get { return (string) GetValue(PathProperty); }
            set { SetValue(PathProperty, value); }
        }

        /// <summary>
        /// Exposes the single Navigator instance that Window_Loaded subscribes to.
        /// </summary>
        public Navigator Navigator => _navigator;

        /// <summary>
        /// Set only by the constructor.
        /// </summary>
        public string DataFilePath { get; private set; }

        /// <summary>
        /// IntPtr.Zero until Window_Loaded stores the native handle.
        /// </summary>
        public IntPtr Handle { get; private set; }
    }
}
