/*
 * Base for one previewed action on an Rpn that a user can select and that records whether it has
 * been applied; subclasses define Apply against an Entities context. Both flags raise
 * PropertyChanged only when their value actually changes.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Belvovan.IE.BrightPay.Data.Annotations;

namespace Belvovan.IE.BrightPay.Data
{
    public abstract class RpnActionPreview : INotifyPropertyChanged
    {
        private bool _isSelected;
        private bool _isApplied;

        /// <summary>
        /// Each subclass performs its change on the given context; this base never sets IsApplied
        /// itself.
        /// </summary>
        public abstract void Apply(Entities context);

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (value == _isSelected) return;
                _isSelected = value;
                OnPropertyChanged();
            }
        }

        public bool IsApplied
        {
            get { return _isApplied; }
            set
            {
                if (value == _isApplied) return;
                _isApplied = value;
                OnPropertyChanged();
            }
        }

        public Rpn Rpn { get; set; }

        protected RpnActionPreview(Rpn rpn)
        {
            Rpn = rpn;
        }

        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the calling property's name.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
