using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Xml.Serialization;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class Subcontractor : IPayee, IBankPayee, IEntityWithHourlyRates, IEntityWithDailyRates, IEntityWithDepartmentAssociations, IEntity
    {
        /// <summary>
        /// Raised when a payslip, rate or department association joins or leaves the subcontractor.
        /// </summary>
        public event EventHandler<ItemEventArgs<IPayeeItem>> ItemAdded;

        public event EventHandler<ItemEventArgs<IPayeeItem>> ItemRemoved;

        [XmlIgnore]
        public Entities Context { get; set; }

        /// <summary>
        /// A new subcontractor gets its own Guid, as every entity the cloud and importers match by Guid.
        /// </summary>
        public Subcontractor()
        {
            _Guid = System.Guid.NewGuid().ToString();
            Payslips.AssociationChanged += Items_AssociationChanged;
            HourlyRates.AssociationChanged += Items_AssociationChanged;
            DailyRates.AssociationChanged += Items_AssociationChanged;
            DepartmentAssociations.AssociationChanged += Items_AssociationChanged;
        }

        private void Items_AssociationChanged(object sender, CollectionChangeEventArgs e)
        {
            if (!(e.Element is IPayeeItem item))
            {
                return;
            }

            if (e.Action == CollectionChangeAction.Add)
            {
                ItemAdded?.Invoke(this, new ItemEventArgs<IPayeeItem>(item));
            }
            else if (e.Action == CollectionChangeAction.Remove)
            {
                ItemRemoved?.Invoke(this, new ItemEventArgs<IPayeeItem>(item));
            }
        }

        /// <summary>
        /// The name a sole trader is known by; a company, partnership or trust is known by its
        /// trading name when it has one.
        /// </summary>
        public string FullName => Type == SubcontractorType.SoleTrader || string.IsNullOrEmpty(TradingName)
            ? string.Join(" ", new[] { Name, MiddleName, Surname }.Where(e => !string.IsNullOrEmpty(e)))
            : TradingName;

        IEnumerable<HourlyRate> IEntityWithHourlyRates.HourlyRates => HourlyRates;

        IEnumerable<DailyRate> IEntityWithDailyRates.DailyRates => DailyRates;

        IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations => DepartmentAssociations;

        /// <summary>
        /// The payslip still open for the subcontractor, if any.
        /// </summary>
        public SubcontractorPayslip GetOpenPayslip()
        {
            return Payslips.FirstOrDefault(e => e.IsOpen);
        }

        public void Delete()
        {
            Context?.DeleteObject(this);
        }

        public override string ToString()
        {
            return FullName;
        }
    }
}
