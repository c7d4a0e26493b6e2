using System;
using System.ComponentModel;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Belvovan.UK.BrightPay.Data;

[assembly: EdmRelationship("BrightPayModel", "AeAccountAeContributionsSubmission", "AeAccount", RelationshipMultiplicity.One, typeof(AeAccount), "AeContributionsSubmission", RelationshipMultiplicity.Many, typeof(AeContributionsSubmission), true)]
[assembly: EdmRelationship("BrightPayModel", "PeriodAeContributionsSubmission", "Period", RelationshipMultiplicity.ZeroOrOne, typeof(Period), "AeContributionsSubmission", RelationshipMultiplicity.Many, typeof(AeContributionsSubmission), true)]
[assembly: EdmRelationship("BrightPayModel", "AeContributionsSubmissionAeContribution", "AeContributionsSubmission", RelationshipMultiplicity.ZeroOrOne, typeof(AeContributionsSubmission), "AeContribution", RelationshipMultiplicity.Many, typeof(AeContribution), true)]

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The contributions of a pay period (or, for providers that take them so, a tax period) sent to one pension provider
    /// account, as a CSV file or through its web service.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "AeContributionsSubmission")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class AeContributionsSubmission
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
        public long AeAccountId
        {
            get
            {
                return _AeAccountId;
            }
            set
            {
                if (_AeAccountId != value)
                {
                    ReportPropertyChanging("AeAccountId");
                    _AeAccountId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AeAccountId");
                }
            }
        }
        private long _AeAccountId;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public long? PeriodId
        {
            get
            {
                return _PeriodId;
            }
            set
            {
                if (_PeriodId != value)
                {
                    ReportPropertyChanging("PeriodId");
                    _PeriodId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PeriodId");
                }
            }
        }
        private long? _PeriodId;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public TaxPeriodTypeId? TaxPeriodTypeId
        {
            get
            {
                return _TaxPeriodTypeId;
            }
            set
            {
                if (_TaxPeriodTypeId != value)
                {
                    ReportPropertyChanging("TaxPeriodTypeId");
                    _TaxPeriodTypeId = value;
                    ReportPropertyChanged("TaxPeriodTypeId");
                }
            }
        }
        private TaxPeriodTypeId? _TaxPeriodTypeId;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public int? TaxPeriodNumber
        {
            get
            {
                return _TaxPeriodNumber;
            }
            set
            {
                if (_TaxPeriodNumber != value)
                {
                    ReportPropertyChanging("TaxPeriodNumber");
                    _TaxPeriodNumber = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TaxPeriodNumber");
                }
            }
        }
        private int? _TaxPeriodNumber;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public AeContributionsSubmissionStatus Status
        {
            get
            {
                return _Status;
            }
            set
            {
                if (_Status != value)
                {
                    ReportPropertyChanging("Status");
                    _Status = value;
                    ReportPropertyChanged("Status");
                }
            }
        }
        private AeContributionsSubmissionStatus _Status;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Attributes
        {
            get
            {
                return _Attributes;
            }
            set
            {
                if (_Attributes != value)
                {
                    ReportPropertyChanging("Attributes");
                    _Attributes = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Attributes");
                }
            }
        }
        private string _Attributes;

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "AeAccountAeContributionsSubmission", "AeAccount")]
        public AeAccount Account
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AeAccount>("BrightPayModel.AeAccountAeContributionsSubmission", "AeAccount").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AeAccount>("BrightPayModel.AeAccountAeContributionsSubmission", "AeAccount").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<AeAccount> AccountReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AeAccount>("BrightPayModel.AeAccountAeContributionsSubmission", "AeAccount");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<AeAccount>("BrightPayModel.AeAccountAeContributionsSubmission", "AeAccount", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PeriodAeContributionsSubmission", "Period")]
        public Period Period
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Period>("BrightPayModel.PeriodAeContributionsSubmission", "Period").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Period>("BrightPayModel.PeriodAeContributionsSubmission", "Period").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Period> PeriodReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Period>("BrightPayModel.PeriodAeContributionsSubmission", "Period");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Period>("BrightPayModel.PeriodAeContributionsSubmission", "Period", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "AeContributionsSubmissionAeContribution", "AeContribution")]
        public EntityCollection<AeContribution> Contributions
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AeContribution>("BrightPayModel.AeContributionsSubmissionAeContribution", "AeContribution");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AeContribution>("BrightPayModel.AeContributionsSubmissionAeContribution", "AeContribution", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "AeContributionsSubmissionAeWebServiceThread", "AeWebServiceThread")]
        public EntityCollection<AeWebServiceThread> WebServiceThreads
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AeWebServiceThread>("BrightPayModel.AeContributionsSubmissionAeWebServiceThread", "AeWebServiceThread");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AeWebServiceThread>("BrightPayModel.AeContributionsSubmissionAeWebServiceThread", "AeWebServiceThread", value);
                }
            }
        }

        #endregion

    }
}
