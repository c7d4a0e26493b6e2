using System.Windows;
using System.Windows.Input;
using Belvovan.Windows;
using Belvovan.UK.BrightPay.Controls;
using Belvovan.Windows.Navigation;

namespace Belvovan.UK.BrightPay.UI.Employees.Benefits
{
	/// <summary>
	/// Displays the benefits dialog
	/// </summary>
	public partial class BenefitsDialog : Controls.Window, Belvovan.Windows.Navigation.INavigator
	{
        /// <summary>
        /// Gets/Sets the benefit to select on startup
        /// </summary>
        public Data.Benefit StartingSelectedBenefit
        {
            get { return (Data.Benefit)GetValue(StartingSelectedBenefitProperty); }
            set { SetValue(StartingSelectedBenefitProperty, value); }
        }
        public static readonly DependencyProperty StartingSelectedBenefitProperty = DependencyProperty.Register("StartingSelectedBenefit", typeof(Data.Benefit), typeof(BenefitsDialog), new PropertyMetadata());

        /// <summary>
        /// Gets the control navigator
        /// </summary>
        public Navigator Navigator { get { return _navigator; } }
        private readonly Navigator _navigator = new Navigator();

        /// <summary>
        /// Creates a new BenefitsDialog instance
        /// </summary>
		public BenefitsDialog() : this(null)
		{
        }

        /// <summary>
        /// Creates a new BenefitsDialog instance
        /// </summary>
        /// <param name="benefit">Benefit to select on startup</param>
        public BenefitsDialog(Data.Benefit benefit)
        {
            // Set before InitializeComponent so that XAML bindings reading StartingSelectedBenefit
            // see the benefit when they are first created. The parameterless constructor leaves it
            // null.
            this.StartingSelectedBenefit = benefit;

            this.InitializeComponent();
        }

        /// <summary>
        /// Open the link
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void NavigateUrl_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // A command parameter that is not a string is passed on as null.
            App.NavigateToUrl(args.Parameter as string);
        }
    }
}
