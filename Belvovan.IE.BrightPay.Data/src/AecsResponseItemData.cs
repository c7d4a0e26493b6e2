/*
 * Carries one item of a response: an Employee, a rejected flag, and result, code, description and
 * path strings, each raising PropertyChanged when it actually changes. The setters skip storing
 * and notifying when the new value equals the old one.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Belvovan.IE.BrightPay.Data.Annotations;

namespace Belvovan.IE.BrightPay.Data;

public class AecsResponseItemData : INotifyPropertyChanged {
    Employee _employee;
    bool _isRejected;
    string _result;
    string _code;
    string _description;
    string _path;

    public event PropertyChangedEventHandler? PropertyChanged;

    public Employee Employee {
        get => this._employee;
        set {
            // Equals(object, object) is true for two nulls and otherwise defers to Employee's own
            // Equals, so an equal instance that is a different object is not stored.
            if (Equals(value, this._employee)) return;
            this._employee = value;
            OnPropertyChanged();
        }
    }

    public bool IsRejected {
        get => this._isRejected;
        set {
            if (value == this._isRejected) return;
            this._isRejected = value;
            OnPropertyChanged();
        }
    }

    public string Result {
        get => this._result;
        set {
            // String == compares contents ordinally, so assigning an equal string from another
            // source changes nothing and raises no event.
            if (value == this._result) return;
            this._result = value;
            OnPropertyChanged();
        }
    }

    public string Code {
        get => this._code;
        set {
            if (value == this._code) return;
            this._code = value;
            OnPropertyChanged();
        }
    }

    public string Description {
        get => this._description;
        set {
            if (value == this._description) return;
            this._description = value;
            OnPropertyChanged();
        }
    }

    public string Path {
        get => this._path;
        set {
            if (value == this._path) return;
            this._path = value;
            OnPropertyChanged();
        }
    }

    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null) {
        this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
