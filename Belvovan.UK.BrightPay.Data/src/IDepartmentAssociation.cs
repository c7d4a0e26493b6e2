namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The share (Weighting) of an item's amounts that falls to one department.
    /// </summary>
    public interface IDepartmentAssociation
    {
        long DepartmentId { get; set; }
        decimal Weighting { get; set; }
        bool IsUpdating { get; set; }
        IEntityWithDepartmentAssociations Entity { get; }
        Department Department { get; set; }
    }
}
