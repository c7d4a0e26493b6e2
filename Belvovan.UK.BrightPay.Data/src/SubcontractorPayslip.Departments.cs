using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;

[assembly: EdmRelationship("BrightPayModel", "SubcontractorPayslipSubcontractorPayslipDepartmentAssociation", "SubcontractorPayslip", System.Data.Entity.Core.Metadata.Edm.RelationshipMultiplicity.One, typeof(SubcontractorPayslip), "SubcontractorPayslipDepartmentAssociation", System.Data.Entity.Core.Metadata.Edm.RelationshipMultiplicity.Many, typeof(SubcontractorPayslipDepartmentAssociation), true)]
[assembly: EdmRelationship("BrightPayModel", "DepartmentSubcontractorPayslipDepartmentAssociation", "Department", System.Data.Entity.Core.Metadata.Edm.RelationshipMultiplicity.One, typeof(Department), "SubcontractorPayslipDepartmentAssociation", System.Data.Entity.Core.Metadata.Edm.RelationshipMultiplicity.Many, typeof(SubcontractorPayslipDepartmentAssociation), true)]

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A subcontractor's payslip is split between departments as its associations give (copied from
    /// the subcontractor's when the payslip is made); changes are announced as a statement's.
    /// </summary>
    public partial class SubcontractorPayslip
    {
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "SubcontractorPayslipSubcontractorPayslipDepartmentAssociation", "SubcontractorPayslipDepartmentAssociation")]
        public EntityCollection<SubcontractorPayslipDepartmentAssociation> DepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<SubcontractorPayslipDepartmentAssociation>("BrightPayModel.SubcontractorPayslipSubcontractorPayslipDepartmentAssociation", "SubcontractorPayslipDepartmentAssociation");
            }
        }

        private void DepartmentAssociations_AssociationChanged(object sender, CollectionChangeEventArgs args)
        {
            if (args.Action == CollectionChangeAction.Add)
            {
                DepartmentAssociationAdded?.Invoke(this, new ItemEventArgs<IDepartmentAssociation>((IDepartmentAssociation)args.Element));
            }
            else if (args.Action == CollectionChangeAction.Remove)
            {
                DepartmentAssociationRemoved?.Invoke(this, new ItemEventArgs<IDepartmentAssociation>((IDepartmentAssociation)args.Element));
            }
        }
    }

    public partial class SubcontractorPayslipDepartmentAssociation : IDepartmentAssociation, IEntity
    {
        public IEntityWithDepartmentAssociations Entity => SubcontractorPayslip;

        public bool IsUpdating { get; set; }

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "SubcontractorPayslipSubcontractorPayslipDepartmentAssociation", "SubcontractorPayslip")]
        public SubcontractorPayslip SubcontractorPayslip
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SubcontractorPayslip>("BrightPayModel.SubcontractorPayslipSubcontractorPayslipDepartmentAssociation", "SubcontractorPayslip").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SubcontractorPayslip>("BrightPayModel.SubcontractorPayslipSubcontractorPayslipDepartmentAssociation", "SubcontractorPayslip").Value = value;
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentSubcontractorPayslipDepartmentAssociation", "Department")]
        public Department Department
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentSubcontractorPayslipDepartmentAssociation", "Department").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentSubcontractorPayslipDepartmentAssociation", "Department").Value = value;
            }
        }
    }
}
