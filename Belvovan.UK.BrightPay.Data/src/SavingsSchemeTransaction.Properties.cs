/*
 * Holds the DepartmentAssociations reload flags and the nicable pay last passed to Calculate, used
 * by type conversions.
 */
using System.Data.Entity.Core.Objects.DataClasses;
using Belvovan.UK.Workings;

namespace Belvovan.UK.BrightPay.Data {
    public partial class SavingsSchemeTransaction : IStatementItemWithDepartmentAssociations {
        bool _isReloadingEntityCollection;
        bool _isDepartmentAssociationsInvalid;
        decimal? _lastUsedNicablePay;
    }
}
