using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class PeriodPaymentDepartmentAssociation
    {
        public IEntityWithDepartmentAssociations Entity => PeriodPayment;

        public bool IsUpdating { get; set; }
    }

    /// <summary>
    /// A period payment is split over departments like the payslip's other items.
    /// </summary>
    public partial class PeriodPayment : IStatementItemWithDepartmentAssociations
    {
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "PeriodPaymentPeriodPaymentDepartmentAssociation", "PeriodPaymentDepartmentAssociation")]
        public EntityCollection<PeriodPaymentDepartmentAssociation> DepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PeriodPaymentDepartmentAssociation>("BrightPayModel.PeriodPaymentPeriodPaymentDepartmentAssociation", "PeriodPaymentDepartmentAssociation");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PeriodPaymentDepartmentAssociation>("BrightPayModel.PeriodPaymentPeriodPaymentDepartmentAssociation", "PeriodPaymentDepartmentAssociation", value);
                }
            }
        }

        IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations => DepartmentAssociations;

        /// <summary>
        /// Replaces the current split with copies of the payslip's department weightings.
        /// </summary>
        public void CopyStatementDepartmentAssociations()
        {
            DeleteDepartmentAssociations(Statement.Context);
            foreach (IDepartmentAssociation departmentAssociation in Statement.DepartmentAssociations)
                DepartmentAssociations.Add(new PeriodPaymentDepartmentAssociation { Department = departmentAssociation.Department, Weighting = departmentAssociation.Weighting });
        }

        public void DeleteDepartmentAssociations(Entities context)
        {
            foreach (var departmentAssociation in DepartmentAssociations.ToList())
                context.DeleteObject(departmentAssociation);
        }
    }

    public partial class PiecePaymentDepartmentAssociation
    {
        public IEntityWithDepartmentAssociations Entity => PiecePayment;

        public bool IsUpdating { get; set; }
    }

    /// <summary>
    /// A piece payment is split over departments like the payslip's other items.
    /// </summary>
    public partial class PiecePayment : IStatementItemWithDepartmentAssociations
    {
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "PiecePaymentPiecePaymentDepartmentAssociation", "PiecePaymentDepartmentAssociation")]
        public EntityCollection<PiecePaymentDepartmentAssociation> DepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PiecePaymentDepartmentAssociation>("BrightPayModel.PiecePaymentPiecePaymentDepartmentAssociation", "PiecePaymentDepartmentAssociation");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PiecePaymentDepartmentAssociation>("BrightPayModel.PiecePaymentPiecePaymentDepartmentAssociation", "PiecePaymentDepartmentAssociation", value);
                }
            }
        }

        IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations => DepartmentAssociations;

        /// <summary>
        /// Replaces the current split with copies of the payslip's department weightings.
        /// </summary>
        public void CopyStatementDepartmentAssociations()
        {
            DeleteDepartmentAssociations(Statement.Context);
            foreach (IDepartmentAssociation departmentAssociation in Statement.DepartmentAssociations)
                DepartmentAssociations.Add(new PiecePaymentDepartmentAssociation { Department = departmentAssociation.Department, Weighting = departmentAssociation.Weighting });
        }

        public void DeleteDepartmentAssociations(Entities context)
        {
            foreach (var departmentAssociation in DepartmentAssociations.ToList())
                context.DeleteObject(departmentAssociation);
        }
    }

    /// <summary>
    /// Hourly and daily payments are split over departments like the payslip's other items.
    /// </summary>
    public partial class HourlyPayment : IStatementItemWithDepartmentAssociations
    {
        public void CopyStatementDepartmentAssociations()
        {
            DeleteDepartmentAssociations(Statement.Context);
            foreach (IDepartmentAssociation departmentAssociation in Statement.DepartmentAssociations)
                DepartmentAssociations.Add(new HourlyPaymentDepartmentAssociation { Department = departmentAssociation.Department, Weighting = departmentAssociation.Weighting });
        }

        public void DeleteDepartmentAssociations(Entities context)
        {
            foreach (var departmentAssociation in DepartmentAssociations.ToList())
                context.DeleteObject(departmentAssociation);
        }
    }

    public partial class DailyPayment : IStatementItemWithDepartmentAssociations
    {
        public void CopyStatementDepartmentAssociations()
        {
            DeleteDepartmentAssociations(Statement.Context);
            foreach (IDepartmentAssociation departmentAssociation in Statement.DepartmentAssociations)
                DepartmentAssociations.Add(new DailyPaymentDepartmentAssociation { Department = departmentAssociation.Department, Weighting = departmentAssociation.Weighting });
        }

        public void DeleteDepartmentAssociations(Entities context)
        {
            foreach (var departmentAssociation in DepartmentAssociations.ToList())
                context.DeleteObject(departmentAssociation);
        }
    }

    public partial class Entities
    {
        public ObjectSet<PeriodPaymentDepartmentAssociation> PeriodPaymentDepartmentAssociations => _periodPaymentDepartmentAssociations ?? (_periodPaymentDepartmentAssociations = CreateObjectSet<PeriodPaymentDepartmentAssociation>("PeriodPaymentDepartmentAssociations"));
        private ObjectSet<PeriodPaymentDepartmentAssociation> _periodPaymentDepartmentAssociations;

        public ObjectSet<PiecePaymentDepartmentAssociation> PiecePaymentDepartmentAssociations => _piecePaymentDepartmentAssociations ?? (_piecePaymentDepartmentAssociations = CreateObjectSet<PiecePaymentDepartmentAssociation>("PiecePaymentDepartmentAssociations"));
        private ObjectSet<PiecePaymentDepartmentAssociation> _piecePaymentDepartmentAssociations;
    }
}
