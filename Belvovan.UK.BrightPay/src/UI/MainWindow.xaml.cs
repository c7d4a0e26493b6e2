/*
 * Opens one employer's payroll file in a window and keeps it open until the user closes it. After
 * the window loads, a short background timer opens the data context from the given path, hooks up
 * employer, licence and auto-detach callbacks, sends telemetry, swaps the loading placeholder for
 * the real content and raises Opened. Closing goes through a prioritised handler that can cancel
 * the close: for an unreachable file with unsaved changes, for unsent or in-flight RTI
 * submissions, or for a cloud sync that is due. Window_Closed then closes every tracked child
 * window, shuts the data context down and deletes the file's lock file. Payslip and form viewers
 * each run on their own STA thread with a private dispatcher, and they sit in the same
 * child-window list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data.Entity;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Xml;
using Belvovan.BrightPay.Cloud;
using Belvovan.BrightPay.Cloud.Client.Async;
using Belvovan.BrightPay.Cloud.Data;
using Belvovan.BrightPay.Cloud.Wpf;
using Belvovan.UK.BrightPay.Controls;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.Documents;
using Belvovan.UK.BrightPay.Properties;
using Belvovan.UK.BrightPay.UI.Cis;
using Belvovan.UK.BrightPay.UI.Employees;
using Belvovan.UK.BrightPay.UI.Hmrc;
using Belvovan.UK.BrightPay.UI.Payroll.Payslips;
using Belvovan.Utilities;
using Belvovan.Utilities.DispatcherClient;
using Belvovan.Utilities.Documents;
using Belvovan.Utilities.Licensing;
using Belvovan.Windows;
using Belvovan.Windows.Controls;
using Belvovan.Windows.Documents;
using Window = System.Windows.Window;

namespace Belvovan.UK.BrightPay.UI
{
  internal partial class MainWindow : Belvovan.UK.BrightPay.Controls.Window, IWindowWithCloudContext
  {
    /// <summary>
    /// Backing store for IsBusy. It is set to true while the random-employee batch runs and back to
    /// false when the batch ends; as a dependency property it can be bound.
    /// </summary>
    public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register("IsBusy", typeof(bool), typeof(MainWindow));
    public static readonly DependencyProperty IsCloudConnectedProperty = DependencyProperty.Register("IsCloudConnected", typeof(bool), typeof(MainWindow));
    /// <summary>
    /// Filled lazily by the MainControl property. OnValidatedConnectEmployer and
    /// BatchAddRandomEmployees_Executed read this field directly instead of going through the
    /// property.
    /// </summary>
    private MainControl _mainControl;
    /// <summary>
    /// Windows tied to this one. RegisterChildWindow and the viewer threads add to it, and entries
    /// leave it when the window closes. Window_Closed closes whatever is still listed.
    /// </summary>
    private readonly List<Window> _childWindows = new List<Window>();
    /// <summary>
    /// The path given to the constructor. It is used to open the file after load and to delete its
    /// lock file after close.
    /// </summary>
    private readonly string _entitiesFilePath;
    /// <summary>
    /// Set only by CloseWithoutWarnings. While true, Window_Closing skips the unsent-RTI prompt,
    /// the in-flight prompt and the cloud-sync wait. It is cleared only when Window_Closing runs to
    /// its end.
    /// </summary>
    private bool _isClosingWithoutWarnings;
    /// <summary>
    /// Raised from the load timer's tick, once the data context is open and the real content has
    /// been added. This is later than WPF's Loaded event.
    /// </summary>
    public event EventHandler Opened;
    public bool IsBusy
    {
      get
      {
        return (bool) this.GetValue(MainWindow.IsBusyProperty);
      }
      set
      {
        this.SetValue(MainWindow.IsBusyProperty, value);
      }
    }
    /// <summary>
    /// Exposes the data context to the cloud layer. It is null until the load timer has fired, and
    /// null again after Window_Closed.
    /// </summary>
    IContext IWindowWithCloudContext.Context
    {
      get
      {
        return (IContext) this.Entities;
      }
    }
    public bool IsCloudConnected
    {
      get
      {
        return (bool) this.GetValue(MainWindow.IsCloudConnectedProperty);
      }
      set
      {
        this.SetValue(MainWindow.IsCloudConnectedProperty, value);
      }
    }
    /// <summary>
    /// Does nothing, and opens no session, if there is no employer or no cloud id. It prompts only
    /// when all three hold: the reminder is not switched off, the cloud client lists this employer
    /// as Pending, and connecting is not prevented. Yes opens the connect dialog. No ("Stop
    /// Reminding") stores the opt-out. Cancel ("Ask Me Later") changes nothing. After the prompt
    /// the connect session is opened.
    /// </summary>
    void IWindowWithCloudContext.OnValidatedConnectEmployer()
    {
      if (this.Entities?.Employer == null || string.IsNullOrEmpty(this.Entities.Employer.CloudId))
        return;
      if (!this.Entities.Employer.CloudIsLinkReminderDisabled && ((App) Application.Current).CloudClient.HasEmployer(this.Entities.Employer.CloudId, (Func<CloudEmployer, bool>) (e => e.State == CloudEmployerState.Pending)) && !((App) Application.Current).IsConnectPrevented(this.Entities))
      {
        YesNoCancelDialog yesNoCancelDialog = new YesNoCancelDialog();
        yesNoCancelDialog.Title = ((IApplicationWithCloudClient) Application.Current).CloudDialogTitle;
        yesNoCancelDialog.IconImageSource = new BitmapImage(new Uri("/Resources/Images/Icons/cloud-48x48.png", UriKind.Relative));
        yesNoCancelDialog.IconImageWidth = 48.0;
        yesNoCancelDialog.IconImageHeight = 48.0;
        yesNoCancelDialog.Message = "You need to link " + this.Entities.Employer.Name + " to BrightPay Connect for the " + "2025/26" + " tax year. Would you like to do that now?";
        yesNoCancelDialog.AdditionalInformation = "Employers need to be linked to BrightPay Connect each tax year. You had linked " + this.Entities.Employer.Name + " to your account in " + "2024/25" + " but have not yet done so for " + "2025/26" + ". You should do so as soon as possible to ensure that your " + "2025/26" + " data is backed up and resources available in self service.";
        yesNoCancelDialog.YesButtonLabel = "Yes";
        yesNoCancelDialog.NoButtonLabel = "Stop Reminding Me For This Employer";
        yesNoCancelDialog.CancelButtonLabel = "Ask Me Later";
        yesNoCancelDialog.Owner = this;
        yesNoCancelDialog.ShowDialog();
        YesNoCancelResult answer = yesNoCancelDialog.YesNoCancelResult;
        if (answer == YesNoCancelResult.Yes)
        {
          // If the current page refuses navigation, the method returns here and also skips opening
          // the session. When _mainControl is still null this check is skipped.
          if (this._mainControl != null && !this._mainControl.FindNavigator().CanNavigate())
            return;
          new ConnectEmployerDialog((IContext) this.Entities)
          {
            Owner = this
          }.ShowDialog();
        }
        else if (answer == YesNoCancelResult.No)
        {
          // Read before the flag is set. With no earlier pending changes, saving now commits only
          // the opt-out. With earlier changes, the flag stays pending and is saved along with
          // them, so the user's unsaved edits are not written by this prompt.
          bool hadChanges = this.Entities.HasChanges(false);
          this.Entities.Employer.CloudIsLinkReminderDisabled = true;
          if (!hadChanges)
            ((ObjectContext) this.Entities).SaveChanges();
        }
      }
      // Reached by every path except the early returns above, including Ask Me Later and after the
      // connect dialog closes.
      this.ConnectSessionManager.OpenSession();
    }
    public ConnectSessionManager ConnectSessionManager { get; private set; }
    /// <summary>
    /// Looks up the first MainControl in the visual tree. A null result is not cached, so later
    /// calls search again until the control exists.
    /// </summary>
    public MainControl MainControl
    {
      get
      {
        if (this._mainControl == null)
          this._mainControl = this.FindDescendant<MainControl>();
        return this._mainControl;
      }
    }
    /// <summary>
    /// The native handle, set in Window_Loaded. It stays IntPtr.Zero until then.
    /// </summary>
    public IntPtr Handle { get; private set; }
    /// <summary>
    /// The closing handler is added at priority 10 through the base window's prioritised mechanism,
    /// not through the plain Closing event. The file is opened later, in Window_Loaded, not here.
    /// </summary>
    public MainWindow(string filePath)
    {
      this._entitiesFilePath = filePath;
      this.AddPrioritisedClosingHandler(10, new CancelEventHandler(this.Window_Closing));
      this.InitializeComponent();
      this.ConnectSessionManager = new ConnectSessionManager((IApplicationWithCloudClient) Application.Current, (IWindowWithCloudContext) this);
    }
    private void Window_Loaded(object sender, RoutedEventArgs args)
    {
      // Unsubscribed first, so the work below runs once however often Loaded is raised.
      this.Loaded -= new RoutedEventHandler(this.Window_Loaded);
      this.Handle = new WindowInteropHelper(this).Handle;
      // A Background-priority timer with a 0.25 s delay lets the window and its loading control
      // paint before the file is opened, which happens synchronously on the UI thread.
      DispatcherTimer dispatcherTimer = new DispatcherTimer(DispatcherPriority.Background, this.Dispatcher)
      {
        Interval = TimeSpan.FromSeconds(0.25)
      };
      dispatcherTimer.Tick += (EventHandler) ((s, a) =>
      {
        // Stopped straight away so the tick body runs once; clearing the variable drops the timer.
        dispatcherTimer.Stop();
        dispatcherTimer = null;
        // The context must be created and initialised before any employer or callback access
        // below.
        this.Entities = Entities.FromFile(this._entitiesFilePath);
        this.Entities.Initialise(false);
        // Lets a renamed employer update the window title.
        this.Entities.Employer.PropertyChanged += new PropertyChangedEventHandler(this.Employer_PropertyChanged);
        // The context calls back here to learn which entities the UI is showing, before it
        // auto-detaches anything.
        this.Entities.GetAutoDetachConstraint = new Func<AutoDetachConstraint>(this.Entities_GetAutoDetachConstraint);
        ((App) Application.Current).LicenceChanged += new EventHandler<ItemEventArgs<Licence>>(this.App_LicenceChanged);
        // Called directly with nulls to set the first title. The handler ignores both arguments.
        this.App_LicenceChanged((object) null, (ItemEventArgs<Licence>) null);
        // The setting key gets ".Debugger" appended when a debugger is attached: "Telemetry.Url"
        // becomes "Telemetry.Url.Debugger". Concatenating null leaves the key unchanged. The Key
        // value is null with no licence key; otherwise it is the licence key passed through
        // SecurityUtilities.Xor with a fixed string and 13, then Base64 of the UTF-8 bytes.
        this.Entities.SendTelemetry(ConfigurationManager.AppSettings["Telemetry.Url" + (Debugger.IsAttached ? ".Debugger" : (string) null)], "BPUKW " + "2025/26", new KeyValuePair<string, object>("Licence type", ((App) Application.Current).LicenceTypeName), new KeyValuePair<string, object>(".NET version", (object) EnvironmentUtilities.GetDotNetVersion()), new KeyValuePair<string, object>("Windows OS version", (object) Environment.OSVersion.VersionString), new KeyValuePair<string, object>("Windows OS 64-bit", (object) Environment.Is64BitOperatingSystem), new KeyValuePair<string, object>("Primary screen size", (object) Belvovan.Windows.Utilities.GetPrimaryScreenSize()), new KeyValuePair<string, object>("Physical memory", (object) SystemUtilities.GetTotalPhysicalMemory()), new KeyValuePair<string, object>("Processor count", (object) Environment.ProcessorCount), new KeyValuePair<string, object>("Owner", (object) ((Func<string>) (() =>
        {
          // Precedence for the owner: first the agent PAYE sender id, then the agent CIS sender id
          // (both only when agent credentials are used or forced), then the licence key. A
          // non-empty result is sent only as Base64 of its SHA-256 hash over UTF-8 bytes, so the
          // raw identifier is not sent; an empty result gives null.
          string owner = (string) null;
          if ((Settings.Default.IsAgentCredentialsUsed || Settings.Default.IsAgentCredentialsForced) && !string.IsNullOrEmpty(Settings.Default.AgentPayeSenderId))
            owner = Settings.Default.AgentPayeSenderId;
          if (owner == null && (Settings.Default.IsAgentCredentialsUsed || Settings.Default.IsAgentCredentialsForced) && !string.IsNullOrEmpty(Settings.Default.AgentCisSenderId))
            owner = Settings.Default.AgentCisSenderId;
          if (owner == null && !string.IsNullOrEmpty(((App) Application.Current).LicenceKey))
            owner = ((App) Application.Current).LicenceKey;
          return string.IsNullOrEmpty(owner) ? (string) null : Convert.ToBase64String(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(owner)));
        }))()), new KeyValuePair<string, object>("Key", (object) ((Func<string>) (() => string.IsNullOrEmpty(((App) Application.Current).LicenceKey) ? (string) null : Convert.ToBase64String(Encoding.UTF8.GetBytes(SecurityUtilities.Xor(((App) Application.Current).LicenceKey, "XOR_KEY_PLACEHOLDER", 13)))))()));
        // The real content type comes from the placeholder and is created through its
        // parameterless constructor. The loading control stays visible until this child reports
        // Loaded.
        FrameworkElement child = (FrameworkElement) Activator.CreateInstance(this.placeholderControl.ForType);
        this.placeholderControl.Children.Add(child);
        if (!child.IsLoaded)
        {
          // Declared as null first so the lambda can refer to itself and unsubscribe after its
          // first run.
          RoutedEventHandler handler = null;
          handler = new RoutedEventHandler((object sender, RoutedEventArgs args) =>
          {
            child.Loaded -= handler;
            // Copied to a list because removing items from Children while enumerating it would
            // throw.
            foreach (UIElement element in this.placeholderControl.Children.OfType<LoadingControl>().ToList<LoadingControl>())
              this.placeholderControl.Children.Remove(element);
          });
          child.Loaded += handler;
        }
        else
        {
          foreach (UIElement element in this.placeholderControl.Children.OfType<LoadingControl>().ToList<LoadingControl>())
            this.placeholderControl.Children.Remove(element);
        }
        // Raised once the child has been added, which may be before the child finishes loading.
        this.Opened?.Invoke(this, EventArgs.Empty);
      });
      dispatcherTimer.Start();
    }

    /// <summary>
    /// Deferred at DataBind priority, so it runs after the change has been handled. By then
    /// Window_Closed may have cleared Entities, or the employer may be detached; both cases are
    /// skipped. Only a Name change updates the title.
    /// </summary>
    private void Employer_PropertyChanged(object sender, PropertyChangedEventArgs args)
    {
      this.Dispatcher.BeginInvoke(DispatcherPriority.DataBind, (Action) (() =>
      {
        if (this.Entities?.Employer == null || ((EntityObject) this.Entities.Employer).EntityState == EntityState.Detached || !(args.PropertyName == "Name"))
          return;
        this.UpdateTitle();
      }));
    }

    /// <summary>
    /// Gathers the entities on screen: the selected and payslip employees, the payroll period, both
    /// possible payslips, the open RTI submission, and whether any report tab is open. The context
    /// can then keep them. The lists are made here and filled inside Dispatcher.Invoke, which runs
    /// the lambda on the UI thread and waits, so the callback works from any thread. The same
    /// employee can be added twice. Any missing control in a null chain simply adds nothing, and
    /// IsReportsInUse ends up false.
    /// </summary>
    private AutoDetachConstraint Entities_GetAutoDetachConstraint()
    {
      AutoDetachConstraint constraint = new AutoDetachConstraint();
      constraint.EmployeesInUse = new List<Employee>();
      constraint.PeriodsInUse = new List<Period>();
      constraint.PayslipsInUse = new List<Payslip>();
      constraint.GatewaySubmissionsInUse = new List<GatewaySubmission>();
      this.Dispatcher.Invoke((Action) (() =>
      {
        Employee selectedEmployee = this.MainControl?.EmployeesControl?.ListBox.SelectedItem as Employee;
        if (selectedEmployee != null)
          constraint.EmployeesInUse.Add(selectedEmployee);
        Employee payslipEmployee = this.MainControl?.PayrollControl?.PayslipControl?.Payslip?.Employee;
        if (payslipEmployee != null)
          constraint.EmployeesInUse.Add(payslipEmployee);
        Period period = this.MainControl?.PayrollControl?.Period;
        if (period != null)
          constraint.PeriodsInUse.Add(period);
        Payslip payrollPayslip = this.MainControl?.PayrollControl?.PayslipControl?.Payslip;
        if (payrollPayslip != null)
          constraint.PayslipsInUse.Add(payrollPayslip);
        Payslip employeePayslip = this.MainControl?.EmployeesControl?.EmployeeControl?.PayslipOrEmployee as Payslip;
        if (employeePayslip != null)
          constraint.PayslipsInUse.Add(employeePayslip);
        GatewaySubmission submission = this.MainControl?.RtiControl?.GatewaySubmissionControl?.Submission;
        if (submission != null)
          constraint.GatewaySubmissionsInUse.Add(submission);
        constraint.IsReportsInUse = this.MainControl?.AnalysisControl?.TabControl?.HasItems == true;
      }));
      return constraint;
    }

    /// <summary>
    /// Ignores both arguments, which is why Window_Loaded can call it with nulls.
    /// </summary>
    private void App_LicenceChanged(object sender, ItemEventArgs<Licence> args)
    {
      this.UpdateTitle();
    }

    /// <summary>
    /// An expired licence takes precedence over trial. With neither, a null suffix adds nothing.
    /// For example, a trial with 12 days left gives "&lt;employer name&gt; - &lt;product&gt;
    /// 2025/26 (TRIAL - 12 days remaining)". It needs a loaded employer.
    /// </summary>
    private void UpdateTitle()
    {
      this.Title = this.Entities.Employer.Name + " - " + "BrightPay 2025/26" + (((App) Application.Current).LicenceIsExpired ? " (LICENCE EXPIRED)" : (((App) Application.Current).IsTrialVersion() ? string.Format(" (TRIAL - {0} days remaining)", (object) ((App) Application.Current).LicenceNumberOfDaysRemaining) : (string) null));
    }

    public void Reopen()
    {
      this.Activate();
    }

    /// <summary>
    /// Null is ignored. The Closed subscription removes the window from the list automatically.
    /// </summary>
    internal void RegisterChildWindow(Window window)
    {
      if (window == null)
        return;
      window.Closed += new EventHandler(this.ChildWindow_Closed);
      this._childWindows.Add(window);
    }

    /// <summary>
    /// Matches the exact runtime type, so subclasses do not match. The first registered window
    /// wins; null if none matches.
    /// </summary>
    internal Window GetChildWindow(Type type)
    {
      return this._childWindows.FirstOrDefault<Window>((Func<Window, bool>) (e => e.GetType() == type));
    }

    /// <summary>
    /// Unhooks the handler so the closed window is not kept alive by this one.
    /// </summary>
    private void ChildWindow_Closed(object sender, EventArgs args)
    {
      Window window = (Window) sender;
      window.Closed -= new EventHandler(this.ChildWindow_Closed);
      this._childWindows.Remove(window);
    }

    /// <summary>
    /// Checks run in a fixed order: file reachability, unsent RTI, in-flight RTI, clean-up and
    /// cloud sync, then the session is closed. Setting args.Cancel and returning keeps the window
    /// open at any step. Any return inside the loop also ends the handler, and that skips the later
    /// checks and the session close.
    /// </summary>
    private void Window_Closing(object sender, CancelEventArgs args)
    {
      if (this.Entities != null)
      {
        // Loops only while the file cannot be found (checked with 250). If there are no unsaved
        // changes, or persistent file connection is not disabled, the handler returns and the
        // close goes ahead.
        while (!FileUtilities.Exists(this.Entities.FilePath, 250))
        {
          if (this.Entities.HasChanges(true))
          {
            if (!Settings.Default.IsPersistentFileConnectionDisabled)
              return;
            YesNoCancelDialog yesNoCancelDialog = new YesNoCancelDialog();
            yesNoCancelDialog.Title = "BrightPay 2025/26";
            yesNoCancelDialog.Message = "The file '" + Path.GetFileName(this.Entities.FilePath) + "' has unsaved changes, but can not be accessed. What do you want to do?";
            yesNoCancelDialog.AdditionalInformation = "Before trying to save again, please ensure the file '" + this.Entities.FilePath + "' has not been moved or deleted, and is not on an external drive or network share that has been disconnected.";
            yesNoCancelDialog.YesButtonLabel = "Try Again";
            yesNoCancelDialog.NoButtonLabel = "Discard Changes";
            yesNoCancelDialog.DefaultResult = YesNoCancelResult.Yes;
            yesNoCancelDialog.Owner = this;
            yesNoCancelDialog.ShowDialog();
            if (yesNoCancelDialog.YesNoCancelResult == YesNoCancelResult.Yes)
            {
              // Try Again shows a wait cursor, blocks this thread for 2.5 s, restores the cursor,
              // and the loop checks the file again.
              Mouse.OverrideCursor = Cursors.Wait;
              this.Dispatcher.Invoke((Action) (() =>
              {
                Thread.Sleep(2500);
                Mouse.OverrideCursor = null;
              }));
            }
            else
            {
              // Discard Changes returns and lets the close proceed. Any other result cancels the
              // close.
              if (yesNoCancelDialog.YesNoCancelResult == YesNoCancelResult.No)
                return;
              args.Cancel = true;
              return;
            }
          }
          else
            return;
        }
        // Queries both the stored submissions and Local<GatewaySubmission>() with the same
        // ReadyToSend test, so that new submissions not yet saved are counted as well.
        if (!this._isClosingWithoutWarnings && Settings.Default.IsUnsentRtiSubmissionsWarningEnabled && (this.Entities.GatewaySubmissions.Any<GatewaySubmission>((Expression<Func<GatewaySubmission, bool>>) (e => e.Status == GatewaySubmissionStatus.ReadyToSend)) || ((IEnumerable<GatewaySubmission>) this.Entities.Local<GatewaySubmission>()).Any<GatewaySubmission>((Func<GatewaySubmission, bool>) (e => e.Status == GatewaySubmissionStatus.ReadyToSend))))
        {
          YesNoCancelDialog yesNoCancelDialog = new YesNoCancelDialog();
          yesNoCancelDialog.Title = "BrightPay 2025/26";
          yesNoCancelDialog.Message = "Are you sure you want to close this window? There are one or more RTI submissions which you have not yet sent to HMRC.";
          yesNoCancelDialog.AdditionalInformation = "If you close this window, the submissions will be saved, ready to be sent the next time you open this employer.";
          yesNoCancelDialog.CancelButtonLabel = "Don't remind me about this";
          yesNoCancelDialog.Owner = this;
          yesNoCancelDialog.ShowDialog();
          // No cancels the close and navigates to the RTI page. Cancel ("Don't remind me") turns
          // the warning off permanently and lets the close continue. Yes continues.
          if (yesNoCancelDialog.YesNoCancelResult == YesNoCancelResult.No)
          {
            args.Cancel = true;
            this.MainControl.Navigator.Navigate(this.Dispatcher, "Rti", (SelectionChangedEventArgs) null, (SelectionChangedEventHandler) null);
            return;
          }
          if (yesNoCancelDialog.YesNoCancelResult == YesNoCancelResult.Cancel)
          {
            Settings.Default.IsUnsentRtiSubmissionsWarningEnabled = false;
            Settings.Default.Save();
          }
        }
        if (!this._isClosingWithoutWarnings)
        {
          // Only submissions already loaded in memory are checked for a pending response.
          List<GatewaySubmission> waitingSubmissions = ((IEnumerable<GatewaySubmission>) this.Entities.Local<GatewaySubmission>()).Where<GatewaySubmission>((Func<GatewaySubmission, bool>) (e => e.IsWaitingForResponse)).ToList<GatewaySubmission>();
          if (waitingSubmissions.Count > 0)
          {
            // Paused before the prompt so nothing progresses while the user decides. Yes leaves
            // them paused; reopening later resumes or cancels them, as the message says.
            foreach (GatewaySubmission gatewaySubmission in waitingSubmissions)
              gatewaySubmission.Pause();
            YesNoDialog yesNoDialog = new YesNoDialog();
            yesNoDialog.Title = "BrightPay 2025/26";
            yesNoDialog.Message = "Are you sure you want to close this window? There are one or more RTI submissions currently in the process of being sent to HMRC.";
            yesNoDialog.AdditionalInformation = "If you close this window, sending RTI submissions will resume when you next open this employer (or, where no communication has yet been received from HMRC at all, submissions will be cancelled).";
            yesNoDialog.Owner = this;
            bool? dialogResult = yesNoDialog.ShowDialog();
            // A No answer, or a dialog closed without an answer (null), resumes every paused
            // submission and cancels the close.
            if (!dialogResult.GetValueOrDefault())
            {
              foreach (GatewaySubmission gatewaySubmission in waitingSubmissions)
                gatewaySubmission.Resume();
              args.Cancel = true;
              return;
            }
          }
        }
        try
        {
          // CleanUp runs before the sync check. Entity-command and SQLite errors from this block
          // are caught, so closing continues without the sync wait.
          this.Entities.CleanUp();
          if (!this._isClosingWithoutWarnings && !((App) Application.Current).CloudClient.IsSuppressingAutomaticSync((IContext) this.Entities) && ((App) Application.Current).CloudClient.IsDueSynchronisation((IContext) this.Entities, true))
          {
            WaitForCloudSynchroniseDialog synchroniseDialog = new WaitForCloudSynchroniseDialog((IContext) this.Entities);
            synchroniseDialog.Owner = this;
            bool? dialogResult = synchroniseDialog.ShowDialog();
            // The close is cancelled if the sync dialog returns false or null.
            if (!dialogResult.GetValueOrDefault())
            {
              args.Cancel = true;
              return;
            }
          }
        }
        catch (EntityCommandExecutionException ex)
        {
        }
        catch (System.Data.SQLite.SQLiteException ex)
        {
        }
      }
      // Reached only when no earlier step returned. The flag is reset here, so a later close shows
      // warnings again.
      this.ConnectSessionManager.CloseSession();
      this.ConnectSessionManager = null;
      this._isClosingWithoutWarnings = false;
    }

    private void Window_Closed(object sender, EventArgs args)
    {
      // A synchronous no-op at SystemIdle priority waits until all queued higher-priority work,
      // such as pending title updates, has run before anything is disposed.
      this.Dispatcher.Invoke(DispatcherPriority.SystemIdle, (DispatcherOperationCallback) (a => (object) null), (object) null);
      if (this.MainControl != null)
        this.MainControl.Dispose();
      ((App) Application.Current).LicenceChanged -= new EventHandler<ItemEventArgs<Licence>>(this.App_LicenceChanged);
      // Iterates a copy because each Closed handler removes its window from the list. Viewer
      // windows own other dispatchers, so they are closed through Invoke on their own thread, each
      // tagged "AUTOCLOSE" first.
      foreach (Window window in this._childWindows.ToList<Window>())
      {
        if (window.Dispatcher.CheckAccess())
        {
          window.Tag = "AUTOCLOSE";
          window.Close();
        }
        else
        {
          window.Dispatcher.Invoke((Action) (() =>
          {
            window.Tag = "AUTOCLOSE";
            window.Close();
          }));
        }
      }
      this._childWindows.Clear();
      if (this.Entities?.Employer != null)
        this.Entities.Employer.PropertyChanged -= new PropertyChangedEventHandler(this.Employer_PropertyChanged);
      // The auto-detach callback is cleared before Shutdown, so the context cannot call back into
      // this window once it has gone.
      if (this.Entities != null)
      {
        this.Entities.GetAutoDetachConstraint = null;
        this.Entities.Shutdown();
        this.Entities = null;
      }
      // Runs whether or not a context was ever opened.
      LockFileUtilities.DeleteLockFile(this._entitiesFilePath);
    }

    /// <summary>
    /// The flag must be set before Close, because Window_Closing reads it while Close runs.
    /// </summary>
    public void CloseWithoutWarnings()
    {
      this._isClosingWithoutWarnings = true;
      this.Close();
    }

    /// <summary>
    /// Forwards a routed command raised on this window to each visible section control; if more
    /// than one section is visible, each receives it. The Source check keeps a command raised on a
    /// section and bubbling back up from being forwarded again.
    /// </summary>
    private void GlobalCommand_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      if (args.Handled || !(args.Command is RoutedCommand) || args.Source != this)
        return;
      if (this.MainControl?.PayrollControl != null && this.MainControl.PayrollControl.IsVisible)
        ((RoutedCommand) args.Command).Execute(null, this.MainControl.PayrollControl);
      if (this.MainControl?.EmployeesControl != null && this.MainControl.EmployeesControl.IsVisible)
        ((RoutedCommand) args.Command).Execute(null, this.MainControl.EmployeesControl);
      if (this.MainControl?.RtiControl != null && this.MainControl.RtiControl.IsVisible)
        ((RoutedCommand) args.Command).Execute(null, this.MainControl.RtiControl);
      if (this.MainControl?.CisControl == null || !this.MainControl.CisControl.IsVisible)
        return;
      ((RoutedCommand) args.Command).Execute(null, this.MainControl.CisControl);
    }

    private void CloudProcessEmployeeRequests_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      ((App) Application.Current).CloudClient.ProcessEmployeeRequests((IContext) this.Entities);
    }

    private void WriteChangesToConsole_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      this.Entities?.WriteChangesToConsole();
    }

    private void MaterialisationReport_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      // A bool parameter of true is passed through; any other parameter counts as false. Blank
      // reports are not printed.
      string report = this.Entities?.GetMaterialisationReport("\t", args.Parameter is bool && (bool) args.Parameter);
      if (string.IsNullOrWhiteSpace(report))
        return;
      Console.WriteLine(report);
    }

    /// <summary>
    /// Nothing happens if the current page refuses navigation.
    /// </summary>
    private void BatchAddRandomEmployees_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      if (!this._mainControl.Navigator.CanNavigate())
        return;
      int result;
      TextPromptDialog textPromptDialog = new TextPromptDialog();
      textPromptDialog.Title = "BrightPay 2025/26";
      textPromptDialog.Message = "How many employees should be added?";
      textPromptDialog.MaxLength = 3;
      textPromptDialog.ValidationPattern = "-?\\d+";
      textPromptDialog.ValidationErrorMessage = "Please enter a valid number.";
      textPromptDialog.Owner = this;
      // The pattern accepts negatives, and the prompt allows 3 characters. "-5" parses, and the
      // loop then adds no employees.
      if (!textPromptDialog.ShowDialog().GetValueOrDefault() || !int.TryParse(textPromptDialog.Value, out result))
        return;
      // Capped at 250, so "999" adds 250.
      if (result > 250)
        result = 250;
      this.IsBusy = true;
      // Queued on the dispatcher. Each employee is saved as soon as it is made, so a failure keeps
      // the ones already added. IsBusy drops back only after the whole loop.
      this.Dispatcher.BeginInvoke((Action) (() =>
      {
        for (int index = 0; index < result; ++index)
        {
          Employee employee = new Employee(this.Entities);
          employee.FillWithRandomData(this.Entities, new long?(), Settings.Default.RandomDataEmployeeEmailPattern);
          ((ObjectContext) this.Entities).SaveChanges();
        }
        this.IsBusy = false;
      }), new object[0]);
    }

    private void CollectGarbage_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      ((App) Application.Current).CollectGarbage();
      Console.WriteLine("Garbage collected.");
    }

    /// <summary>
    /// The document is built on a new STA background thread with the app culture, so a slow build
    /// does not block the UI, and the thread does not keep the process alive. Dispatcher.Run pumps
    /// that thread until the window's Closed handler calls InvokeShutdown; only then is the window
    /// removed from the list. The printed handler is detached on close.
    /// </summary>
    public void ShowPayslipsDocumentViewerWindow(string title, string template, bool isPrintLandscape, EventHandler printedHandler, Employee employee, params Dictionary<string, object>[] payslips)
    {
      string logoImagePath = null;
      Thread thread = new Thread((ThreadStart) (() =>
      {
        PayslipDocument document = new PayslipDocument(payslips, template);
        // Only needed when the template has Image nodes whose Source is the {EmployerLogo}
        // placeholder. The logo file is saved on the UI thread through Invoke. If that returns
        // null, the placeholder is left in place.
        XmlNodeList xmlNodeList = document.XmlDataMap.SelectNodes("//Image[@Source='{EmployerLogo}']");
        if (xmlNodeList != null && xmlNodeList.Count > 0)
        {
          this.Dispatcher.Invoke((Action) (() => logoImagePath = this.Entities.Employer.SaveLogoTempFile(false)));
          if (logoImagePath != null)
          {
            foreach (XmlElement xmlElement in xmlNodeList)
              xmlElement.SetAttribute("Source", logoImagePath);
          }
        }
        FixedDocumentViewerWindow window = new FixedDocumentViewerWindow(document, new DocumentInfo(new Belvovan.UK.BrightPay.Data.DocumentSettings("Payslips", true), this.Entities.Employer.GetClientRecipientOptions(employee))
        {
          Title = title,
          ExportPath = App.GetExportPath(this.Entities.FilePath, "Payslips"),
          EmailAttachmentContent = EmailPartAttachment.GetFixedDocumentBuilderContent(this.Entities.Employer.PayslipEmailTemplate, payslips)
        });
        if (printedHandler != null)
          window.Printed += printedHandler;
        window.Closed += (EventHandler) ((s, a) =>
        {
          if (printedHandler != null)
            window.Printed -= printedHandler;
          window.Dispatcher.InvokeShutdown();
        });
        window.Show();
        this._childWindows.Add(window);
        Dispatcher.Run();
        this._childWindows.Remove(window);
      }));
      thread.CurrentCulture = App.CultureInfo;
      thread.CurrentUICulture = App.CultureInfo;
      thread.SetApartmentState(ApartmentState.STA);
      thread.IsBackground = true;
      thread.Start();
    }

    public void ShowP45DocumentViewerWindow(string title, string template, Employee employee, params Dictionary<string, object>[] p45s)
    {
      // Runs on its own thread just as the payslip viewer does.
      Thread thread = new Thread((ThreadStart) (() =>
      {
        FixedDocumentViewerWindow window = new FixedDocumentViewerWindow(new P45Document(p45s, template, this.Entities.Employer.P45IsPart1Included, this.Entities.Employer.P45IsPart1AIncluded, this.Entities.Employer.P45IsPart2Included, this.Entities.Employer.P45IsPart3Included), new DocumentInfo(new Belvovan.UK.BrightPay.Data.DocumentSettings("P45", true), this.Entities.Employer.GetClientRecipientOptions(employee))
        {
          Title = title,
          ExportPath = App.GetExportPath(this.Entities.FilePath, "P45"),
          EmailAttachmentContent = EmailPartAttachment.GetFixedDocumentBuilderContent(((IEnumerable<Dictionary<string, object>>) p45s).SelectMany<Dictionary<string, object>, Tuple<string, Dictionary<string, object>>>((Func<Dictionary<string, object>, IEnumerable<Tuple<string, Dictionary<string, object>>>>) (e => new Tuple<string, Dictionary<string, object>>[4]
          {
            this.Entities.Employer.P45IsPart1Included ? new Tuple<string, Dictionary<string, object>>("UK-" + template + "-P45-Part1", e) : (Tuple<string, Dictionary<string, object>>) null,
            this.Entities.Employer.P45IsPart1AIncluded ? new Tuple<string, Dictionary<string, object>>("UK-" + template + "-P45-Part1A", e) : (Tuple<string, Dictionary<string, object>>) null,
            this.Entities.Employer.P45IsPart2Included ? new Tuple<string, Dictionary<string, object>>("UK-" + template + "-P45-Part2", e) : (Tuple<string, Dictionary<string, object>>) null,
            this.Entities.Employer.P45IsPart3Included ? new Tuple<string, Dictionary<string, object>>("UK-" + template + "-P45-Part3", e) : (Tuple<string, Dictionary<string, object>>) null
          })).ToArray<Tuple<string, Dictionary<string, object>>>())
        });
        // InvokeShutdown ends the Dispatcher.Run call below, which lets the thread finish.
        window.Closed += (s, a) => window.Dispatcher.InvokeShutdown();
        window.Show();
        this._childWindows.Add(window);
        Dispatcher.Run();
        this._childWindows.Remove(window);
      }));
      thread.CurrentCulture = App.CultureInfo;
      thread.CurrentUICulture = App.CultureInfo;
      thread.SetApartmentState(ApartmentState.STA);
      thread.IsBackground = true;
      thread.Start();
    }

    public void ShowP60DocumentViewerWindow(string title, string template, Employee employee, params Dictionary<string, object>[] p60s)
    {
      // Same thread-per-viewer pattern, using the P60 email template for the attachment.
      Thread thread = new Thread((ThreadStart) (() =>
      {
        FixedDocumentViewerWindow window = new FixedDocumentViewerWindow(new P60Document(p60s, template), new DocumentInfo(new Belvovan.UK.BrightPay.Data.DocumentSettings("P60", true), this.Entities.Employer.GetClientRecipientOptions(employee))
        {
          Title = title,
          ExportPath = App.GetExportPath(this.Entities.FilePath, "P60"),
          EmailAttachmentContent = EmailPartAttachment.GetFixedDocumentBuilderContent(this.Entities.Employer.P60EmailTemplate, p60s)
        });
        window.Closed += (s, a) => window.Dispatcher.InvokeShutdown();
        window.Show();
        this._childWindows.Add(window);
        Dispatcher.Run();
        this._childWindows.Remove(window);
      }));
      thread.CurrentCulture = App.CultureInfo;
      thread.CurrentUICulture = App.CultureInfo;
      thread.SetApartmentState(ApartmentState.STA);
      thread.IsBackground = true;
      thread.Start();
    }

    public void ShowP35DocumentViewerWindow(string title, string template, object p35, object[] p14s)
    {
      // A builder delegate is passed so the document is created on the viewer thread rather than
      // on the caller's.
      this.ShowFormDocumentViewerWindow(title, "P35", () => new P35Document(p35, p14s, template));
    }

    public void ShowP14DocumentViewerWindow(string title, string template, object[] p14s)
    {
      this.ShowFormDocumentViewerWindow(title, "P14", () => new P14Document(p14s, template));
    }

    public void ShowP46DocumentViewerWindow(string title, string template, object p46, bool isPage1Included, bool isPage2Included)
    {
      this.ShowFormDocumentViewerWindow(title, "P46", () => new P46Document(p46, template, isPage1Included, isPage2Included));
    }

    /// <summary>
    /// Shows a form made by the builder given in a viewer of its own thread, as the P45 and P60 are
    /// shown; documentName names its document settings and export folder.
    /// </summary>
    private void ShowFormDocumentViewerWindow(string title, string documentName, Func<AsyncronousFixedDocumentBuilder> createDocument)
    {
      Thread thread = new Thread((ThreadStart) (() =>
      {
        // Sets no email attachment, and asks for recipient options without a particular employee.
        FixedDocumentViewerWindow window = new FixedDocumentViewerWindow(createDocument(), new DocumentInfo(new Belvovan.UK.BrightPay.Data.DocumentSettings(documentName, true), this.Entities.Employer.GetClientRecipientOptions())
        {
          Title = title,
          ExportPath = App.GetExportPath(this.Entities.FilePath, documentName)
        });
        window.Closed += (s, a) => window.Dispatcher.InvokeShutdown();
        window.Show();
        this._childWindows.Add(window);
        Dispatcher.Run();
        this._childWindows.Remove(window);
      }));
      thread.CurrentCulture = App.CultureInfo;
      thread.CurrentUICulture = App.CultureInfo;
      thread.SetApartmentState(ApartmentState.STA);
      thread.IsBackground = true;
      thread.Start();
    }

    public void ShowP11DDocumentViewerWindow(List<Employee> employees)
    {
      // The wait cursor is set on the UI thread. It is not reset in this method, and the preview
      // is built on the calling thread.
      this.Dispatcher.Invoke((Action) (() => Mouse.OverrideCursor = Cursors.Wait));
      BenefitsDocument benefitsDocument = new BenefitsDocument(BenefitTaxAccountingMethod.CashBasis, employees);
      // The document uses the cash-basis accounting method. Recipient options and the title use
      // the employee only when exactly one is given. An empty list or several employees use the
      // employer name, for example "<employer> - P11D Expenses and Benefits - 2025/26".
      this.RegisterChildWindow(benefitsDocument.GetPrintDocument().PrintPreview(this.Dispatcher, new DocumentInfo(new Belvovan.UK.BrightPay.Data.DocumentSettings("P11D", false), new PageOrientation?(PageOrientation.Portrait), this.Entities.Employer.GetClientRecipientOptions(employees.Count == 1 ? employees[0] : null))
      {
        Title = (employees.Count == 1 ? employees[0].FullName : this.Entities.Employer.Name) + " - P11D Expenses and Benefits - 2025/26",
        ExportPath = App.GetExportPath(this.Entities.FilePath, "P11D")
      }));
    }

    public void ShowSubcontractorPayslipsDocumentViewerWindow(string title, string template, params Dictionary<string, object>[] payslips)
    {
      Thread thread = new Thread((ThreadStart) (() =>
      {
        // Settings are named "P&D Statements", but the export folder is "Subcontractors", the same
        // folder the year-end statements use.
        FixedDocumentViewerWindow window = new FixedDocumentViewerWindow(new SubcontractorPayslipDocument(payslips, template), new DocumentInfo(new Belvovan.UK.BrightPay.Data.DocumentSettings("P&D Statements", true), this.Entities.Employer.GetClientRecipientOptions())
        {
          Title = title,
          ExportPath = App.GetExportPath(this.Entities.FilePath, "Subcontractors"),
          EmailAttachmentContent = EmailPartAttachment.GetFixedDocumentBuilderContent(this.Entities.Employer.SubcontractorPayslipEmailTemplate, payslips)
        });
        window.Closed += (s, a) => window.Dispatcher.InvokeShutdown();
        window.Show();
        this._childWindows.Add(window);
        Dispatcher.Run();
        this._childWindows.Remove(window);
      }));
      thread.CurrentCulture = App.CultureInfo;
      thread.CurrentUICulture = App.CultureInfo;
      thread.SetApartmentState(ApartmentState.STA);
      thread.IsBackground = true;
      thread.Start();
    }

    public void ShowSubcontractorYearEndDocumentViewerWindow(List<Subcontractor> subcontractors)
    {
      // The cursor is handled as in ShowP11DDocumentViewerWindow.
      this.Dispatcher.Invoke((Action) (() => Mouse.OverrideCursor = Cursors.Wait));
      SubcontractorYearEndDocument subcontractorYearEndDocument = new SubcontractorYearEndDocument(subcontractors);
      // Recipient options are null unless exactly one subcontractor is given. The title pluralises
      // for any count other than one: 1 gives "<trading name> - Subcontractor Year End Statement -
      // 2025/26", and 3 give "<employer> - Subcontractor Year End Statements - 2025/26".
      this.RegisterChildWindow(subcontractorYearEndDocument.GetPrintDocument().PrintPreview(this.Dispatcher, new DocumentInfo(new Belvovan.UK.BrightPay.Data.DocumentSettings("Subcontractor Year End Statement", false), subcontractors.Count == 1 ? this.Entities.Employer.GetClientRecipientOptions(subcontractors[0]) : null)
      {
        Title = (subcontractors.Count == 1 ? subcontractors[0].TradingName : this.Entities.Employer.Name) + " - Subcontractor Year End Statement" + (subcontractors.Count == 1 ? string.Empty : "s") + " - 2025/26",
        ExportPath = App.GetExportPath(this.Entities.FilePath, "Subcontractors")
      }));
    }
  }
}
