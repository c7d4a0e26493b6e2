using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The auto enrolment contributions reported to the pension provider for payslips.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "AeContribution")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class AeContribution : EntityObject, IEntity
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
        public long? AeQualifyingSchemeId
        {
            get
            {
                return _AeQualifyingSchemeId;
            }
            set
            {
                if (_AeQualifyingSchemeId != value)
                {
                    ReportPropertyChanging("AeQualifyingSchemeId");
                    _AeQualifyingSchemeId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AeQualifyingSchemeId");
                }
            }
        }
        private long? _AeQualifyingSchemeId;

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipAeContribution", "Payslip")]
        public EntityCollection<Payslip> Payslips
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Payslip>("BrightPayModel.PayslipAeContribution", "Payslip");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Payslip>("BrightPayModel.PayslipAeContribution", "Payslip", value);
                }
            }
        }

        #endregion
    }
}
