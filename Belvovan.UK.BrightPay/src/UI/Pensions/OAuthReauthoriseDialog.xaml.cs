/*
 * Dialog that starts the account's re-authorisation once it has loaded and closes itself with the
 * outcome. The Loaded handler unsubscribes itself first, so re-authorisation is started only once.
 * Success sets DialogResult to true and an error sets it to false.
 */
using System;
using System.Windows;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Pensions;

/// <summary>
///     Interaction logic for OAuthReauthoriseDialog.xaml
/// </summary>
public partial class OAuthReauthoriseDialog : Window
{
    private readonly AeAccount _account;

    /// <summary>
    /// Set by the Closed event, so a callback arriving after the window has closed returns without
    /// touching it.
    /// </summary>
    private bool _isClosed;

    public OAuthReauthoriseDialog(AeAccount account)
    {
        _account = account;
        InitializeComponent();
    }

    private void Window_Loaded(object sender, RoutedEventArgs args)
    {
        Loaded -= Window_Loaded;
        _account.Reauthorise(OnSuccess, OnError);
    }

    private void Window_Closed(object sender, EventArgs args) 
        => _isClosed = true;

    private void OnSuccess() 
    {
        if(_isClosed) return;
        DialogResult = true;
        Close();
    }

    private void OnError(Exception exception)
    {
        if(_isClosed) return;
        DialogResult = false;
        Close();
    }
}
