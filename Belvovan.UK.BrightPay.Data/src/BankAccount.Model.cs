using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// One of the employer's bank accounts that wages are paid from, with the settings of the bank files (BACS) made for it.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "BankAccount")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class BankAccount : EntityObject, IEntity
    {
        #region Primitive Properties

        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsPrimary
        {
            get
            {
                return _IsPrimary;
            }
            set
            {
                if (_IsPrimary != value)
                {
                    ReportPropertyChanging("IsPrimary");
                    _IsPrimary = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsPrimary");
                }
            }
        }
        private bool _IsPrimary;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Bank
        {
            get
            {
                return _Bank;
            }
            set
            {
                if (_Bank != value)
                {
                    ReportPropertyChanging("Bank");
                    _Bank = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Bank");
                }
            }
        }
        private string _Bank;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Branch
        {
            get
            {
                return _Branch;
            }
            set
            {
                if (_Branch != value)
                {
                    ReportPropertyChanging("Branch");
                    _Branch = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Branch");
                }
            }
        }
        private string _Branch;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string SortCode
        {
            get
            {
                return _SortCode;
            }
            set
            {
                if (_SortCode != value)
                {
                    ReportPropertyChanging("SortCode");
                    _SortCode = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("SortCode");
                }
            }
        }
        private string _SortCode;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string AccountName
        {
            get
            {
                return _AccountName;
            }
            set
            {
                if (_AccountName != value)
                {
                    ReportPropertyChanging("AccountName");
                    _AccountName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AccountName");
                }
            }
        }
        private string _AccountName;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string AccountNumber
        {
            get
            {
                return _AccountNumber;
            }
            set
            {
                if (_AccountNumber != value)
                {
                    ReportPropertyChanging("AccountNumber");
                    _AccountNumber = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AccountNumber");
                }
            }
        }
        private string _AccountNumber;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Reference
        {
            get
            {
                return _Reference;
            }
            set
            {
                if (_Reference != value)
                {
                    ReportPropertyChanging("Reference");
                    _Reference = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Reference");
                }
            }
        }
        private string _Reference;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string BankFileTemplateName
        {
            get
            {
                return _BankFileTemplateName;
            }
            set
            {
                if (_BankFileTemplateName != value)
                {
                    ReportPropertyChanging("BankFileTemplateName");
                    _BankFileTemplateName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BankFileTemplateName");
                }
            }
        }
        private string _BankFileTemplateName;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string UserId
        {
            get
            {
                return _UserId;
            }
            set
            {
                if (_UserId != value)
                {
                    ReportPropertyChanging("UserId");
                    _UserId = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("UserId");
                }
            }
        }
        private string _UserId;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string VolumeId
        {
            get
            {
                return _VolumeId;
            }
            set
            {
                if (_VolumeId != value)
                {
                    ReportPropertyChanging("VolumeId");
                    _VolumeId = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("VolumeId");
                }
            }
        }
        private string _VolumeId;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string BacsFileName
        {
            get
            {
                return _BacsFileName;
            }
            set
            {
                if (_BacsFileName != value)
                {
                    ReportPropertyChanging("BacsFileName");
                    _BacsFileName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BacsFileName");
                }
            }
        }
        private string _BacsFileName;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public int BacsFileNumber
        {
            get
            {
                return _BacsFileNumber;
            }
            set
            {
                if (_BacsFileNumber != value)
                {
                    ReportPropertyChanging("BacsFileNumber");
                    _BacsFileNumber = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("BacsFileNumber");
                }
            }
        }
        private int _BacsFileNumber;

        #endregion
    }
}
