/*
 * Names the states a duties start date control can be in; this code only declares them and defines
 * no transitions between them.
 */
using System.Windows;
using System.Windows.Controls;
using Belvovan.UK.BrightPay.Properties;

namespace Belvovan.UK.BrightPay.UI.Pensions
{
    public enum DutiesStartDateControlState
    {
        StartOptions,
        ExistingEmployerOptions,
        NewEmployer,
        Exempt,
        ManualEntry,
        DateKnown,
        DateUnknownOptions,
        Jan2018,
        Feb2018
    }
}
