using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class Note
    {
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Content
        {
            get
            {
                return _Content;
            }
            set
            {
                if (_Content != value)
                {
                    ReportPropertyChanging("Content");
                    _Content = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Content");
                }
            }
        }
        private string _Content;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsHidden
        {
            get
            {
                return _IsHidden;
            }
            set
            {
                if (_IsHidden != value)
                {
                    ReportPropertyChanging("IsHidden");
                    _IsHidden = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsHidden");
                }
            }
        }
        private bool _IsHidden;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public RepetitionMethod? RepetitionMethod
        {
            get
            {
                return _RepetitionMethod;
            }
            set
            {
                if (_RepetitionMethod != value)
                {
                    ReportPropertyChanging("RepetitionMethod");
                    _RepetitionMethod = value;
                    ReportPropertyChanged("RepetitionMethod");
                }
            }
        }
        private RepetitionMethod? _RepetitionMethod;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? RepeatToDate
        {
            get
            {
                return _RepeatToDate;
            }
            set
            {
                if (_RepeatToDate != value)
                {
                    ReportPropertyChanging("RepeatToDate");
                    _RepeatToDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("RepeatToDate");
                }
            }
        }
        private DateTime? _RepeatToDate;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public int Order
        {
            get
            {
                return _Order;
            }
            set
            {
                if (_Order != value)
                {
                    ReportPropertyChanging("Order");
                    _Order = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Order");
                }
            }
        }
        private int _Order;
    }
}
