using System.Collections.Generic;
using System.ComponentModel;

namespace Belvovan.IE.BrightPay.Data.Reporting
{
    /// <summary>
    /// Represents a single ordering of a report
    /// </summary>
    public class OrderInstruction : INotifyPropertyChanged
    {
        private int _priority;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The column to order by
        /// </summary>
        public IReportColumn Column { get; set; }

        /// <summary>
        /// The direction to order by
        /// </summary>
        public OrderDirection OrderDirection { get; set; }

        /// <summary>
        /// The priority with which to order by
        /// </summary>
        public int Priority
        {
            get { return _priority; }
            set
            {
                // Setting the same value raises no PropertyChanged.
                if (value == _priority) return;
                _priority = value;
                NotifyPropertyChanged("Priority");
            }
        }

        /// <summary>
        /// Only Priority raises PropertyChanged. Changing Column or OrderDirection later notifies
        /// no listener.
        /// </summary>
        public OrderInstruction(IReportColumn column, OrderDirection orderDirection, int priority)
        {
            Column = column;
            OrderDirection = orderDirection;
            Priority = priority;
        }

        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Two instructions are equal when they order by the same column Id, whatever their direction
    /// or priority. Distinct or set use therefore keeps one instruction per column. Column must not
    /// be null in either method.
    /// </summary>
    internal class OrderInstructionComparer : IEqualityComparer<OrderInstruction>
    {
        public bool Equals(OrderInstruction x, OrderInstruction y)
        {
            // Check whether the compared objects reference the same data.
            if (ReferenceEquals(x, y)) return true;

            // Check whether any of the compared objects is null.
            if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
                return false;

            // Check whether the instructions order by the same column.
            return x.Column.Id == y.Column.Id;
        }

        // If Equals() returns true for a pair of objects 
        // then GetHashCode() must return the same value for these objects.

        public int GetHashCode(OrderInstruction orderInstruction)
        {
            // Check whether the object is null
            if (ReferenceEquals(orderInstruction, null)) return 0;

            // Get hash code for the column id.
            return orderInstruction.Column.Id.GetHashCode();
        }    
    }
}
