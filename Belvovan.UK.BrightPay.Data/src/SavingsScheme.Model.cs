using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A savings scheme employees pay into from their net pay.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "SavingsScheme")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class SavingsScheme : EntityObject, IEntity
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
                    _DefaultEmployeeContributionType = (ContributionType)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("DefaultEmployeeContributionType");
                }
            }
        }
        private ContributionType _DefaultEmployeeContributionType;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public decimal? DefaultEmployeeContribution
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
        private decimal? _DefaultEmployeeContribution;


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
                    _DefaultEmployerContributionType = (ContributionType)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("DefaultEmployerContributionType");
                }
            }
        }
        private ContributionType _DefaultEmployerContributionType;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public decimal? DefaultEmployerContribution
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
        private decimal? _DefaultEmployerContribution;

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "SavingsSchemeSavingsSchemeTransaction", "SavingsSchemeTransaction")]
        public EntityCollection<SavingsSchemeTransaction> Transactions
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<SavingsSchemeTransaction>("BrightPayModel.SavingsSchemeSavingsSchemeTransaction", "SavingsSchemeTransaction");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<SavingsSchemeTransaction>("BrightPayModel.SavingsSchemeSavingsSchemeTransaction", "SavingsSchemeTransaction", value);
                }
            }
        }

        #endregion
    }
}
