namespace Belvovan.IE.BrightPay.Data
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="Note")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Note : EntityObject, IRepeatablePayslipItem
    {
        #region Primitive Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private global::System.Int64 _Id;
        partial void OnIdChanging(global::System.Int64 value);
        partial void OnIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> RepeatToDate
        {
            get
            {
                return _RepeatToDate;
            }
            set
            {
                if (_RepeatToDate != value)
                {
                    OnRepeatToDateChanging(value);
                    ReportPropertyChanging("RepeatToDate");
                    _RepeatToDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("RepeatToDate");
                    OnRepeatToDateChanged();
                }
            }
        }
        private Nullable<global::System.DateTime> _RepeatToDate;
        partial void OnRepeatToDateChanging(Nullable<global::System.DateTime> value);
        partial void OnRepeatToDateChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<RepetitionMethod> RepetitionMethod
        {
            get
            {
                return _RepetitionMethod;
            }
            set
            {
                if (_RepetitionMethod != value)
                {
                    OnRepetitionMethodChanging(value);
                    ReportPropertyChanging("RepetitionMethod");
                    _RepetitionMethod = (Nullable<RepetitionMethod>)StructuralObject.SetValidValue((Nullable<int>)value);
                    ReportPropertyChanged("RepetitionMethod");
                    OnRepetitionMethodChanged();
                }
            }
        }
        private Nullable<RepetitionMethod> _RepetitionMethod;
        partial void OnRepetitionMethodChanging(Nullable<RepetitionMethod> value);
        partial void OnRepetitionMethodChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int64> PayslipId
        {
            get
            {
                return _PayslipId;
            }
            set
            {
                if (_PayslipId != value)
                {
                    OnPayslipIdChanging(value);
                    ReportPropertyChanging("PayslipId");
                    _PayslipId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipId");
                    OnPayslipIdChanged();
                }
            }
        }
        private Nullable<global::System.Int64> _PayslipId;
        partial void OnPayslipIdChanging(Nullable<global::System.Int64> value);
        partial void OnPayslipIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 Order
        {
            get
            {
                return _Order;
            }
            set
            {
                if (_Order != value)
                {
                    OnOrderChanging(value);
                    ReportPropertyChanging("Order");
                    _Order = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Order");
                    OnOrderChanged();
                }
            }
        }
        private global::System.Int32 _Order;
        partial void OnOrderChanging(global::System.Int32 value);
        partial void OnOrderChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Content
        {
            get
            {
                return _Content;
            }
            set
            {
                if (_Content != value)
                {
                    OnContentChanging(value);
                    ReportPropertyChanging("Content");
                    _Content = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Content");
                    OnContentChanged();
                }
            }
        }
        private global::System.String _Content;
        partial void OnContentChanging(global::System.String value);
        partial void OnContentChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsHidden
        {
            get
            {
                return _IsHidden;
            }
            set
            {
                if (_IsHidden != value)
                {
                    OnIsHiddenChanging(value);
                    ReportPropertyChanging("IsHidden");
                    _IsHidden = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsHidden");
                    OnIsHiddenChanged();
                }
            }
        }
        private global::System.Boolean _IsHidden;
        partial void OnIsHiddenChanging(global::System.Boolean value);
        partial void OnIsHiddenChanged();

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipNote", "Payslip")]
        public Payslip Payslip
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipNote", "Payslip").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipNote", "Payslip").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Payslip> PayslipReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipNote", "Payslip");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipNote", "Payslip", value);
                }
            }
        }

        #endregion
    }
}
