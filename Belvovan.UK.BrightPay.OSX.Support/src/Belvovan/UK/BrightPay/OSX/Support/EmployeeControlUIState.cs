/*
 	# public access, anyone can access
	+ protected access, class members and inheritors can access
	~ internal access, only the assembly can access
	- private access, only members of the class can access
	/ protected internal access, either inheritors or within the assembly can access
	** readOnly
	*/

namespace Belvovan.UK.BrightPay.OSX.Support
{
    /// <summary>
    /// Screen state for the employee control, using the same changing-then-changed event order as
    /// the other StateNotifier types.
    /// </summary>
    public class EmployeeControlUIState : StateNotifier, Belvovan.UK.BrightPay.Support.IEmployeeControlUIState
    {

        string _periodTypeDescription;

        public string  PeriodTypeDescription
        {
            get
            {
                return _periodTypeDescription;
            }
            set
            {
                OnPropertyChanging();
                this._periodTypeDescription = value;
                OnPropertyChanged();
            }
        }

        string _currentPeriodTypeName;

        public string CurrentPeriodTypeName
        {
            get
            {
                return _currentPeriodTypeName;
            }
            set
            {
                OnPropertyChanging();
                this._currentPeriodTypeName = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Replacing the employee raises events for this property only; the two description strings
        /// are not refreshed by this setter.
        /// </summary>
        Belvovan.UK.BrightPay.Data.Employee _employee;

        public Belvovan.UK.BrightPay.Data.Employee Employee
        {
            get
            {
                return _employee;
            }
            set
            {
                OnPropertyChanging();
                this._employee = value;
                OnPropertyChanged();
            }
        }
    }
}
