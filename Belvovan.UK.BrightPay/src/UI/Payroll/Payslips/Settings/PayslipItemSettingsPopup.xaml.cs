using System.Data.Entity.Core.Objects.DataClasses;
using System.Windows;
using System.Windows.Controls.Primitives;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips.Settings
{
    /// <summary>
    /// The settings of one payslip item, below the item's button. Each settings control takes the
    /// popup's DataContext when it is its kind of item and is hidden otherwise. Moving and deleting
    /// go to the view hosting the popup.
    /// </summary>
    public partial class PayslipItemSettingsPopup : Popup
    {
        public static readonly DependencyProperty IsMoveUpEnabledProperty = DependencyProperty.Register(nameof(IsMoveUpEnabled), typeof(bool), typeof(PayslipItemSettingsPopup));
        public static readonly DependencyProperty IsMoveDownEnabledProperty = DependencyProperty.Register(nameof(IsMoveDownEnabled), typeof(bool), typeof(PayslipItemSettingsPopup));
        public static readonly DependencyProperty IsDeleteEnabledProperty = DependencyProperty.Register(nameof(IsDeleteEnabled), typeof(bool), typeof(PayslipItemSettingsPopup));

        public PayslipItemSettingsPopup()
        {
            InitializeComponent();
        }

        public bool IsMoveUpEnabled
        {
            get => (bool)GetValue(IsMoveUpEnabledProperty);
            set => SetValue(IsMoveUpEnabledProperty, value);
        }

        public bool IsMoveDownEnabled
        {
            get => (bool)GetValue(IsMoveDownEnabledProperty);
            set => SetValue(IsMoveDownEnabledProperty, value);
        }

        public bool IsDeleteEnabled
        {
            get => (bool)GetValue(IsDeleteEnabledProperty);
            set => SetValue(IsDeleteEnabledProperty, value);
        }

        private IPayslipItemSettingsPopupParent Host => this.FindAncestor<FrameworkElement>(e => e is IPayslipItemSettingsPopupParent) as IPayslipItemSettingsPopupParent;

        /// <summary>Opens the popup for the item, below the element that asked for it.</summary>
        public void Show(UIElement placementTarget, IPayslipItem dataContext)
        {
            PlacementTarget = placementTarget;
            DataContext = dataContext;
            IsOpen = true;
        }

        private void MoveUpButton_Click(object sender, RoutedEventArgs args)
        {
            IsOpen = false;
            Host?.MoveItemUp(PlacementTarget as FrameworkElement);
        }

        private void MoveDownButton_Click(object sender, RoutedEventArgs args)
        {
            IsOpen = false;
            Host?.MoveItemDown(PlacementTarget as FrameworkElement);
        }

        private void DeleteButton_Click(object sender, RoutedEventArgs args)
        {
            IsOpen = false;
            if (!(DataContext is IPayslipItem item))
                return;

            // The item leaves its payslip with the next save, like any other deleted entity.
            Entities.GetContext((IEntityWithRelationships) item)?.DeleteObject(item);
            Host?.OnItemDeleted(item);
        }
    }
}
