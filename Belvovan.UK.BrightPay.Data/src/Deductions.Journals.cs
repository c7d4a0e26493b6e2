using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// What a journal reads of a payslip's auto enrolment contributions: the totals taken, and their
    /// split over departments like the payslip's other items.
    /// </summary>
    public partial class AeQualifyingSchemeDeduction : IStatementItemWithDepartmentAssociations
    {
        public IStatement Statement => Payslip;

        public bool IsChanged()
        {
            return EntityState != EntityState.Unchanged;
        }

        public void OnChanged()
        {
            Payslip?.Calculate();
        }

        public void CopyStatementDepartmentAssociations()
        {
            DeleteDepartmentAssociations(Statement.Context);
            foreach (IDepartmentAssociation departmentAssociation in Statement.DepartmentAssociations)
                DepartmentAssociations.Add(new AeQualifyingSchemeDeductionDepartmentAssociation { Department = departmentAssociation.Department, Weighting = departmentAssociation.Weighting });
        }
    }

    /// <summary>
    /// A payslip's contributions to a pension scheme (not an auto enrolment scheme): the employee's
    /// (Amount) and the employer's, split over departments like the payslip's other items.
    /// </summary>
    public partial class PensionSchemeDeduction : IStatementItemWithDepartmentAssociations
    {
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal EmployerContributionAmount
        {
            get
            {
                return _EmployerContributionAmount;
            }
            set
            {
                if (_EmployerContributionAmount != value)
                {
                    ReportPropertyChanging("EmployerContributionAmount");
                    _EmployerContributionAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerContributionAmount");
                }
            }
        }
        private decimal _EmployerContributionAmount;

        public decimal TotalEmployerContributionAmount => EmployerContributionAmount;

        public decimal TotalContributionAmount => Amount + EmployerContributionAmount;

        public IStatement Statement => Payslip;

        public bool IsChanged()
        {
            return EntityState != EntityState.Unchanged;
        }

        public void OnChanged()
        {
            Payslip?.Calculate();
        }

        public void CopyStatementDepartmentAssociations()
        {
            DeleteDepartmentAssociations(Statement.Context);
            foreach (IDepartmentAssociation departmentAssociation in Statement.DepartmentAssociations)
                DepartmentAssociations.Add(new PensionSchemeDeductionDepartmentAssociation { Department = departmentAssociation.Department, Weighting = departmentAssociation.Weighting });
        }

        public void DeleteDepartmentAssociations(Entities context)
        {
            foreach (var departmentAssociation in DepartmentAssociations.ToList())
                context.DeleteObject(departmentAssociation);
        }
    }

    public partial class AttachmentOrderDeduction
    {
        /// <summary>
        /// The amount taken off the payslip's net pay for the order.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal Amount
        {
            get
            {
                return _Amount;
            }
            set
            {
                if (_Amount != value)
                {
                    ReportPropertyChanging("Amount");
                    _Amount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Amount");
                }
            }
        }
        private decimal _Amount;
    }
}
