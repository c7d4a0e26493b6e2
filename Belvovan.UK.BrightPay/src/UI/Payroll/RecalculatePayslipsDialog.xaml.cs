/*
 * Recalculates payslips for the Period set as the data context. On load, the open payslips are put
 * in the selection list, and a tri-state check box is set from their alternate cumulative
 * calculation flags. OK passes the selected payslips and that tri-state value to
 * Period.RecalculatePayslips, showing a wait cursor meanwhile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Printing;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using Belvovan.UK.BrightPay.Controls;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.UI.Payroll;

public partial class RecalculatePayslipsDialog
{
    /// <summary>
    /// Nullable so the check box can show a mixed state when the open payslips disagree.
    /// </summary>
    public static readonly DependencyProperty IsUseAlternateCumulativeCalculationProperty = DependencyProperty.Register(nameof(IsUseAlternateCumulativeCalculation), typeof(bool?), typeof(RecalculatePayslipsDialog));

    public bool? IsUseAlternateCumulativeCalculation
    {
        get => (bool?)GetValue(IsUseAlternateCumulativeCalculationProperty);
        set => SetValue(IsUseAlternateCumulativeCalculationProperty, value);
    }

    private Period Period => (Period)DataContext;


    public RecalculatePayslipsDialog()
    {
        InitializeComponent();
    }

    private void Window_Loaded(object sender, RoutedEventArgs args)
    {
        Loaded -= Window_Loaded;
        // default is to only recalculate the open payslips
        var payslips = Period.Payslips.Where(e => e.IsOpen).ToList();
        // For example, with three open payslips of which two use the alternate calculation,
        // neither All test passes and the value becomes null. With no open payslips, All is true
        // for an empty list, so the value is true.
        if (payslips.All(e => e.UseAlternateCumulativeCalculation)) IsUseAlternateCumulativeCalculation = true;
        else if (payslips.All(e => !e.UseAlternateCumulativeCalculation)) IsUseAlternateCumulativeCalculation = false;
        else IsUseAlternateCumulativeCalculation = null;
            
        PayslipSelectionListControl.AddRange(payslips);
    }

    private void OkButton_Click(object sender, RoutedEventArgs args)
    {
        // The cursor is set on the UI thread before the synchronous recalculation, which blocks
        // that thread until it finishes.
        Dispatcher.Invoke(() => Mouse.OverrideCursor = Cursors.Wait, System.Windows.Threading.DispatcherPriority.Normal);
        // A null value is passed through unchanged, so RecalculatePayslips decides what the mixed
        // state means.
        Period.RecalculatePayslips(GetSelectedPayslips(), IsUseAlternateCumulativeCalculation);
        Mouse.OverrideCursor = null;
        Console.WriteLine($"{Environment.NewLine}Re-calculated payslips.");

        DialogResult = true;
        Close();
    }

    private void CancelButton_Click(object sender, RoutedEventArgs args)
    {
        DialogResult = false;
        Close();
    }

    /// <summary>
    /// Reads the current selection from the list control, so it reflects the check boxes at the
    /// moment of the call.
    /// </summary>
    public IEnumerable<Payslip> GetSelectedPayslips()
    {
        return PayslipSelectionListControl.GetSelectedPayslips();
    }
}
