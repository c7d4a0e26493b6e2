using System.ComponentModel;
using System.Runtime.CompilerServices;
using Belvovan.IE.BrightPay.Data.Annotations;

namespace Belvovan.IE.BrightPay.Data;

/// <summary>
/// Settings that steer how payslips are linked to payroll submission line items, start and leave dates. Each setter
/// raises PropertyChanged only when the new value differs, so setting an equal value sends no
/// event.
/// </summary>
public class PsrPayslipAssociationSettings : INotifyPropertyChanged {
    PsrPayslipAssociationFieldHandling _lineItemIdHandling;
    string _overridingLineItemId;
    PsrPayslipAssociationFieldHandling _previousLineItemIdHandling;
    string _overridingPreviousLineItemId;
    PsrPayslipAssociationFieldHandling _startDateHandling;
    PsrPayslipAssociationFieldHandling _leaveDateHandling;

    public PsrPayslipAssociationFieldHandling LineItemIdHandling {
        get => this._lineItemIdHandling;
        set {
            // The enum values are boxed and compared by value, so assigning the current handling
            // is a no-op.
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

    public PsrPayslipAssociationFieldHandling PreviousLineItemIdHandling {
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

    public PsrPayslipAssociationFieldHandling StartDateHandling {
        get => this._startDateHandling;
        set {
            if (Equals(value, this._startDateHandling)) {
                return;
            }
            this._startDateHandling = value;
            OnPropertyChanged();
        }
    }

    public PsrPayslipAssociationFieldHandling LeaveDateHandling {
        get => this._leaveDateHandling;
        set {
            if (Equals(value, this._leaveDateHandling)) {
                return;
            }
            this._leaveDateHandling = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// This is true only when all four handlings are Auto; the overriding ids are not consulted.
    /// </summary>
    public bool IsIneffectual() {
        return this.LineItemIdHandling == PsrPayslipAssociationFieldHandling.Auto && this.PreviousLineItemIdHandling == PsrPayslipAssociationFieldHandling.Auto
            && this.StartDateHandling == PsrPayslipAssociationFieldHandling.Auto && this.LeaveDateHandling == PsrPayslipAssociationFieldHandling.Auto;
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null) {
        this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
