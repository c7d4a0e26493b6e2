/*
 * Modal dialog that collects the tax month and the declarations for a subcontractor monthly
 * return, with the employer as its data context. The constructor turns the caller's month number
 * into a TaxMonth and builds a view of all tax months for the picker. The Save handler sets
 * DialogResult true only when the information-correct declaration is ticked and, for a month with
 * no closed subcontractor payslips, the user accepts a nil return. The caller reads TaxMonth and
 * the declaration properties after ShowDialog returns.
 */
using System.Windows;
using System.Windows.Data;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Controls;
using Belvovan.Windows;
using Window = Belvovan.UK.BrightPay.Controls.Window;

namespace Belvovan.UK.BrightPay.UI.Cis
{
	public partial class Cis300Dialog : Window
	{
		public static readonly DependencyProperty TaxMonthProperty = DependencyProperty.Register("TaxMonth", typeof (TaxMonth), typeof (Cis300Dialog));
		/// <summary>
		/// Three of the declarations start ticked (default true); InactivityDeclaration has no
		/// metadata, so it starts false.
		/// </summary>
		public static readonly DependencyProperty EmploymentStatusDeclarationProperty = DependencyProperty.Register("EmploymentStatusDeclaration", typeof (bool), typeof (Cis300Dialog), new PropertyMetadata(true));
		public static readonly DependencyProperty VerificationDeclarationProperty = DependencyProperty.Register("VerificationDeclaration", typeof (bool), typeof (Cis300Dialog), new PropertyMetadata(true));
		public static readonly DependencyProperty InformationCorrectDeclarationProperty = DependencyProperty.Register("InformationCorrectDeclaration", typeof (bool), typeof (Cis300Dialog), new PropertyMetadata(true));
		public static readonly DependencyProperty InactivityDeclarationProperty = DependencyProperty.Register("InactivityDeclaration", typeof (bool), typeof (Cis300Dialog));

		public TaxMonth TaxMonth
		{
			get => (TaxMonth) GetValue(TaxMonthProperty);
			set => SetValue(TaxMonthProperty, value);
		}

		public bool EmploymentStatusDeclaration
		{
			get => (bool) GetValue(EmploymentStatusDeclarationProperty);
			set => SetValue(EmploymentStatusDeclarationProperty, value);
		}

		public bool VerificationDeclaration
		{
			get => (bool) GetValue(VerificationDeclarationProperty);
			set => SetValue(VerificationDeclarationProperty, value);
		}

		public bool InformationCorrectDeclaration
		{
			get => (bool) GetValue(InformationCorrectDeclarationProperty);
			set => SetValue(InformationCorrectDeclarationProperty, value);
		}

		public bool InactivityDeclaration
		{
			get => (bool) GetValue(InactivityDeclarationProperty);
			set => SetValue(InactivityDeclarationProperty, value);
		}

		public CollectionViewSource TaxMonthsViewSource { get; set; }

		public Cis300Dialog(Entities context, int monthNumber)
		{
			DataContext = context.Employer;

			// monthNumber is 1-based, so 3 selects TaxMonths[2]. A negative value such as -1 picks
			// the last month with closed subcontractor payslips, or the first tax month when there
			// is none.
			TaxMonth = monthNumber > -1
				? Entities.TaxMonths[monthNumber - 1]
				: context.GetLastMonthWithClosedSubcontractorPayslips() ?? Entities.TaxMonths[0];

			// Assigned before InitializeComponent because this plain property raises no change
			// notification, so bindings created by the XAML must find it already set; DataContext
			// above is set early for the same reason.
			TaxMonthsViewSource = new CollectionViewSource { Source = Entities.TaxMonths };

			InitializeComponent();
		}

		private void SaveButton_Click(object sender, RoutedEventArgs args)
		{
			// Only this declaration blocks saving here; the other declarations are passed back
			// without a check.
			if (!InformationCorrectDeclaration)
			{
				var dialog = new MessageDialog
				{
					Title = "BrightPay 2025/26",
					Message = "You must declare that the information given on this return is correct and complete to the best of your knowledge and belief.",
					AdditionalInformation = "HMRC will not accept a CIS300 submission without this declaration.",
					Owner = this
				};
				dialog.ShowDialog();

				return;
			}

			if (!TaxMonth.HasClosedSubcontractorPayslipsOfAnyPeriodType(Entities))
			{
				var yesNoDialog = new YesNoDialog
				{
					Title = "BrightPay 2025/26",
					Message = "The selected tax month has no applicable subcontractor payments. If you continue a Nil Return will be created.",
					AdditionalInformation = "Do you want to continue?",
					Owner = this
				};

				// ShowDialog returns bool?, so closing the prompt without an answer (null) also
				// cancels the save.
				if (yesNoDialog.ShowDialog() != true)
				{
					return;
				}
			}

			DialogResult = true;
			Close();
		}

		private void CancelButton_Click(object sender, RoutedEventArgs args)
		{
			DialogResult = false;
			Close();
		}
	}
}
