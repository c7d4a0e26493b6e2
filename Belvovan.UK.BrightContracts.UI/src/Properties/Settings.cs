using System.Configuration;

namespace Belvovan.UK.BrightContracts.Properties
{
    /// <summary>
    /// The user's settings: the licence, the first run and the employee ordering.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings) Synchronized(new Settings());

        [UserScopedSetting, DefaultSettingValue("")]
        public string LicenceString
        {
            get { return (string) this["LicenceString"]; }
            set { this["LicenceString"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("Surname")]
        public Belvovan.UK.BrightContracts.Data.EmployeeOrderingMethod EmployeeOrderingMethod
        {
            get { return (Belvovan.UK.BrightContracts.Data.EmployeeOrderingMethod) this["EmployeeOrderingMethod"]; }
            set { this["EmployeeOrderingMethod"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string FirstRunDateTime
        {
            get { return (string) this["FirstRunDateTime"]; }
            set { this["FirstRunDateTime"] = value; }
        }
    }
}
