/*
 * A step-by-step wizard that collects a new employer's details into an in-memory Employer, which
 * also serves as the DataContext, and then creates and opens the employer file. Moving forward
 * goes through Navigate, which validates the visible page and, at set steps, checks the PAYE
 * reference against the licence and the auto-enrolment details. Moving back is never checked.
 * SaveAs repeats the password and licence checks, gathers the departments, asks for a file name
 * and queues file creation with the application. _isComplete, which is set only there, stops the
 * close confirmation. Extra buttons open batch operations, recent-file column settings and, for
 * Bureau licences, a statistics report.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Win32;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.UI.Pensions;
using Belvovan.Utilities;
using Belvovan.Utilities.Licensing;
using Belvovan.Windows;
using Belvovan.Windows.Controls;
using Belvovan.Windows.Licensing;
using Belvovan.Windows.Validation;

namespace Belvovan.UK.BrightPay.UI.Employers;

internal partial class NewEmployerWindow : Window
{
    public static readonly DependencyProperty IsUiLockedProperty = DependencyProperty.Register("IsUiLocked", typeof(bool), typeof(NewEmployerWindow), null);

    /// <summary>
    /// Set to true for Standard licences, where the PAYE reference comes from the licence.
    /// FillWithRandomData then leaves that reference unchanged.
    /// </summary>
    public static readonly DependencyProperty IsPayeReferenceReadOnlyProperty = DependencyProperty.Register("IsPayeReferenceReadOnly", typeof(bool), typeof(EmployerDetailsControl), null);

    /// <summary>
    /// The constructor makes this field and the DataContext-based Employer property the same
    /// object.
    /// </summary>
    private readonly Employer _employer;

    /// <summary>
    /// Set only after a file name is chosen in SaveAs. From then on, closing the window no longer
    /// asks for confirmation.
    /// </summary>
    private bool _isComplete;

    public bool IsUiLocked
    {
        get
        {
            return (bool)GetValue(IsUiLockedProperty);
        }
        set
        {
            SetValue(IsUiLockedProperty, value);
        }
    }

    public bool IsPayeReferenceReadOnly
    {
        get
        {
            return (bool)GetValue(IsPayeReferenceReadOnlyProperty);
        }
        set
        {
            SetValue(IsPayeReferenceReadOnlyProperty, value);
        }
    }

    private Employer Employer
    {
        get
        {
            return (Employer)DataContext;
        }
    }

    public NewEmployerWindow()
    {
        var employer = new Employer { IsDetachedNewEmployer = true };
        _employer = employer;
        DataContext = employer;
        // On a Standard licence the licence reference is split at '/'. The first part becomes the
        // office number and the second the reference number, so "123/AB456" gives "123" and
        // "AB456". This runs before InitializeComponent, so the values are in place when the XAML
        // bindings are created.
        if (((App)Application.Current).IsStandardVersion())
        {
            string[] parts = ((App)Application.Current).LicenceReference.Split('/');
            _employer.EmployerPayeOfficeNumber = parts[0];
            _employer.EmployerPayeReferenceNumber = parts[1];
            IsPayeReferenceReadOnly = true;
        }

        InitializeComponent();
        // Each pay frequency pairs a numeric key with the label shown in the combo box.
        PeriodTypesComboBox.ItemsSource = (new[]
        {
            new KeyValuePair<long, string>(1, "Weekly"), new KeyValuePair<long, string>(2, "Fortnightly"),
            new KeyValuePair<long, string>(3, "4-Weekly"), new KeyValuePair<long, string>(5, "Monthly"), new KeyValuePair<long, string>(7, "Quarterly"),
            new KeyValuePair<long, string>(20, "Yearly")
        });
        Title = "Set Up New Employer";
        // The statistics report covers the files of a bureau, so only a Bureau licence shows it.
        _bureauStatisticsReportButton.Visibility = ((App)Application.Current).IsBureauVersion() ? Visibility.Visible : Visibility.Collapsed;
    }

    /// <summary>
    /// The batch operations (e.g. send, back up) over the recently opened employer files, in a
    /// window of their own.
    /// </summary>
    private void BatchOperationsButton_Click(object sender, RoutedEventArgs args)
    {
        var control = new Startup.BatchOperationControl { Margin = new Thickness(12) };
        var window = new Window { Title = "Batch Operations", Width = 700, Height = 500, Owner = this, WindowStartupLocation = WindowStartupLocation.CenterOwner, Content = control };
        // The batch control is disposed when its window closes, whether or not any operation ran.
        window.Closed += (s, a) => control.Dispose();
        window.ShowDialog();
    }

    /// <summary>The columns and order of the recent files list.</summary>
    private void RecentFileColumnsButton_Click(object sender, RoutedEventArgs args)
    {
        new Startup.SelectRecentFileColumnsDialog { Owner = this }.ShowDialog();
    }

    private void BureauStatisticsReportButton_Click(object sender, RoutedEventArgs args)
    {
        new Bureau.BureauStatisticsReportDialog { Owner = this }.ShowDialog();
    }

    private void Window_Closing(object sender, CancelEventArgs args)
    {
        // Confirmation is asked only once the user has moved past the first step and the file has
        // not been created. Answering No cancels the close.
        if (StepProgressPanel.Step > 0 && !_isComplete)
        {
            var dialog = new YesNoDialog
            {
                Title = "BrightPay 2025/26",
                Message = "Are you sure you want to close this window?",
                AdditionalInformation = "If you continue, you will lose any employer information which you have already entered.",
                Owner = this
            };

            if (!dialog.ShowDialog().GetValueOrDefault())
            {
                args.Cancel = true;
            }
        }
    }

    private void NextPage_Executed(object sender, ExecutedRoutedEventArgs args)
    {
        Navigate(StepProgressPanel.Step + 1);
    }

    private void PreviousPage_Executed(object sender, ExecutedRoutedEventArgs args)
    {
        Navigate(StepProgressPanel.Step - 1);
    }

    private void Navigate(int step)
    {
        // Only forward moves are validated, so the user can always go back from a page with
        // invalid fields.
        if (step > StepProgressPanel.Step)
        {
            // The visible child of PagesPanel is the current step's page, and its validation must
            // pass before moving on.
            if (!PagesPanel.FindChild<FrameworkElement>(e => e.Visibility == Visibility.Visible).Validate())
            {
                return;
            }
        }

        // Entering step 4 runs the same licence check on the PAYE reference that SaveAs runs
        // later.
        if (step > StepProgressPanel.Step && step == 4 && IsPayeReferenceInvalid())
        {
            return;
        }

        // Entering step 7 needs a valid auto-enrolment duty. If the duty is Yes and no
        // re-enrolment date is set, the user can continue anyway or is sent back to the date
        // picker without changing step.
        if (step > StepProgressPanel.Step && step == 7)
        {
            if (!_aeDutyControl.IsValid())
            {
                return;
            }

            if (Employer.AeDuty == AeDuty.Yes)
            {
                if (!Employer.AeReenrolmentDate.HasValue)
                {
                    var dialog = new YesNoDialog
                    {
                        Title = "BrightPay 2025/26",
                        Message = "You have not entered your next automatic re-enrolment date.",
                        AdditionalInformation = "If you do not enter an automatic re-enrolment date, BrightPay will not be able to remind you when it's time to re-assess and re-enrol your workforce.",
                        YesButtonLabel = "Continue Anyway",
                        NoButtonLabel = "Go Back and Enter a Date",
                        Owner = Window.GetWindow(this)
                    };

                    if (!dialog.ShowDialog().GetValueOrDefault())
                    {
                        _aeReenrolmentDatePicker.Focus();
                        return;
                    }
                }
            }
        }

        // The step changes only after every check that applies to this move has passed.
        StepProgressPanel.Step = step;
    }

    private void AddDepartmentHyperlink_Click(object sender, RoutedEventArgs args)
    {
        // New department boxes share the field style. SaveAs later reads every TextBox in this
        // panel.
        var textBox = new TextBox
        {
            Style = (Style)FindResource("FieldTextBox"),
            Margin = new(0, 2, 0, 2),
            Width = 300
        };

        TextBoxHelper.SetLabel(textBox, "Department Name");
        DepartmentsStackPanel.Children.Add(textBox);
        // Scrolls to the end so the newly added box is in view.
        DepartmentsStackPanel.FindAncestor<ScrollViewer>().ScrollToEnd();
    }

    private void SaveAs_Executed(object sender, ExecutedRoutedEventArgs args)
    {
        // The password rules apply only when the password checkbox is ticked. The comparison is
        // ordinal, so the two entries must match exactly, including case.
        if (_isPasswordUsedCheckBox.IsChecked.GetValueOrDefault())
        {
            if (string.IsNullOrEmpty(_passwordBox.Password))
            {
                var dialog = new MessageDialog
                {
                    Title = "BrightPay 2025/26",
                    Message = "Please enter a password.",
                    Owner = this
                };

                dialog.ShowDialog();
                _passwordBox.Focus();
                return;
            }

            if (string.CompareOrdinal(_passwordBox.Password, _confirmPasswordBox.Password) != 0)
            {
                var dialog = new MessageDialog
                {
                    Title = "BrightPay 2025/26",
                    Message = "The password and confirm password field values do not match.",
                    AdditionalInformation = "Please try again.",
                    Owner = this
                };

                dialog.ShowDialog();
                _confirmPasswordBox.Focus();
                return;
            }
        }

        // The licence check runs again here, before anything is written.
        if (IsPayeReferenceInvalid())
        {
            return;
        }

        if (_isPasswordUsedCheckBox.IsChecked.GetValueOrDefault())
        {
            _employer.Password = _passwordBox.Password;
        }

        // Blank or whitespace-only boxes are skipped and names are trimmed, so "  Sales " becomes
        // "Sales". Duplicate names are kept as separate departments.
        List<Department> departments = DepartmentsStackPanel.FindChildren<TextBox>(e => !string.IsNullOrEmpty(e.Text.Trim()))
            .Select(textBox => new Department { Name = textBox.Text.Trim() })
            .ToList();

        // The data folder is created if it is missing, so the save dialog can open in it. A blank
        // path is passed through unchanged.
        string dataPath = App.GetDataPath();
        if (!string.IsNullOrWhiteSpace(dataPath) && !Directory.Exists(dataPath))
        {
            Directory.CreateDirectory(dataPath);
        }

        var saveFileDialog = new SaveFileDialog
        {
            InitialDirectory = dataPath,
            FileName = FileUtilities.RemoveInvalidFilenameCharacters(_employer.Name, ""),
            Filter = "BrightPay 2025/26 Employer Data Files|*.bpuk25",
            OverwritePrompt = true,
            AddExtension = true
        };

        // Cancelling the save dialog leaves the window open and unchanged.
        if (saveFileDialog.ShowDialog().GetValueOrDefault())
        {
            _isComplete = true;
            IsUiLocked = true;
            // The window is marked complete and locked before creation is queued. Background
            // priority lets the lock reach the UI before CreateAndOpenEmployer runs.
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                ((App)Application.Current).CreateAndOpenEmployer(saveFileDialog.FileName, _employer, departments, null, null);
            }));
        }
    }

    /// <summary>
    /// Returns true when the licence blocks this employer, after showing why, and false when
    /// creation may go ahead. Standard licences need the full PAYE reference to equal the licence
    /// reference, ignoring case. Bureau licences check employer slots. A restriction marked
    /// IsHandled blocks without a further message, and an application that is not an
    /// ILicensedApplication passes.
    /// </summary>
    private bool IsPayeReferenceInvalid()
    {
        if (((App)Application.Current).IsStandardVersion() && !string.Equals(Employer.FullPayeReference, ((App)Application.Current).LicenceReference, StringComparison.OrdinalIgnoreCase))
        {
            var dialog = new MessageDialog
            {
                Title = "BrightPay 2025/26",
                Message = "Your Standard licence restricts you to creating and opening employers with the Employer PAYE Reference '" + ((App)Application.Current).LicenceReference + "' only.",
                AdditionalInformation = "You must go back and change the Employer PAYE Reference before this employer file can be created.",
                Owner = this
            };

            dialog.ShowDialog();
            return true;
        }

        if (((App)Application.Current).IsBureauVersion())
        {
            LicenceRestrictionException exception = (Application.Current as ILicensedApplication)?.GetSlotsRestrictionException(Employer.FullPayeReference, Employer.Name, "BrightPay 2025/26", this, () => ((App)Application.Current).ShowLicenceDialog());
            if (exception != null)
            {
                if (!exception.IsHandled)
                {
                    var dialog = new MessageDialog
                    {
                        Title = "BrightPay 2025/26",
                        Message = "Your licence restricts you from continuing.",
                        AdditionalInformation = exception.Message,
                        Owner = this
                    };

                    dialog.ShowDialog();
                }

                return true;
            }
        }

        return false;
    }

    private void NavigateUrl_Executed(object sender, ExecutedRoutedEventArgs args)
    {
        App.NavigateToUrl(args.Parameter as string);
    }


    private void AeReenrolmentDateHyperlink_Click(object sender, RoutedEventArgs args)
    {
        new AeReenrolmentDateDialog(Employer) { Owner = Window.GetWindow(this) }.ShowDialog();
    }

    /// <summary>
    /// Fills the form with generated test data and marks the employer as randomly generated.
    /// </summary>
    private void FillWithRandomData_Executed(object sender, RoutedEventArgs args)
    {
        args.Handled = true;
        Employer.Name = RandomDataUtilities.GetRandomCompanyName();
        string[] parts = RandomDataUtilities.GetRandomLineInResourceFile("UkPostcodeRegions").Split(',');
        Employer.AddressLine1 = RandomDataUtilities.GetRandomUkStreetAddress();
        Employer.AddressLine2 = parts[2];
        Employer.PostCode = parts[1] + RandomDataUtilities.GetRandomInt32(1, 19) + " " + RandomDataUtilities.GetRandomInt32(1, 9) + RandomDataUtilities.GetRandomLetter() + RandomDataUtilities.GetRandomLetter();
        // The PAYE reference is changed only when it is editable, so a Standard licence reference
        // stays as it is.
        if (!IsPayeReferenceReadOnly)
        {
            Employer.EmployerPayeOfficeNumber = RandomDataUtilities.GetRandomUkEmployerPayeOfficeNumber();
            Employer.EmployerPayeReferenceNumber = RandomDataUtilities.GetRandomUkEmployerPayeReferenceNumber();
        }

        Employer.AccountsOfficeReference = RandomDataUtilities.GetRandomUkAccountsOfficeReference();
        Employer.Crn = RandomDataUtilities.GetRandomUkCompanyRegistrationNumber();
        Employer.Utr = RandomDataUtilities.GetRandomUkUniqueTaxReference();
        Employer.CotaxReference = RandomDataUtilities.GetRandomUkUniqueTaxReference();

        List<TextBox> departmentTextBoxes = DepartmentsStackPanel.FindChildren<TextBox>().ToList();
        // A zero is re-drawn once, which makes leaving every department box empty less likely,
        // though zero can still result.
        int deptIndex = RandomDataUtilities.GetRandomInt32(0, departmentTextBoxes.Count);
        if (deptIndex == 0)
        {
            deptIndex = RandomDataUtilities.GetRandomInt32(0, departmentTextBoxes.Count);
        }

        // The first deptIndex boxes get names and the rest are cleared. For example, with three
        // boxes and deptIndex 2, boxes one and two are filled and box three is emptied.
        int i = 1;
        foreach (TextBox departmentTextBox in departmentTextBoxes)
        {
            if (i++ > deptIndex)
            {
                departmentTextBox.Text = string.Empty;
            }
            else
            {
                string department = RandomDataUtilities.GetRandomDepartmentName();
                // Names are re-drawn until no box already holds the same text, so the filled boxes
                // end up with distinct names.
                while (departmentTextBoxes.Any(e => e.Text == department))
                {
                    department = RandomDataUtilities.GetRandomDepartmentName();
                }

                departmentTextBox.Text = department;
            }
        }

        Employer.IsRandomlyGenerated = true;
        Employer.BenefitTaxAccountingMethod = BenefitTaxAccountingMethod.AccumulatedDaily;
    }
}
