using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Pensions;

using System;
using System.Windows;
using UI;

/// <summary>
/// Provides helper methods for web service related tasks.
/// </summary>
class WebServiceHelper
{
    /// <summary>
    /// Determines whether the specified AE account is authorised with NEST
    /// using the delegate credentials.
    /// </summary>
    /// <returns>
    /// <see langword="true" /> if the AE account is authorised for NEST
    /// using the delegate credentials; otherwise <see langword="false" />.
    /// </returns>
    internal static bool IsAgentCredentialsUsed(AeAccount account)
    {
        // && binds tighter than ||, so delegate login applies only when it is forced or the
        // account has neither its own user id nor password.
        return account.ApiAuthorisationMethod == AeAccountApiAuthorisationMethod.Credentials &&
            account.Type == AeAccountType.NestAe &&
            Properties.Settings.Default.IsNestDelegateCredentialsUsed &&
            !string.IsNullOrEmpty(Properties.Settings.Default.NestDelegateId) &&
            !string.IsNullOrEmpty(Properties.Settings.Default.NestDelegatePassword) &&
            (Properties.Settings.Default.IsNestDelegateCredentialsForced ||
             string.IsNullOrEmpty(account.ApiUserId) && string.IsNullOrEmpty(account.ApiPassword));
    }

    internal static bool Authorise(Window caller, AeAccount account)
    {
        switch (account.ApiAuthorisationMethod)
        {
            // Unlike IsAgentCredentialsUsed, this check ignores the forced flag and the account's
            // own credentials.
            case AeAccountApiAuthorisationMethod.Credentials:
                // If the NEST account is using the delegate credentials and they've been specified in the Settings,
                // it doesn't need to be manually authorised... BrightPay will authorise when it submits to NEST
                if (account.Type == AeAccountType.NestAe &&
                    Properties.Settings.Default.IsNestDelegateCredentialsUsed &&
                    !string.IsNullOrEmpty(Properties.Settings.Default.NestDelegateId) &&
                    !string.IsNullOrEmpty(Properties.Settings.Default.NestDelegatePassword))
                {
                    // NEST Delegate credentials specified in Settings, no manual authorisation required
                    return true;
                }

                // The dialog opens only when either field is empty; it is bound to the account
                // itself.
                if (string.IsNullOrEmpty(account.ApiUserId) || string.IsNullOrEmpty(account.ApiPassword))
                {
                    AeAccountCredentialsDialog dlg = new()
                    {
                        DataContext = account,
                        Title = "BrightPay 2025/26",
                        Message = $"Please enter your {account.Name} login details.",
                        Owner = caller
                    };

                    if (dlg.ShowDialog() != true)
                    {
                        return false;
                    }
                }

                break;
            case AeAccountApiAuthorisationMethod.OAuth:
                bool authorised = account.IsAuthorised();
                if (!authorised)
                {
                    // Check whether the authorisation token has expired...
                    if (account.IsAuthorisationExpired() == true)
                    {
                        // Yes, so redirect the user to the Re-Authorisation screen...
                        authorised = new OAuthReauthoriseDialog(account) {Owner = caller}.ShowDialog() == true;
                        // Save new authorisation token if the re-authorisation was successful...
                        account.Context.SaveChanges();
                    }
                }
                // Reached when not authorised and not expired, or when re-authorisation failed or
                // was cancelled; falls back to a full OAuth sign-in.
                if (!authorised)
                {
                    bool? result = new Windows.OAuth2ClientDialog(account.CreateOAuthClient()) {Owner = caller}.ShowDialog();
                    // Saved whatever the dialog result, before the result is checked.
                    account.Context.SaveChanges();
                    if (result != true)
                    {
                        return false;
                    }
                }
                break;
        }
        // Any authorisation method other than Credentials or OAuth needs no login and counts as
        // authorised.
        return true;
    }
}
