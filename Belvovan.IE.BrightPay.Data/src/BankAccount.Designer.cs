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
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="BankAccount")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class BankAccount : EntityObject, IEntity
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsPrimary
        {
            get
            {
                return _IsPrimary;
            }
            set
            {
                if (_IsPrimary != value)
                {
                    OnIsPrimaryChanging(value);
                    ReportPropertyChanging("IsPrimary");
                    _IsPrimary = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsPrimary");
                    OnIsPrimaryChanged();
                }
            }
        }
        private global::System.Boolean _IsPrimary;
        partial void OnIsPrimaryChanging(global::System.Boolean value);
        partial void OnIsPrimaryChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Bank
        {
            get
            {
                return _Bank;
            }
            set
            {
                if (_Bank != value)
                {
                    OnBankChanging(value);
                    ReportPropertyChanging("Bank");
                    _Bank = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Bank");
                    OnBankChanged();
                }
            }
        }
        private global::System.String _Bank;
        partial void OnBankChanging(global::System.String value);
        partial void OnBankChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Branch
        {
            get
            {
                return _Branch;
            }
            set
            {
                if (_Branch != value)
                {
                    OnBranchChanging(value);
                    ReportPropertyChanging("Branch");
                    _Branch = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Branch");
                    OnBranchChanged();
                }
            }
        }
        private global::System.String _Branch;
        partial void OnBranchChanging(global::System.String value);
        partial void OnBranchChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String SortCode
        {
            get
            {
                return _SortCode;
            }
            set
            {
                if (_SortCode != value)
                {
                    OnSortCodeChanging(value);
                    ReportPropertyChanging("SortCode");
                    _SortCode = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("SortCode");
                    OnSortCodeChanged();
                }
            }
        }
        private global::System.String _SortCode;
        partial void OnSortCodeChanging(global::System.String value);
        partial void OnSortCodeChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String AccountName
        {
            get
            {
                return _AccountName;
            }
            set
            {
                if (_AccountName != value)
                {
                    OnAccountNameChanging(value);
                    ReportPropertyChanging("AccountName");
                    _AccountName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AccountName");
                    OnAccountNameChanged();
                }
            }
        }
        private global::System.String _AccountName;
        partial void OnAccountNameChanging(global::System.String value);
        partial void OnAccountNameChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String AccountNumber
        {
            get
            {
                return _AccountNumber;
            }
            set
            {
                if (_AccountNumber != value)
                {
                    OnAccountNumberChanging(value);
                    ReportPropertyChanging("AccountNumber");
                    _AccountNumber = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AccountNumber");
                    OnAccountNumberChanged();
                }
            }
        }
        private global::System.String _AccountNumber;
        partial void OnAccountNumberChanging(global::System.String value);
        partial void OnAccountNumberChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Reference
        {
            get
            {
                return _Reference;
            }
            set
            {
                if (_Reference != value)
                {
                    OnReferenceChanging(value);
                    ReportPropertyChanging("Reference");
                    _Reference = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Reference");
                    OnReferenceChanged();
                }
            }
        }
        private global::System.String _Reference;
        partial void OnReferenceChanging(global::System.String value);
        partial void OnReferenceChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Iban
        {
            get
            {
                return _Iban;
            }
            set
            {
                if (_Iban != value)
                {
                    OnIbanChanging(value);
                    ReportPropertyChanging("Iban");
                    _Iban = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Iban");
                    OnIbanChanged();
                }
            }
        }
        private global::System.String _Iban;
        partial void OnIbanChanging(global::System.String value);
        partial void OnIbanChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Bic
        {
            get
            {
                return _Bic;
            }
            set
            {
                if (_Bic != value)
                {
                    OnBicChanging(value);
                    ReportPropertyChanging("Bic");
                    _Bic = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Bic");
                    OnBicChanged();
                }
            }
        }
        private global::System.String _Bic;
        partial void OnBicChanging(global::System.String value);
        partial void OnBicChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String BankFileTemplateName
        {
            get
            {
                return _BankFileTemplateName;
            }
            set
            {
                if (_BankFileTemplateName != value)
                {
                    OnBankFileTemplateNameChanging(value);
                    ReportPropertyChanging("BankFileTemplateName");
                    _BankFileTemplateName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BankFileTemplateName");
                    OnBankFileTemplateNameChanged();
                }
            }
        }
        private global::System.String _BankFileTemplateName;
        partial void OnBankFileTemplateNameChanging(global::System.String value);
        partial void OnBankFileTemplateNameChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String SepaCreditorIdPrefix
        {
            get
            {
                return _SepaCreditorIdPrefix;
            }
            set
            {
                if (_SepaCreditorIdPrefix != value)
                {
                    OnSepaCreditorIdPrefixChanging(value);
                    ReportPropertyChanging("SepaCreditorIdPrefix");
                    _SepaCreditorIdPrefix = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("SepaCreditorIdPrefix");
                    OnSepaCreditorIdPrefixChanged();
                }
            }
        }
        private global::System.String _SepaCreditorIdPrefix;
        partial void OnSepaCreditorIdPrefixChanging(global::System.String value);
        partial void OnSepaCreditorIdPrefixChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String UserId
        {
            get
            {
                return _UserId;
            }
            set
            {
                if (_UserId != value)
                {
                    OnUserIdChanging(value);
                    ReportPropertyChanging("UserId");
                    _UserId = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("UserId");
                    OnUserIdChanged();
                }
            }
        }
        private global::System.String _UserId;
        partial void OnUserIdChanging(global::System.String value);
        partial void OnUserIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String VolumeId
        {
            get
            {
                return _VolumeId;
            }
            set
            {
                if (_VolumeId != value)
                {
                    OnVolumeIdChanging(value);
                    ReportPropertyChanging("VolumeId");
                    _VolumeId = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("VolumeId");
                    OnVolumeIdChanged();
                }
            }
        }
        private global::System.String _VolumeId;
        partial void OnVolumeIdChanging(global::System.String value);
        partial void OnVolumeIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String BacsFileName
        {
            get
            {
                return _BacsFileName;
            }
            set
            {
                if (_BacsFileName != value)
                {
                    OnBacsFileNameChanging(value);
                    ReportPropertyChanging("BacsFileName");
                    _BacsFileName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BacsFileName");
                    OnBacsFileNameChanged();
                }
            }
        }
        private global::System.String _BacsFileName;
        partial void OnBacsFileNameChanging(global::System.String value);
        partial void OnBacsFileNameChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 BacsFileNumber
        {
            get
            {
                return _BacsFileNumber;
            }
            set
            {
                if (_BacsFileNumber != value)
                {
                    OnBacsFileNumberChanging(value);
                    ReportPropertyChanging("BacsFileNumber");
                    _BacsFileNumber = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("BacsFileNumber");
                    OnBacsFileNumberChanged();
                }
            }
        }
        private global::System.Int32 _BacsFileNumber;
        partial void OnBacsFileNumberChanging(global::System.Int32 value);
        partial void OnBacsFileNumberChanged();

        #endregion
    }
}
