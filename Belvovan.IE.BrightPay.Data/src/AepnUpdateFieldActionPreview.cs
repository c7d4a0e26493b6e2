/*
 * Represents one proposed correction of a single AepnField on a Payslip, keeping the incorrect and
 * correct values for display alongside selection and applied flags. Apply does not write those
 * stored values; it rereads the value from Aepn.AepnResult and copies it onto the payslip. It
 * keeps calculation disabled during the assignment, recalculates a modified payslip, marks itself
 * applied and queues an AepnAction that records the old and new values as text on the given
 * context.
 */
using System;
using System.ComponentModel;
using System.Data.Entity;
using System.Runtime.CompilerServices;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data;

public class AepnUpdateFieldActionPreview : INotifyPropertyChanged {
    bool _isSelected;
    bool _isApplied;
    AepnField _field;
    object _incorrectValue;
    object _correctValue;

    public bool IsSelected {
        get => this._isSelected;
        set {
            if (value == this._isSelected) return;
            this._isSelected = value;
            OnPropertyChanged();
        }
    }

    public bool IsApplied {
        get => this._isApplied;
        set {
            if (value == this._isApplied) return;
            this._isApplied = value;
            OnPropertyChanged();
        }
    }

    public Aepn Aepn { get; set; }
    public Payslip Payslip { get; set; }

    public AepnField Field {
        get => this._field;
        set {
            if (value == this._field) return;
            this._field = value;
            OnPropertyChanged();
        }
    }

    public object IncorrectValue {
        get => this._incorrectValue;
        set {
            if (Equals(value, this._incorrectValue)) return;
            this._incorrectValue = value;
            OnPropertyChanged();
        }
    }

    public object CorrectValue {
        get => this._correctValue;
        set {
            if (Equals(value, this._correctValue)) return;
            this._correctValue = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// No handler can be attached yet, so the property setters used here raise no notifications.
    /// </summary>
    public AepnUpdateFieldActionPreview(Aepn aepn, Payslip payslip, AepnField field, object incorrectValue, object correctValue) {
        this.Aepn = aepn;
        this.Payslip = payslip;
        this.Field = field;
        this.IncorrectValue = incorrectValue;
        this.CorrectValue = correctValue;
    }

    public void Apply(Entities context) {
        // Calculation stays disabled while the field is assigned and is re-enabled before the
        // explicit Calculate call below; an unrecognised Field throws first, leaving the flag set
        // to true.
        this.Payslip.IsCalculationDisabled = true;
        string oldValue, newValue;
        if (this.Field == AepnField.EnrolmentStatus) {
            oldValue = this.Payslip.AeEnrolmentStatus.GetDescription();
            newValue = this.Aepn.AepnResult.EnrolmentStatus.GetDescription();
            this.Payslip.AeEnrolmentStatus = this.Aepn.AepnResult.EnrolmentStatus;
        } else if (this.Field == AepnField.EnrolmentDate) {
            // A null date gives null old or new text through the ?. operator rather than throwing.
            oldValue = this.Payslip.AeEnrolmentDate?.ToString("d MMM yyyy");
            newValue = this.Aepn.AepnResult.EnrolmentDate?.ToString("d MMM yyyy");
            this.Payslip.AeEnrolmentDate = this.Aepn.AepnResult.EnrolmentDate;
        } else if (this.Field == AepnField.EmployerContributionRate) {
            // The format groups thousands and keeps up to four decimals, so 3 becomes "3%" and
            // 1234.56789 becomes "1,234.5679%".
            oldValue = $"{this.Payslip.AeEmployerContributionRate:#,0.####}%";
            newValue = $"{this.Aepn.AepnResult.EmployerContributionRate:#,0.####}%";
            this.Payslip.AeEmployerContributionRate = this.Aepn.AepnResult.EmployerContributionRate;
        } else if (this.Field == AepnField.EmployeeContributionRate) {
            oldValue = $"{this.Payslip.AeEmployeeContributionRate:#,0.####}%";
            newValue = $"{this.Aepn.AepnResult.EmployeeContributionRate:#,0.####}%";
            this.Payslip.AeEmployeeContributionRate = this.Aepn.AepnResult.EmployeeContributionRate;
        } else {
            // The message shows the field's underlying integer, because an undefined enum value
            // has no name to print.
            throw new Exception($"{(int)this.Field} is not a valid AepnField enumeration value.");
        }
        this.Payslip.IsCalculationDisabled = false;

        // The payslip is recalculated only when it is tracked as Modified, so a payslip in any
        // other state, including a newly added one, is not recalculated here.
        if (this.Payslip.EntityState == EntityState.Modified) {
            this.Payslip.OnSettingsChanged();
            this.Payslip.Calculate(false, false, false);
        }

        // AddObject only queues the AepnAction in the context; nothing is saved until the caller
        // saves changes, and the time is recorded in UTC.
        this.IsApplied = true;
        context.AepnActions.AddObject(new AepnAction {
            Date = DateTime.UtcNow,
            Aepn = this.Aepn,
            Field = this.Field,
            OldValue = oldValue,
            NewValue = newValue
        });
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null) {
        this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
