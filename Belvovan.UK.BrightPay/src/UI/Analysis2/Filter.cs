/*
 * Holds one analysis filter condition: a column, a comparison operator and a typed value, raising
 * property change events so bound controls can follow edits. Setting Column rebuilds the list of
 * allowed operators whenever the column's data type changes. Assigning that list replaces the
 * current Operator with the data type's default if the list no longer contains it. The value sits
 * in one of four typed fields, and Value and GetValue choose which one to return from the column's
 * data type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Belvovan.UK.BrightPay.UI.Analysis2
{
    public class Filter : INotifyPropertyChanged
    {
        private FilterableColumn _column;
        private Operator _operator;
        /// <summary>
        /// Only one of these four value fields matters for a given column data type. Changing
        /// Column does not clear the others, so they keep earlier entries.
        /// </summary>
        private decimal? _decimalValue;
        private DateTime? _dateTimeValue;
        private int? _int32Value;
        private string _stringValue;
        private List<Operator> _supportedOperators;

        public event PropertyChangedEventHandler PropertyChanged;

        public FilterableColumn Column
        {
            get { return _column; }
            set
            {
                if (_column != value)
                {
                    // Null when no column was set before, so the first assignment always builds an
                    // operator list.
                    var oldDataType = _column == null ? (DataType?)null : _column.DataType;
                    _column = value;
                    OnPropertyChanged("Column");
                    // The list is rebuilt only when the data type differs, so moving between two
                    // String columns keeps both the list and the chosen operator. A data type
                    // outside the branches below leaves the previous list in place.
                    if (oldDataType == null || value.DataType != oldDataType.Value)
                    {
                        if (value.DataType == DataType.DateTime)
                            this.SupportedOperators = new List<Operator>(new Operator[] { Operator.HasAValue, Operator.DoesNotHaveAValue, Operator.Is, Operator.IsNot, Operator.IsAfter, Operator.IsOnOrAfter, Operator.IsBefore, Operator.IsOnOrBefore });
                        else if (value.DataType == DataType.IdReference)
                            this.SupportedOperators = new List<Operator>(new Operator[] { Operator.HasAValue, Operator.DoesNotHaveAValue, Operator.Is, Operator.IsNot });
                        else if (value.DataType == DataType.Int32 || value.DataType == DataType.Currency || value.DataType == DataType.Decimal)
                            this.SupportedOperators = new List<Operator>(new Operator[] { Operator.HasAValue, Operator.DoesNotHaveAValue, Operator.Is, Operator.IsNot, Operator.IsGreaterThan, Operator.IsGreaterThanOrEqualTo, Operator.IsLessThan, Operator.IsLessThanOrEqualTo });
                        else if (value.DataType == DataType.String)
                            this.SupportedOperators = new List<Operator>(new Operator[] { Operator.HasAValue, Operator.DoesNotHaveAValue, Operator.Is, Operator.IsNot, Operator.Contains, Operator.DoesNotContain, Operator.BeginsWith, Operator.DoesNotBeginWith, Operator.EndsWith, Operator.DoesNotEndWith });
                    }
                }
            }
        }

        public Operator Operator
        {
            get { return _operator; }
            set
            {
                if (_operator != value)
                {
                    _operator = value;
                    // Setters that compare before storing raise no event when the same value is
                    // assigned again.
                    OnPropertyChanged("Operator");
                }
            }
        }

        public decimal? DecimalValue
        {
            get { return _decimalValue; }
            set
            {
                if (_decimalValue != value)
                {
                    _decimalValue = value;
                    OnPropertyChanged("DecimalValue");
                }
            }
        }

        public DateTime? DateTimeValue
        {
            get { return _dateTimeValue; }
            set
            {
                if (_dateTimeValue != value)
                {
                    _dateTimeValue = value;
                    OnPropertyChanged("DateTimeValue");
                }
            }
        }

        public int? Int32Value
        {
            get { return _int32Value; }
            set
            {
                if (_int32Value != value)
                {
                    _int32Value = value;
                    OnPropertyChanged("Int32Value");
                }
            }
        }

        public string StringValue
        {
            get { return _stringValue; }
            set
            {
                if (_stringValue != value)
                {
                    _stringValue = value;
                    OnPropertyChanged("StringValue");
                }
            }
        }

        public List<Operator> SupportedOperators
        {
            get { return _supportedOperators; }
            set
            {
                // Unlike the other setters, this one stores and notifies even when the same list
                // is assigned.
                _supportedOperators = value;
                OnPropertyChanged("SupportedOperators");
                // For example, with Operator set to Contains, switching from a String column to a
                // DateTime column installs a list without Contains, so Operator falls back to
                // DateTime's GetDefaultOperator(). While Column is null, as during construction,
                // no fallback is applied.
                if (this.Column != null && !value.Contains(this.Operator))
                    this.Operator = this.Column.DataType.GetDefaultOperator();
            }
        }

        public object Value
        {
            get
            {
                // Currency and Decimal share DecimalValue, and IdReference and Int32 share
                // Int32Value. Column must be set before this is read.
                if (this.Column.DataType == DataType.Currency)
                    return this.DecimalValue;
                else if (this.Column.DataType == DataType.DateTime)
                    return this.DateTimeValue;
                else if (this.Column.DataType == DataType.Decimal)
                    return this.DecimalValue;
                else if (this.Column.DataType == DataType.IdReference)
                    return this.Int32Value;
                else if (this.Column.DataType == DataType.Int32)
                    return this.Int32Value;
                else if (this.Column.DataType == DataType.String)
                    return this.StringValue;
                // Reached for any data type not handled above.
                return null;
            }
        }

        public Filter()
        {
            // Column is still null here, so the operator check in the SupportedOperators setter is
            // skipped, and Operator then starts at Is.
            this.SupportedOperators = new List<Operator>();
            this.Operator = Operator.Is;
        }

        private void OnPropertyChanged(string propertyName)
        {
            // Invoked after the backing field has been updated, so handlers read the new value.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public object GetValue()
        {
            // Uses the same data-type-to-field mapping as the Value property.
            if (this.Column.DataType == DataType.Currency)
                return this.DecimalValue;
            else if (this.Column.DataType == DataType.DateTime)
                return this.DateTimeValue;
            else if (this.Column.DataType == DataType.Decimal)
                return this.DecimalValue;
            else if (this.Column.DataType == DataType.IdReference)
                return this.Int32Value;
            else if (this.Column.DataType == DataType.Int32)
                return this.Int32Value;
            else if (this.Column.DataType == DataType.String)
                return this.StringValue;
            return null;
        }
    }
}
