  
  /*
   * Holds the HTTP header names and a few header values as string fields. The seven names in the
   * first group are compile-time constants. The rest are static fields that are not readonly, so
   * they can't be used in switch cases or attribute arguments, and any code can reassign them at
   * run time.
   */
  namespace Belvovan.BrightPay.Cloud.Common.Constants
  {
  	/// <summary>
   	/// Defines a list of constants for Http header names
   	/// </summary>
   	public class BrightPayHttpHeaders {
  
  		public const string ClientAction = "bp-client-action";
  		public const string IsRetry = "bp-is-retry";
  		public const string KeyID = "bp-key-id";
  		public const string RequestID = "bp-request-id";
  		public const string RequestTimestamp = "bp-request-timestamp";
  		public const string Authorization = "bp-authorization";
  		public const string SignedHeaders = "bp-signed-headers";
  
  		/// <summary>
  		/// These three forwarding names use the standard X-Forwarded form. Every other name in this
  		/// class starts with the bp- prefix.
  		/// </summary>
  		public static string XForwardedFor = "X-Forwarded-For";
  		public static string XForwardedHost = "X-Forwarded-Host";
  		public static string XForwardedProto = "X-Forwarded-Proto";
  		public static string PayloadHash = "bp-payload-hash";
  		public static string ErrorLogID = "bp-error-log-id";
  		public static string ErrorMessage = "bp-error-message";
  		public static string Url = "bp-url";
  		public static string UrlText = "bp-url-text";
  		public static string Application = "bp-application";
  		public static string ApplicationVersion = "bp-application-version";
  		public static string ComputerName = "bp-computer-name";
  		public static string ComputerIdentifier = "bp-computer-identifier";
  		public static string PayrollID = "bp-payroll-id";
  		public static string Password = "bp-password";
  		public static string LocalUser = "bp-local-user";
  		/// <summary>
  		/// The field name differs from the header text: the value written is "bp-jurisdiction",
  		/// with no code suffix.
  		/// </summary>
  		public static string JurisdictionCode = "bp-jurisdiction";
  		public static string YearEnding = "bp-year-ending";
  		/// <summary>
  		/// The header text abbreviates operating system to "os", as in "bp-os-name".
  		/// </summary>
  		public static string OperatingSystemName = "bp-os-name";
  		public static string OperatingSystemVersion = "bp-os-version";
  		public static string CloudResult = "bp-cloud-result";
  		public static string EmployeeContext = "bp-employee-context";
  		public static string DeviceManufacturer = "bp-device-manufacturer";
  		public static string DeviceModel = "bp-device-model";
  		public static string MobileApplication = "bp-mobile-application";
  		public static string MobileApplicationVersion = "bp-mobile-application-version";
  		public static string ScreenWidth = "bp-screen-width";
  		public static string ScreenHeight = "bp-screen-height";
  		public static string XamlStyleHash = "bp-xaml-style-hash";
  		public static string XamlThemeName = "bp-xaml-theme-name";
  		public static string SessionID = "bp-session-id";
  
  	}
  
  	/// <summary>
   	/// Defines a list of constants for standard Http header values
   	/// </summary>
   	public class BrightPayHttpHeaderValues {
  
  		/// <summary>
  		/// These are exact lowercase strings. bool.ToString() gives "True" with a capital letter,
  		/// which would not equal this value in an ordinal comparison.
  		/// </summary>
  		public const string True = "true";
  		public const string False = "false";
  		public const string BrightPayApplication = "brightpay"; //BrightPay Pocket on mobile, BrightPay desktop + BrightPay Basic
  		public const string BelvovanPayrollApplication = "belvovan-payroll-manager"; //Belvovan Payroll Manager
  
  	}
  }
