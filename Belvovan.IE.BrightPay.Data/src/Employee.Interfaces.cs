using Belvovan.BrightPay.Cloud.Data;

namespace Belvovan.IE.BrightPay.Data
{
    public partial class Employee
    {
        /// <summary>
        /// Replaces the document password with a new random one (eight hexadecimal characters).
        /// </summary>
        void IEmployee.RandomisePassword()
        {
            DocumentPassword = System.Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        void IHasCollectionTracking.InitializeCollectionTracking()
        {
            PeriodTypeReference.AssociationChanged += (s, a) => OnPropertyChanged("PeriodType");
            DepartmentAssociations.AssociationChanged += (s, a) => OnPropertyChanged("DepartmentAssociations");
        }

        void IOnReverting.OnReverting(Entities entities)
        {
        }

        /// <summary>
        /// After a revert every property may hold its stored value again, so bound views re-read them all.
        /// </summary>
        void IOnReverting.OnReverted(Entities entities)
        {
            OnPropertyChanged(string.Empty);
        }
    }
}
