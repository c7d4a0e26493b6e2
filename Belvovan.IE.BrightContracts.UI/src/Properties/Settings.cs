using System.Configuration;
using System.Windows;

namespace Belvovan.IE.BrightContracts.Properties
{
    /// <summary>
    /// The user's settings: the employer screen's column widths and the page setup the document
    /// viewer prints with (sizes in inches).
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings) Synchronized(new Settings());

        [UserScopedSetting, DefaultSettingValue("*")]
        public GridLength EmployerControl_GridWidthLeft
        {
            get { return (GridLength) this["EmployerControl_GridWidthLeft"]; }
            set { this["EmployerControl_GridWidthLeft"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("*")]
        public GridLength EmployerControl_GridWidthRight
        {
            get { return (GridLength) this["EmployerControl_GridWidthRight"]; }
            set { this["EmployerControl_GridWidthRight"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("8.27")]
        public double PrintPageWidth
        {
            get { return (double) this["PrintPageWidth"]; }
            set { this["PrintPageWidth"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("11.69")]
        public double PrintPageHeight
        {
            get { return (double) this["PrintPageHeight"]; }
            set { this["PrintPageHeight"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0.5")]
        public double PrintLeftMargin
        {
            get { return (double) this["PrintLeftMargin"]; }
            set { this["PrintLeftMargin"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0.5")]
        public double PrintTopMargin
        {
            get { return (double) this["PrintTopMargin"]; }
            set { this["PrintTopMargin"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0.5")]
        public double PrintRightMargin
        {
            get { return (double) this["PrintRightMargin"]; }
            set { this["PrintRightMargin"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0.5")]
        public double PrintBottomMargin
        {
            get { return (double) this["PrintBottomMargin"]; }
            set { this["PrintBottomMargin"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool PrintIsLandscape
        {
            get { return (bool) this["PrintIsLandscape"]; }
            set { this["PrintIsLandscape"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string LicenceString
        {
            get { return (string) this["LicenceString"]; }
            set { this["LicenceString"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("Surname")]
        public Belvovan.IE.BrightContracts.Data.EmployeeOrderingMethod EmployeeOrderingMethod
        {
            get { return (Belvovan.IE.BrightContracts.Data.EmployeeOrderingMethod) this["EmployeeOrderingMethod"]; }
            set { this["EmployeeOrderingMethod"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string FirstRunDateTime
        {
            get { return (string) this["FirstRunDateTime"]; }
            set { this["FirstRunDateTime"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("FirstLast")]
        public Belvovan.IE.BrightContracts.Data.EmployeeNameDisplayStyle EmployeeNameDisplayStyle
        {
            get { return (Belvovan.IE.BrightContracts.Data.EmployeeNameDisplayStyle) this["EmployeeNameDisplayStyle"]; }
            set { this["EmployeeNameDisplayStyle"] = value; }
        }
    }
}
