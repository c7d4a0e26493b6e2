/*
 * Lets the user choose subcontractors for a CIS verification request. A subcontractor passed to
 * the constructor is handed to the selection list when the window first loads. OK warns when more
 * than 100 are chosen and shows how many requests would be generated. The caller reads the choice
 * through GetSelectedSubcontractors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Belvovan.UK.BrightPay.Controls;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.UI.Cis;

/// <summary>
/// Interaction logic for CisReqDialog.xaml
/// </summary>
public partial class CisReqDialog : Controls.Window
{
    #region Private Fields
    /// <summary>
    /// Null when the parameterless constructor is used.
    /// </summary>
    Subcontractor _subcontractor;
    #endregion

    #region Constructors
    /// <summary>
    /// Creates a new instance of <see cref="CisReqDialog"/>.
    /// </summary>
    public CisReqDialog() : this(null) { }
    /// <summary>
    /// Creates a new instance of <see cref="CisReqDialog"/>.
    /// </summary>
    public CisReqDialog(Subcontractor subcontractor)
    {
        _subcontractor = subcontractor;
        InitializeComponent();
    }
    #endregion

    #region Event handling
    private void Window_Loaded(object sender, RoutedEventArgs args)
    {
        // Detaches itself so the list is filled only on the first Loaded event.
        Loaded -= Window_Loaded;
        _subcontractorSelectionListControl.AddRange(Entities.Subcontractors, _subcontractor);
    }

    private void OkButton_Click(object sender, RoutedEventArgs args)
    {
        // Copies the selection into a list once so it can be counted.
        List<Subcontractor> subcontractors = [.. _subcontractorSelectionListControl.GetSelectedSubcontractors()];
        // Decimal division keeps the fraction for Math.Ceiling. For example, 250 subcontractors
        // gives 2.5, rounded up to three requests.
        if (subcontractors.Count > 100)
        {
            YesNoDialog dialog = new()
            {
                Title = "BrightPay 2025/26",
                Message = $"A CIS verification request can contain a maximum of {Int32Utilities.ToWordString(100)} subcontractors.",
                AdditionalInformation = $"You have selected {Int32Utilities.ToWordString(subcontractors.Count)} subcontractors. Press continue to generate {Int32Utilities.ToWordString((int)Math.Ceiling((decimal)subcontractors.Count / 100))} verification requests to cater for this number.",
                YesButtonLabel = "Continue",
                NoButtonLabel = "Cancel",
                Owner = this
            };
            // Cancel leaves the dialog open with the selection unchanged.
            if (dialog.ShowDialog() != true) return;
        }

        DialogResult = true;
        Close();
    }

    private void CancelButton_Click(object sender, RoutedEventArgs args)
    {
        DialogResult = false;
        Close();
    }
    #endregion

    /// <summary>
    /// Reads the control's current selection on each call, so the caller can read it after the
    /// dialog closes.
    /// </summary>
    public IEnumerable<Subcontractor> GetSelectedSubcontractors() =>
        _subcontractorSelectionListControl.GetSelectedSubcontractors();
}
