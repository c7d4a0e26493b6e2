using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A pension scheme (other than an auto enrolment qualifying scheme) the employer deducts contributions for: its default contributions, the earnings band they are taken on, and where they are paid.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "PensionScheme")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class PensionScheme : EntityObject, IEntity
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


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public long? ImportedId
        {
            get
            {
                return _ImportedId;
            }
            set
            {
                if (_ImportedId != value)
                {
                    ReportPropertyChanging("ImportedId");
                    _ImportedId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ImportedId");
                }
            }
        }
        private long? _ImportedId;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Guid
        {
            get
            {
                return _Guid;
            }
            set
            {
                if (_Guid != value)
                {
                    ReportPropertyChanging("Guid");
                    _Guid = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Guid");
                }
            }
        }
        private string _Guid;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                if (_Name != value)
                {
                    ReportPropertyChanging("Name");
                    _Name = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Name");
                }
            }
        }
        private string _Name;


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


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public TaxReliefMethod TaxReliefMethod
        {
            get
            {
                return _TaxReliefMethod;
            }
            set
            {
                if (_TaxReliefMethod != value)
                {
                    ReportPropertyChanging("TaxReliefMethod");
                    _TaxReliefMethod = value;
                    ReportPropertyChanged("TaxReliefMethod");
                }
            }
        }
        private TaxReliefMethod _TaxReliefMethod;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public ContributionType DefaultEmployeeContributionType
        {
            get
            {
                return _DefaultEmployeeContributionType;
            }
            set
            {
                if (_DefaultEmployeeContributionType != value)
                {
                    ReportPropertyChanging("DefaultEmployeeContributionType");
                    _DefaultEmployeeContributionType = value;
                    ReportPropertyChanged("DefaultEmployeeContributionType");
                }
            }
        }
        private ContributionType _DefaultEmployeeContributionType;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal DefaultEmployeeContribution
        {
            get
            {
                return _DefaultEmployeeContribution;
            }
            set
            {
                if (_DefaultEmployeeContribution != value)
                {
                    ReportPropertyChanging("DefaultEmployeeContribution");
                    _DefaultEmployeeContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DefaultEmployeeContribution");
                }
            }
        }
        private decimal _DefaultEmployeeContribution;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public ContributionType DefaultEmployeeAdditionalVoluntaryContributionType
        {
            get
            {
                return _DefaultEmployeeAdditionalVoluntaryContributionType;
            }
            set
            {
                if (_DefaultEmployeeAdditionalVoluntaryContributionType != value)
                {
                    ReportPropertyChanging("DefaultEmployeeAdditionalVoluntaryContributionType");
                    _DefaultEmployeeAdditionalVoluntaryContributionType = value;
                    ReportPropertyChanged("DefaultEmployeeAdditionalVoluntaryContributionType");
                }
            }
        }
        private ContributionType _DefaultEmployeeAdditionalVoluntaryContributionType;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal DefaultEmployeeAdditionalVoluntaryContribution
        {
            get
            {
                return _DefaultEmployeeAdditionalVoluntaryContribution;
            }
            set
            {
                if (_DefaultEmployeeAdditionalVoluntaryContribution != value)
                {
                    ReportPropertyChanging("DefaultEmployeeAdditionalVoluntaryContribution");
                    _DefaultEmployeeAdditionalVoluntaryContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DefaultEmployeeAdditionalVoluntaryContribution");
                }
            }
        }
        private decimal _DefaultEmployeeAdditionalVoluntaryContribution;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public ContributionType DefaultEmployerContributionType
        {
            get
            {
                return _DefaultEmployerContributionType;
            }
            set
            {
                if (_DefaultEmployerContributionType != value)
                {
                    ReportPropertyChanging("DefaultEmployerContributionType");
                    _DefaultEmployerContributionType = value;
                    ReportPropertyChanged("DefaultEmployerContributionType");
                }
            }
        }
        private ContributionType _DefaultEmployerContributionType;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal DefaultEmployerContribution
        {
            get
            {
                return _DefaultEmployerContribution;
            }
            set
            {
                if (_DefaultEmployerContribution != value)
                {
                    ReportPropertyChanging("DefaultEmployerContribution");
                    _DefaultEmployerContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DefaultEmployerContribution");
                }
            }
        }
        private decimal _DefaultEmployerContribution;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public ContributionType DefaultEmployerAdditionalVoluntaryContributionType
        {
            get
            {
                return _DefaultEmployerAdditionalVoluntaryContributionType;
            }
            set
            {
                if (_DefaultEmployerAdditionalVoluntaryContributionType != value)
                {
                    ReportPropertyChanging("DefaultEmployerAdditionalVoluntaryContributionType");
                    _DefaultEmployerAdditionalVoluntaryContributionType = value;
                    ReportPropertyChanged("DefaultEmployerAdditionalVoluntaryContributionType");
                }
            }
        }
        private ContributionType _DefaultEmployerAdditionalVoluntaryContributionType;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal DefaultEmployerAdditionalVoluntaryContribution
        {
            get
            {
                return _DefaultEmployerAdditionalVoluntaryContribution;
            }
            set
            {
                if (_DefaultEmployerAdditionalVoluntaryContribution != value)
                {
                    ReportPropertyChanging("DefaultEmployerAdditionalVoluntaryContribution");
                    _DefaultEmployerAdditionalVoluntaryContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DefaultEmployerAdditionalVoluntaryContribution");
                }
            }
        }
        private decimal _DefaultEmployerAdditionalVoluntaryContribution;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public decimal? ContributionBandLowerLimit
        {
            get
            {
                return _ContributionBandLowerLimit;
            }
            set
            {
                if (_ContributionBandLowerLimit != value)
                {
                    ReportPropertyChanging("ContributionBandLowerLimit");
                    _ContributionBandLowerLimit = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ContributionBandLowerLimit");
                }
            }
        }
        private decimal? _ContributionBandLowerLimit;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public decimal? ContributionBandUpperLimit
        {
            get
            {
                return _ContributionBandUpperLimit;
            }
            set
            {
                if (_ContributionBandUpperLimit != value)
                {
                    ReportPropertyChanging("ContributionBandUpperLimit");
                    _ContributionBandUpperLimit = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ContributionBandUpperLimit");
                }
            }
        }
        private decimal? _ContributionBandUpperLimit;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string AddressLine1
        {
            get
            {
                return _AddressLine1;
            }
            set
            {
                if (_AddressLine1 != value)
                {
                    ReportPropertyChanging("AddressLine1");
                    _AddressLine1 = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AddressLine1");
                }
            }
        }
        private string _AddressLine1;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string AddressLine2
        {
            get
            {
                return _AddressLine2;
            }
            set
            {
                if (_AddressLine2 != value)
                {
                    ReportPropertyChanging("AddressLine2");
                    _AddressLine2 = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AddressLine2");
                }
            }
        }
        private string _AddressLine2;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string AddressLine3
        {
            get
            {
                return _AddressLine3;
            }
            set
            {
                if (_AddressLine3 != value)
                {
                    ReportPropertyChanging("AddressLine3");
                    _AddressLine3 = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AddressLine3");
                }
            }
        }
        private string _AddressLine3;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string AddressLine4
        {
            get
            {
                return _AddressLine4;
            }
            set
            {
                if (_AddressLine4 != value)
                {
                    ReportPropertyChanging("AddressLine4");
                    _AddressLine4 = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AddressLine4");
                }
            }
        }
        private string _AddressLine4;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PostCode
        {
            get
            {
                return _PostCode;
            }
            set
            {
                if (_PostCode != value)
                {
                    ReportPropertyChanging("PostCode");
                    _PostCode = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PostCode");
                }
            }
        }
        private string _PostCode;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Phone
        {
            get
            {
                return _Phone;
            }
            set
            {
                if (_Phone != value)
                {
                    ReportPropertyChanging("Phone");
                    _Phone = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Phone");
                }
            }
        }
        private string _Phone;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public PaymentMethod PaymentMethod
        {
            get
            {
                return _PaymentMethod;
            }
            set
            {
                if (_PaymentMethod != value)
                {
                    ReportPropertyChanging("PaymentMethod");
                    _PaymentMethod = value;
                    ReportPropertyChanged("PaymentMethod");
                }
            }
        }
        private PaymentMethod _PaymentMethod;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PaymentBankName
        {
            get
            {
                return _PaymentBankName;
            }
            set
            {
                if (_PaymentBankName != value)
                {
                    ReportPropertyChanging("PaymentBankName");
                    _PaymentBankName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PaymentBankName");
                }
            }
        }
        private string _PaymentBankName;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PaymentBankBranch
        {
            get
            {
                return _PaymentBankBranch;
            }
            set
            {
                if (_PaymentBankBranch != value)
                {
                    ReportPropertyChanging("PaymentBankBranch");
                    _PaymentBankBranch = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PaymentBankBranch");
                }
            }
        }
        private string _PaymentBankBranch;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PaymentBankSortCode
        {
            get
            {
                return _PaymentBankSortCode;
            }
            set
            {
                if (_PaymentBankSortCode != value)
                {
                    ReportPropertyChanging("PaymentBankSortCode");
                    _PaymentBankSortCode = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PaymentBankSortCode");
                }
            }
        }
        private string _PaymentBankSortCode;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PaymentBankAccountName
        {
            get
            {
                return _PaymentBankAccountName;
            }
            set
            {
                if (_PaymentBankAccountName != value)
                {
                    ReportPropertyChanging("PaymentBankAccountName");
                    _PaymentBankAccountName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PaymentBankAccountName");
                }
            }
        }
        private string _PaymentBankAccountName;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PaymentBankAccountNumber
        {
            get
            {
                return _PaymentBankAccountNumber;
            }
            set
            {
                if (_PaymentBankAccountNumber != value)
                {
                    ReportPropertyChanging("PaymentBankAccountNumber");
                    _PaymentBankAccountNumber = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PaymentBankAccountNumber");
                }
            }
        }
        private string _PaymentBankAccountNumber;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PaymentBankReference
        {
            get
            {
                return _PaymentBankReference;
            }
            set
            {
                if (_PaymentBankReference != value)
                {
                    ReportPropertyChanging("PaymentBankReference");
                    _PaymentBankReference = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PaymentBankReference");
                }
            }
        }
        private string _PaymentBankReference;

        #endregion
    }
}
