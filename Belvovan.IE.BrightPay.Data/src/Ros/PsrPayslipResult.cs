namespace Belvovan.IE.BrightPay.Data.Ros
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using Belvovan.IE.BrightPay.Data.Annotations;

    using Newtonsoft.Json;

    /// <summary>
    /// Payslip result
    /// </summary>
    public class PsrPayslipResult : INotifyPropertyChanged
    {
        private string _lineItemId;
        private List<RosError> _warnings;
        private List<RosError> _errors;

        /// <summary>
        /// Line item identifier
        /// </summary>
        [JsonProperty(PropertyName = "lineItemID")]
        [JsonConverter(typeof(JsonEmptyOrWhiteSpaceToNullStringConverter))]
        public string LineItemId
        {
            get => _lineItemId;
            set
            {
                // String equality compares by value, so setting the same identifier again raises
                // no event; the converter turns blank identifiers into null before they reach this
                // setter.
                if (value == _lineItemId)
                {
                    return;
                }
                _lineItemId = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Warnings
        /// </summary>
        [JsonProperty(PropertyName = "warnings")]
        public List<RosError> Warnings
        {
            get => _warnings;
            set
            {
                // Equals compares list references, not contents, so assigning a new list with the
                // same items still raises PropertyChanged, while changing items inside the current
                // list raises nothing.
                if (Equals(value, _warnings))
                {
                    return;
                }
                _warnings = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Errors
        /// </summary>
        [JsonProperty(PropertyName = "errors")]
        public List<RosError> Errors
        {
            get => _errors;
            set
            {
                // Same reference check as Warnings: a replacement list always notifies, and edits
                // to the held list never do.
                if (Equals(value, _errors))
                {
                    return;
                }
                _errors = value;
                OnPropertyChanged();
            }
        }

        /// <inheritdoc />
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This method is called by the Set accessor of each property.  The CallerMemberName
        /// attribute that is applied to the optional propertyName parameter causes the property name
        /// of the caller to be substituted as an argument.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // The null-conditional call skips raising when nothing is subscribed, and the handler
            // list is read once, so a concurrent unsubscribe cannot cause a null call.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
