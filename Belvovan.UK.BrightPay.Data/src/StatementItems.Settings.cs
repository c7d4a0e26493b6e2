using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

[assembly: EdmRelationship("BrightPayModel", "PensionSchemePensionSchemeDeduction", "PensionScheme", RelationshipMultiplicity.ZeroOrOne, typeof(Belvovan.UK.BrightPay.Data.PensionScheme), "PensionSchemeDeduction", RelationshipMultiplicity.Many, typeof(Belvovan.UK.BrightPay.Data.PensionSchemeDeduction), true)]
[assembly: EdmRelationship("BrightPayModel", "SickLeaveStatutorySickPayPayment", "SickLeave", RelationshipMultiplicity.ZeroOrOne, typeof(Belvovan.UK.BrightPay.Data.SickLeave), "StatutorySickPayPayment", RelationshipMultiplicity.Many, typeof(Belvovan.UK.BrightPay.Data.StatutorySickPayPayment), true)]

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The scheme a pension deduction is paid to.
    /// </summary>
    public partial class PensionSchemeDeduction
    {

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public long? PensionSchemeId
        {
            get
            {
                return _PensionSchemeId;
            }
            set
            {
                if (_PensionSchemeId != value)
                {
                    ReportPropertyChanging("PensionSchemeId");
                    _PensionSchemeId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PensionSchemeId");
                }
            }
        }
        private long? _PensionSchemeId;

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PensionSchemePensionSchemeDeduction", "PensionScheme")]
        public PensionScheme PensionScheme
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PensionScheme>("BrightPayModel.PensionSchemePensionSchemeDeduction", "PensionScheme").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PensionScheme>("BrightPayModel.PensionSchemePensionSchemeDeduction", "PensionScheme").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<PensionScheme> PensionSchemeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PensionScheme>("BrightPayModel.PensionSchemePensionSchemeDeduction", "PensionScheme");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<PensionScheme>("BrightPayModel.PensionSchemePensionSchemeDeduction", "PensionScheme", value);
                }
            }
        }
    }

    /// <summary>
    /// Whether an addition type can be used on subcontractors' payslips.
    /// </summary>
    public partial class AdditionType
    {

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsAvailableToSubcontractors
        {
            get
            {
                return _IsAvailableToSubcontractors;
            }
            set
            {
                if (_IsAvailableToSubcontractors != value)
                {
                    ReportPropertyChanging("IsAvailableToSubcontractors");
                    _IsAvailableToSubcontractors = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAvailableToSubcontractors");
                }
            }
        }
        private bool _IsAvailableToSubcontractors;
    }

    /// <summary>
    /// Whether a deduction type can be used on subcontractors' payslips.
    /// </summary>
    public partial class DeductionType
    {

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsAvailableToSubcontractors
        {
            get
            {
                return _IsAvailableToSubcontractors;
            }
            set
            {
                if (_IsAvailableToSubcontractors != value)
                {
                    ReportPropertyChanging("IsAvailableToSubcontractors");
                    _IsAvailableToSubcontractors = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAvailableToSubcontractors");
                }
            }
        }
        private bool _IsAvailableToSubcontractors;
    }

    /// <summary>
    /// The sick leave a Statutory Sick Pay payment pays, and an amount entered by hand in place of
    /// the one worked out.
    /// </summary>
    public partial class StatutorySickPayPayment
    {

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public long? SickLeaveId
        {
            get
            {
                return _SickLeaveId;
            }
            set
            {
                if (_SickLeaveId != value)
                {
                    ReportPropertyChanging("SickLeaveId");
                    _SickLeaveId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SickLeaveId");
                }
            }
        }
        private long? _SickLeaveId;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsAmountOverridden
        {
            get
            {
                return _IsAmountOverridden;
            }
            set
            {
                if (_IsAmountOverridden != value)
                {
                    ReportPropertyChanging("IsAmountOverridden");
                    _IsAmountOverridden = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAmountOverridden");
                }
            }
        }
        private bool _IsAmountOverridden;

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "SickLeaveStatutorySickPayPayment", "SickLeave")]
        public SickLeave SickLeave
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SickLeave>("BrightPayModel.SickLeaveStatutorySickPayPayment", "SickLeave").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SickLeave>("BrightPayModel.SickLeaveStatutorySickPayPayment", "SickLeave").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<SickLeave> SickLeaveReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SickLeave>("BrightPayModel.SickLeaveStatutorySickPayPayment", "SickLeave");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<SickLeave>("BrightPayModel.SickLeaveStatutorySickPayPayment", "SickLeave", value);
                }
            }
        }
    }

    /// <summary>
    /// A sick leave's Statutory Sick Pay: whether the employee is not entitled to it, and its
    /// payments on the payslips.
    /// </summary>
    public partial class SickLeave
    {

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsNotEntitledToSsp
        {
            get
            {
                return _IsNotEntitledToSsp;
            }
            set
            {
                if (_IsNotEntitledToSsp != value)
                {
                    ReportPropertyChanging("IsNotEntitledToSsp");
                    _IsNotEntitledToSsp = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsNotEntitledToSsp");
                }
            }
        }
        private bool _IsNotEntitledToSsp;

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "SickLeaveStatutorySickPayPayment", "StatutorySickPayPayment")]
        public EntityCollection<StatutorySickPayPayment> StatutorySickPayPayments
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<StatutorySickPayPayment>("BrightPayModel.SickLeaveStatutorySickPayPayment", "StatutorySickPayPayment");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<StatutorySickPayPayment>("BrightPayModel.SickLeaveStatutorySickPayPayment", "StatutorySickPayPayment", value);
                }
            }
        }

        /// <summary>
        /// The leave's settings changed. With isEntitlementChanged, a leave not entitled to SSP pays
        /// nothing on its payments whose amount was not entered by hand; with isPayslipsRecalculated,
        /// the open payslips holding its payments are worked out again.
        /// </summary>
        public void OnChanged(bool isEntitlementChanged, bool isPayslipsRecalculated)
        {
            foreach (StatutorySickPayPayment payment in StatutorySickPayPayments.Where(e => e.Payslip != null && e.Payslip.IsOpen).ToList())
            {
                if (isEntitlementChanged && IsNotEntitledToSsp && !payment.IsAmountOverridden)
                {
                    payment.Amount = 0m;
                }

                if (isPayslipsRecalculated)
                {
                    payment.Payslip.Calculate();
                }
            }
        }
    }
}
