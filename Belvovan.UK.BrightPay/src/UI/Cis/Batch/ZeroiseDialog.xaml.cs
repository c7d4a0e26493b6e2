using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.UI.Cis.Batch;

/// <inheritdoc/>
public partial class ZeroiseDialog : Controls.Window
{
    #region Properties
    #region Settings
    /// <summary>
    /// Gets the value of this <see cref="ZeroiseDialog"/>'s zeroise subcontractor payslip settings.
    /// </summary>
    public static readonly DependencyProperty SettingsProperty = DependencyProperty.Register(nameof(Settings), typeof(ZeroiseSubcontractorPayslipSettings), typeof(ZeroiseDialog));

    /// <summary>
    /// Gets the value of this <see cref="ZeroiseDialog"/>'s zeroise subcontractor payslip settings.
    /// </summary>
    /// <value>The <see cref="ZeroiseDialog"/>'s zeroise subcontractor payslip settings.</value>
    public ZeroiseSubcontractorPayslipSettings Settings
    {
        get => (ZeroiseSubcontractorPayslipSettings)GetValue(SettingsProperty);
        set => SetValue(SettingsProperty, value);
    }
    #endregion

    /// <summary>
    /// Gets the <see cref="TaxPeriod"/> associated with this <see cref="ZeroiseDialog"/>.
    /// </summary>
    /// <value>The <see cref="TaxPeriod"/> associated with this <see cref="ZeroiseDialog"/>.</value>
    public TaxPeriod Period => (TaxPeriod)DataContext;

    /// <summary>
    /// Kept from the constructor until Loaded, because the list is only filled once Period is
    /// available from the DataContext.
    /// </summary>
    private ISubcontractorPayslipDelegate SelectedPayslip { get; set; }
    #endregion

    #region Constructors
    /// <summary>
    /// Creates a new instance of <see cref="ZeroiseDialog"/> with the specified field.
    /// </summary>
    public ZeroiseDialog(ISubcontractorPayslipDelegate selectedPayslip)
    {
        // Assigned before InitializeComponent so the settings object already exists when the
        // markup is loaded.
        Settings = new ZeroiseSubcontractorPayslipSettings();
        SelectedPayslip = selectedPayslip;
        InitializeComponent();
    }
    #endregion

    #region Event handling
    private void Window_Loaded(object sender, RoutedEventArgs args)
    {
        Loaded -= Window_Loaded;
        // Only payslips whose IsOpen is true are offered for zeroising, and SelectedPayslip is
        // handed to the list along with them.
        SubcontractorPayslipSelectionListControl.AddRange(Period.GetSubcontractorPayslipDelegates(Entities).Where(e => e.IsOpen), SelectedPayslip);
    }

    private void OkButton_Click(object sender, RoutedEventArgs args)
    {
        // With nothing chosen to zeroise, a message is shown and the dialog stays open.
        if (!Settings.HasEffect())
        {
            new MessageDialog()
            {
                Title = "BrightPay 2025/26",
                Message = "Please choose at least one item to zeroise.",
            }.ShowDialog();
            return;
        }

        YesNoDialog dialog = new()
        {
            Title = "BrightPay 2025/26",
            Message = "Are you sure you want to zeroise the selected payment items?",
            AdditionalInformation = "This action cannot be undone.",
            Owner = this
        };
        // Zeroising cannot be undone, so a second confirmation is required. Declining returns to
        // the dialog without closing it.
        if (dialog.ShowDialog() != true) return;

        DialogResult = true;
        Close();
    }

    private void CancelButton_Click(object sender, RoutedEventArgs args)
    {
        DialogResult = false;
        Close();
    }
    #endregion

    public IEnumerable<ISubcontractorPayslipDelegate> GetSelectedPayslips() =>
        SubcontractorPayslipSelectionListControl.GetSelectedPayslips();
}
