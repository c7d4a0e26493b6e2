/*
 * Edits the payslip description of one statement item, letting the user keep a default description
 * or enter a custom one that can contain bracketed placeholder tokens. The constructor chooses the
 * title, default text and current custom text by the item's concrete type and loads them into
 * dependency properties for the window to bind. When the window loads, a menu of tokens suited to
 * that type is built, and choosing one inserts the token into the text box. OK validates and
 * writes the choice back to the item, storing null to mean the default, while Cancel leaves the
 * item unchanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows.Validation;

namespace Belvovan.UK.BrightPay.Controls
{
    /// <summary>
    /// Interaction logic for IStatementItemDescriptionDialog.xaml
    /// </summary>
    public partial class IStatementItemDescriptionDialog : Window
    {
        /// <summary>
        /// Item being edited; the dialog writes to it only in the OK handler, after validation
        /// passes.
        /// </summary>
        private readonly IStatementItem _item;

        public bool IsDefaultDescription
        {
            get { return (bool)GetValue(IsDefaultDescriptionProperty); }
            set { SetValue(IsDefaultDescriptionProperty, value); }
        }

        /// <summary>
        /// True when the item has no custom description; OK turns this case into a stored null.
        /// </summary>
        public static readonly DependencyProperty IsDefaultDescriptionProperty = DependencyProperty.Register(nameof(IsDefaultDescription), typeof(bool), typeof(IStatementItemDescriptionDialog));

        public string DefaultDescriptionLabel
        {
            get { return (string)GetValue(DefaultDescriptionLabelProperty); }
            set { SetValue(DefaultDescriptionLabelProperty, value); }
        }

        /// <summary>
        /// Defaults to wording for payment items; additions and deductions replace it with wording
        /// that points to their own description.
        /// </summary>
        public static readonly DependencyProperty DefaultDescriptionLabelProperty = DependencyProperty.Register(nameof(DefaultDescriptionLabel), typeof(string), typeof(IStatementItemDescriptionDialog), new PropertyMetadata("With the default description"));

        public string DefaultDescriptionValue
        {
            get { return (string)GetValue(DefaultDescriptionValueProperty); }
            set { SetValue(DefaultDescriptionValueProperty, value); }
        }

        public static readonly DependencyProperty DefaultDescriptionValueProperty = DependencyProperty.Register(nameof(DefaultDescriptionValue), typeof(string), typeof(IStatementItemDescriptionDialog));

        public string CustomDescription
        {
            get { return (string)GetValue(CustomDescriptionProperty); }
            set { SetValue(CustomDescriptionProperty, value); }
        }

        public static readonly DependencyProperty CustomDescriptionProperty = DependencyProperty.Register(nameof(CustomDescription), typeof(string), typeof(IStatementItemDescriptionDialog));

        public IStatementItemDescriptionDialog(IStatementItem item)
        {
            _item = item;

            // The employer supplies the default text for the four payment kinds; the cast throws
            // InvalidCastException if the statement does not implement IEntityWithContext.
            Employer employer = ((IEntityWithContext)_item.Statement).Context.Employer;

            if (_item is PeriodPayment)
            {
                if (_item.Statement is Payslip)
                {
                    // The period type name gets "ly" appended, so a type named Week gives "Weekly
                    // Payment Settings"; a statement of any other type leaves Title as it is here.
                    Title = ((Payslip)_item.Statement).Period.Type.Name + "ly Payment Settings";
                }
                else if (_item.Statement is SubcontractorPayslip)
                {
                    Title = ((SubcontractorPayslip)_item.Statement).GetTaxPeriodType().Name + "ly Payment Settings";
                }

                DefaultDescriptionValue = employer.PeriodPaymentDescriptionOnPayslip;

                CustomDescription = ((PeriodPayment)_item).DescriptionOnPayslip;
            }
            else if (_item is DailyPayment)
            {
                Title = "Daily Payment Settings";

                DefaultDescriptionValue = employer.DailyPaymentDescriptionOnPayslip;

                CustomDescription = ((DailyPayment)_item).DescriptionOnPayslip;
            }
            else if (_item is HourlyPayment)
            {
                Title = "Hourly Payment Settings";

                DefaultDescriptionValue = employer.HourlyPaymentDescriptionOnPayslip;

                CustomDescription = ((HourlyPayment)_item).DescriptionOnPayslip;
            }
            else if (_item is PiecePayment)
            {
                Title = "Piece Payment Settings";

                DefaultDescriptionValue = employer.PiecePaymentDescriptionOnPayslip;

                CustomDescription = ((PiecePayment)_item).DescriptionOnPayslip;
            }
            else if (_item is Addition)
            {
                Title = "Addition Settings";

                DefaultDescriptionLabel = "With the description already entered for the addition";

                DefaultDescriptionValue = ((Addition)_item).Description;

                CustomDescription = ((Addition)_item).DescriptionOnPayslip;
            }
            else if (_item is Deduction)
            {
                Title = "Deduction Settings";

                DefaultDescriptionLabel = "With the description already entered for the deduction";

                DefaultDescriptionValue = ((Deduction)_item).Description;

                CustomDescription = ((Deduction)_item).DescriptionOnPayslip;
            }

            // A null custom description is the stored form of the default choice, so an item whose
            // DescriptionOnPayslip is "Overtime" opens with the custom option set; an item
            // matching none of the branches keeps CustomDescription null and opens on the default.
            IsDefaultDescription = CustomDescription == null;

            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            // Unsubscribes straight away, so the token items are appended at most once even if
            // Loaded is raised again.
            Loaded -= Window_Loaded;

            if (_item is DailyPayment)
            {
                // Each item raises MediaCommands.Select with a bracketed placeholder as its
                // parameter; Select_Executed, on receiving it, puts that text into the description
                // box.
                _menu.Items.Add(new MenuItem { Header = "Number of Days", Command = MediaCommands.Select, CommandParameter = "[number-of-days]" });
                _menu.Items.Add(new MenuItem { Header = "Rate (£)", Command = MediaCommands.Select, CommandParameter = "[rate]" });
                _menu.Items.Add(new MenuItem { Header = "Name of Rate", Command = MediaCommands.Select, CommandParameter = "[name]" });
            }
            else if (_item is HourlyPayment)
            {
                _menu.Items.Add(new MenuItem { Header = "Number of Hours", Command = MediaCommands.Select, CommandParameter = "[number-of-hours]" });
                _menu.Items.Add(new MenuItem { Header = "Rate (£)", Command = MediaCommands.Select, CommandParameter = "[rate]" });
                _menu.Items.Add(new MenuItem { Header = "Name of Rate", Command = MediaCommands.Select, CommandParameter = "[name]" });
            }
            else if (_item is PiecePayment)
            {
                _menu.Items.Add(new MenuItem { Header = "Number of Units", Command = MediaCommands.Select, CommandParameter = "[number-of-units]" });
                _menu.Items.Add(new MenuItem { Header = "Rate (£)", Command = MediaCommands.Select, CommandParameter = "[rate]" });
            }
            else if (_item is Addition)
            {
                _menu.Items.Add(new MenuItem { Header = "Addition Description", Command = MediaCommands.Select, CommandParameter = "[description]" });
            }
            else if (_item is Deduction)
            {
                _menu.Items.Add(new MenuItem { Header = "Deduction Description", Command = MediaCommands.Select, CommandParameter = "[description]" });
            }

            // Period type and period number tokens are appended for every item kind, after any
            // type-specific ones.
            _menu.Items.Add(new MenuItem { Header = "Period Type", Command = MediaCommands.Select, CommandParameter = "[period-type]" });
            _menu.Items.Add(new MenuItem { Header = "Period Number", Command = MediaCommands.Select, CommandParameter = "[period-number]" });
        }

        private void Select_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Replaces the current selection with the token, or inserts it at the caret when
            // nothing is selected.
            _textBox.SelectedText = args.Parameter as string;

            // TextBox.Text updates its source on lost focus by default, so the binding is pushed
            // now to keep the bound description in step with the inserted token; the null check
            // covers a box that has no binding.
            _textBox.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
        }

        private void OkButton_Click(object sender, RoutedEventArgs args)
        {
            // If validation fails, the dialog stays open and nothing is written to the item.
            if (!this.Validate())
            {
                return;
            }

            // Each branch stores null when the default is chosen and the custom text otherwise,
            // the same null the constructor reads as meaning the default; the type order matches
            // the constructor's.
            if (_item is PeriodPayment)
            {
                ((PeriodPayment)_item).DescriptionOnPayslip = IsDefaultDescription ? null : CustomDescription;
            }
            else if (_item is DailyPayment)
            {
                ((DailyPayment)_item).DescriptionOnPayslip = IsDefaultDescription ? null : CustomDescription;
            }
            else if (_item is HourlyPayment)
            {
                ((HourlyPayment)_item).DescriptionOnPayslip = IsDefaultDescription ? null : CustomDescription;
            }
            else if (_item is PiecePayment)
            {
                ((PiecePayment)_item).DescriptionOnPayslip = IsDefaultDescription ? null : CustomDescription;
            }
            else if (_item is Addition)
            {
                ((Addition)_item).DescriptionOnPayslip = IsDefaultDescription ? null : CustomDescription;
            }
            else if (_item is Deduction)
            {
                ((Deduction)_item).DescriptionOnPayslip = IsDefaultDescription ? null : CustomDescription;
            }

            // A true DialogResult tells the caller of ShowDialog that the item was updated.
            DialogResult = true;

            Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs args)
        {
            // Nothing has been written to the item at this point, so cancelling discards the edit.
            DialogResult = false;

            Close();
        }
    }
}
