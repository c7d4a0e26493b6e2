/*
 * Holds how a payslip's line item id and previous line item id are chosen, each as a handling mode
 * plus an overriding id string, and raises PropertyChanged for every property. Each setter
 * compares with Equals and returns early on an unchanged value, so a notification fires only on a
 * real change, named through CallerMemberName. IsIneffectual reads only the two handling modes.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Belvovan.IE.BrightPay.Data.Annotations;

namespace Belvovan.IE.BrightPay.Data;

public class AecsPayslipAssociationSettings : INotifyPropertyChanged {
    AecsPayslipAssociationLineItemIdHandling _lineItemIdHandling;
    string _overridingLineItemId;
    AecsPayslipAssociationFieldHandling _previousLineItemIdHandling;
    string _overridingPreviousLineItemId;

    public AecsPayslipAssociationLineItemIdHandling LineItemIdHandling {
        get => this._lineItemIdHandling;
        set {
            // Equals(object, object) boxes both enum values and compares them by value, so setting
            // the current mode again raises no notification.
            if (Equals(value, this._lineItemIdHandling)) {
                return;
            }
            this._lineItemIdHandling = value;
            OnPropertyChanged();
        }
    }

    public string OverridingLineItemId {
        get => this._overridingLineItemId;
        set {
            if (Equals(value, this._overridingLineItemId)) {
                return;
            }
            this._overridingLineItemId = value;
            OnPropertyChanged();
        }
    }

    public AecsPayslipAssociationFieldHandling PreviousLineItemIdHandling {
        get => this._previousLineItemIdHandling;
        set {
            if (Equals(value, this._previousLineItemIdHandling)) {
                return;
            }
            this._previousLineItemIdHandling = value;
            OnPropertyChanged();
        }
    }

    public string OverridingPreviousLineItemId {
        get => this._overridingPreviousLineItemId;
        set {
            if (Equals(value, this._overridingPreviousLineItemId)) {
                return;
            }
            this._overridingPreviousLineItemId = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// True only when both modes are Auto; the overriding ids are not checked, so an instance with
    /// ids filled in but both modes Auto still counts as ineffectual.
    /// </summary>
    public bool IsIneffectual() {
        return this.LineItemIdHandling == AecsPayslipAssociationLineItemIdHandling.Auto && this.PreviousLineItemIdHandling == AecsPayslipAssociationFieldHandling.Auto;
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null) {
        this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
