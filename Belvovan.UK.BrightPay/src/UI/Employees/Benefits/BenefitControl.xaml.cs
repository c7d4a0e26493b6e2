/*
 * Lets the user edit one employee benefit. When the DataContext changes, the control picks the
 * editor for that benefit's type and exposes it through UIContent. The state-tracking hooks then
 * work on the DataContext as a BenefitWrapper. Before a save, the wrapper's OnSaving runs. After a
 * save, the P11D and PBIK commands of the enclosing MainControl are refreshed. Reverting a benefit
 * that was never saved deletes it. Validation checks the surrounding BenefitsControl's fields
 * first, then the benefit's own rules, and shows any failure in a dialog.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Belvovan.UK.BrightPay.Controls;
using Window = System.Windows.Window;
using Belvovan.UK.BrightPay.Data.Benefits;
using Belvovan.Windows;
using Belvovan.Windows.Controls;
using BindingStateTrackingUserControl = Belvovan.UK.BrightPay.Controls.BindingStateTrackingUserControl;
using Belvovan.Windows.Validation;

// ReSharper disable once CheckNamespace
namespace Belvovan.UK.BrightPay.UI.Employees.Benefits
{
    /// <summary>
    /// Interaction logic for BenefitControl.xaml
    /// </summary>
    public partial class BenefitControl : BindingStateTrackingUserControl
    {
        #region Document

        /// <summary>
        /// Registered without metadata, so the default is null and no change callback runs.
        /// </summary>
        public static readonly DependencyProperty DocumentProperty = DependencyProperty.Register("Document", typeof(FlowDocument), typeof(BenefitControl));

        public FlowDocument Document
        {
            get { return (FlowDocument)GetValue(DocumentProperty); }
            set { SetValue(DocumentProperty, value); }
        }

        #endregion

        #region UIContent

        /// <summary>
        /// Holds the editor created in UserControl_DataContextChanged. It is typed as Object so the
        /// markup can present it as content.
        /// </summary>
        public static readonly DependencyProperty UIContentProperty = DependencyProperty.Register("UIContent", typeof(Object), typeof(BenefitControl));

        public Object UIContent
        {
            get { return GetValue(UIContentProperty); }
            set { SetValue(UIContentProperty, value); }
        }

        #endregion

        #region Construction

        public BenefitControl()
        {
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Shows the fields of the benefit's kind; payments on behalf have no fields of their own.
        /// </summary>
        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // Cases match on the runtime type, and each match builds a new editor bound to the
            // same benefit. Any other value, including null, clears UIContent, so no stale editor
            // stays on screen.
            switch (DataContext)
            {
                case Accommodation benefit: UIContent = new AccommodationContol(benefit); break;
                case AssetsAtEmployeeDisposal benefit: UIContent = new AssetsAtEmployeeDisposalContol(benefit); break;
                case AssetsTransferred benefit: UIContent = new AssetsTransferredContol(benefit); break;
                case BusinessTravelAllowance benefit: UIContent = new BusinessTravelAllowanceContol(benefit); break;
                case Car benefit: UIContent = new CarContol(benefit); break;
                case DirectorTax benefit: UIContent = new DirectorTaxContol(benefit); break;
                case Entertainment benefit: UIContent = new EntertainmentContol(benefit); break;
                case HomeTelephone benefit: UIContent = new HomeTelephoneContol(benefit); break;
                case Loan benefit: UIContent = new LoanContol(benefit); break;
                case Medical benefit: UIContent = new MedicalContol(benefit); break;
                case MileageAllowance benefit: UIContent = new MileageAllowanceContol(benefit); break;
                case NonQualifyingRelocationExpenses benefit: UIContent = new NonQualifyingRelocationExpensesContol(benefit); break;
                case OtherClass1AItems benefit: UIContent = new OtherClass1AItemsContol(benefit); break;
                case OtherExpenses benefit: UIContent = new OtherExpensesContol(benefit); break;
                case OtherNonClass1AItems benefit: UIContent = new OtherNonClass1AItemsContol(benefit); break;
                case QualifyingRelocationExpenses benefit: UIContent = new QualifyingRelocationExpensesContol(benefit); break;
                case Data.Benefits.Services benefit: UIContent = new ServicesContol(benefit); break;
                case TravellingAndSubsistence benefit: UIContent = new TravellingAndSubsistenceContol(benefit); break;
                case UnborneTax benefit: UIContent = new UnborneTaxContol(benefit); break;
                case Vans benefit: UIContent = new VansContol(benefit); break;
                case Vouchers benefit: UIContent = new VouchersContol(benefit); break;
                default: UIContent = null; break;
            }
        }

        #region State tracking

        /// <summary>
        /// Runs before the base class commits, so the wrapper can prepare its data for the save.
        /// </summary>
        private void StateTrackingUserControl_Saving(object sender, StateTrackingEventArgs args)
        {
            ((BenefitWrapper)DataContext).OnSaving();
        }

        private void StateTrackingUserControl_Saved(object sender, StateTrackingEventArgs args)
        {
            // FindAncestor yields null when the control is not inside a MainControl, and the
            // null-conditional call then skips the refresh.
            Belvovan.Windows.Extensions.FindAncestor<MainControl>(this)?.InvalidateCommands(Commands.P11D, Commands.PBIK);
        }

        private void StateTrackingUserControl_Reverting(object sender, StateTrackingEventArgs args)
        {
            // Only a benefit added in this session and never saved is deleted and committed.
            // Reverting an existing benefit does nothing here.
            if (args.IsAdd)
            {
                ((BenefitWrapper)DataContext).Delete(Entities);
                CommitToSource();
            }
        }

        /// <summary>
        /// Returning false stops the save.
        /// </summary>
        protected override bool Validate(bool isAdd)
        {
            var parent = Belvovan.Windows.Extensions.FindVisualAncestor<BenefitsControl>(this);
            // Field-level errors anywhere in the enclosing BenefitsControl stop the save before
            // the benefit's own rules are checked.
            if (!Belvovan.Windows.Validation.Extensions.Validate(parent, false)) return false;

            // A null message means the benefit is valid. Otherwise Item1 is the main text and
            // Item2 the extra detail.
            var message = ((BenefitWrapper)DataContext).GetValidationMessage();
            if (message != null)
            {
                var dialog = new MessageDialog
                {
                    Title = "BrightPay 2025/26",
                    Message = message.Item1,
                    AdditionalInformation = message.Item2,
                    Owner = Window.GetWindow(this),
                };
                // Blocks until the user closes the dialog, and the save is refused either way.
                dialog.ShowDialog();
                return false;
            }

            return true;
        }
        #endregion
    }
}
