using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A payslip report defined by the user: its columns and the employees it covers.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "PayslipReport")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class PayslipReport : EntityObject, IEntity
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

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipReportPayslipReportColumnAssociation", "PayslipReportColumnAssociation")]
        public EntityCollection<PayslipReportColumnAssociation> ColumnAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PayslipReportColumnAssociation>("BrightPayModel.PayslipReportPayslipReportColumnAssociation", "PayslipReportColumnAssociation");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PayslipReportColumnAssociation>("BrightPayModel.PayslipReportPayslipReportColumnAssociation", "PayslipReportColumnAssociation", value);
                }
            }
        }


        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipReportPayslipReportEmployeeAssociation", "PayslipReportEmployeeAssociation")]
        public EntityCollection<PayslipReportEmployeeAssociation> EmployeeAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PayslipReportEmployeeAssociation>("BrightPayModel.PayslipReportPayslipReportEmployeeAssociation", "PayslipReportEmployeeAssociation");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PayslipReportEmployeeAssociation>("BrightPayModel.PayslipReportPayslipReportEmployeeAssociation", "PayslipReportEmployeeAssociation", value);
                }
            }
        }

        #endregion
    }
}
