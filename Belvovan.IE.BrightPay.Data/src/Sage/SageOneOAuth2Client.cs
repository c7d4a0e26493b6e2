/*
 * Configures the base OAuth2Client for one external provider: fixed endpoints and scope, TLS 1.2,
 * a JSON request format and a 640 by 800 sign-in window. It adds country=ie to the initial
 * authorization URL and, when the authorization response arrives, throws unless its country value
 * is present and equals IE.
 */
using System.Collections.Generic;
using System;
using System.Net;

namespace Belvovan.IE.BrightPay.Data.Sage
{
  public class SageOneOAuth2Client : Utilities.OAuth2Client
  {
    public override string AuthAttributeName { get; } = "SageOneAuth";

    public override double UIWidth
    {
      get { return 640; }
    }

    public override double UIHeight
    {
      get { return 800; }
    }

    protected override String AuthorizationUrl
    {
      get { return "https://www.sageone.com/oauth2/auth/central"; }
    }

    protected override String TokenUrl
    {
      get { return "https://oauth.accounting.sage.com/token"; }
    }

    protected override String RevocationUrl
    {
      // No revocation endpoint is configured for this client.
      get { return null; }
    }

    protected override String RedirectUrl
    {
      get { return "https://payroll-vendor.example/external-api-redirect/sageone"; }
    }

    protected override String ClientId
    {
      get { return "YOUR_CLIENT_ID"; }
    }

    protected override String ClientSecret
    {
      get { return "YOUR_CLIENT_SECRET"; }
    }

    protected override String Scope
    {
      get { return "full_access"; }
    }

    protected override SecurityProtocolType SecurityProtocolType
    {
      get { return SecurityProtocolType.Tls12; }
    }

    private string _resourceOwnerId;

    /// <summary>
    /// Internal, so instances are created only inside this assembly, from a NominalLedgerMapping
    /// handed straight to the base constructor.
    /// </summary>
    internal SageOneOAuth2Client( NominalLedgerMapping mapping )
      : base( mapping )
    {
    }

    protected override Utilities.OAuth2ClientRequestFormat RequestFormat
    {
      get { return Utilities.OAuth2ClientRequestFormat.Json; }
    }

    protected override void ProcessAuthorisationResponseData( Dictionary<String, String> dict )
    {
      // A missing key and an empty value both raise the first exception; the later comparison
      // ignores case, so "ie" passes and "GB" throws.
      var country = dict.ContainsKey( "country" ) ? dict["country"] : null;
      if ( String.IsNullOrEmpty( country ) ) 
      {
        throw new Exception( "Parameter 'country' missing in response from Sage." );
      }
      if ( !String.Equals( country, "IE", StringComparison.OrdinalIgnoreCase ) )
      {
        throw new Exception( "Parameter 'country' should be equal to 'IE' in response from Sage." );
      }
    }

    public override String GetInitialUrl()
    {
      // Appended with '&' as one more query parameter after whatever the base URL already carries.
      return base.GetInitialUrl() + "&country=ie";
    }
  }
}
