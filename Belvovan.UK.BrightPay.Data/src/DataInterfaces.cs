/*
 * Declares the contracts that data entities and report sources implement, so callers can work with
 * pension schemes, rates, statement items and subcontractor payslip values without knowing the
 * concrete entity. Several interfaces extend IEntity, and the report-source pair layers department
 * associations and a zero check onto a plain query source.
 */
using System.Collections.Generic;

namespace Belvovan.UK.BrightPay.Data
{
    public interface IPensionScheme : IEntity
    {
        bool IsStandalone { get; }
        bool HasEnrolments();
        bool IsReferencedInClosedPayslips();
        /// <summary>
        /// Takes the Entities context from the caller rather than holding one of its own.
        /// </summary>
        void Delete(Entities context);
    }

    public interface IPeriodType
    {
        string Name
        {
            get;
        }
    }
    
    internal interface IPrimaryReportRecordSource : IReportRecordSource
    {
        IEnumerable<IDepartmentAssociation> DepartmentAssociations { get; }
        bool IsZeroSource();
    }

    public interface IPrimaryableItem
    {
        bool IsPrimary { get; set; }
    }

    public interface IRate
    {
        bool IsStandard { get; }
        bool IsCustom { get; }
        bool IsOvertime { get; }
        decimal Rate { get; }
        string Description { get; }
    }

    public interface IReportItem : IEntity
    {
        bool IsDepartmentsApplicable();
    }

    internal interface IReportRecordSource
    {
        IReportItem Item { get; }
        /// <summary>
        /// Returns an untyped object, so each caller must cast the result to the type its query
        /// yields.
        /// </summary>
        object Query(string query);
    }

    public interface IStatementItem : IEntity
    {
        IStatement Statement { get; }
        int Order { get; set; }
        bool IsChanged();
        void OnChanged();
    }
    
    /// <summary>
    /// Joins a statement item with department associations; the delete method here also takes the
    /// caller's Entities context.
    /// </summary>
    public interface IStatementItemWithDepartmentAssociations : IStatementItem, IEntityWithDepartmentAssociations
    {
        void CopyStatementDepartmentAssociations();
        void DeleteDepartmentAssociations(Entities context);
    }

    public interface ISubcontractorItem : IPayeeItem, IEntity
    {
        Subcontractor Subcontractor { get; set; }
    }

    public interface ISubcontractorPayslipDelegate
    {
        Subcontractor Subcontractor { get; }
        decimal GrossPay { get; }
        decimal CostOfMaterials { get; }
        decimal Vat { get; }
        decimal CisDeductablePay { get; }
        decimal CisDeduction { get; }
        decimal NetPay { get; }
        bool IsOpen { get; }
    }

    public interface ISubcontractorPayslipItem : IStatementItem, IEntity
    {
        SubcontractorPayslip SubcontractorPayslip { get; set; }
    }

    public interface IWithIrrevertableProperties
    {
        string[] GetIrrevertablePropertyNames();
    }
}
