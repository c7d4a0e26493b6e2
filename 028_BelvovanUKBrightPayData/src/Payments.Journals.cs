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

        public IStatement Statement => Payslip;

        public bool IsChanged()
        {
            return EntityState != EntityState.Unchanged;
        }

        public void OnChanged()
        {
            Payslip?.Calculate();
        }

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

        public IStatement Statement => Payslip;

        public bool IsChanged()
        {
            return EntityState != EntityState.Unchanged;
        }

        public void OnChanged()
        {
            Payslip?.Calculate();
        }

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

    public partial class HourlyPaymentDepartmentAssociation
    {
        public IEntityWithDepartmentAssociations Entity => HourlyPayment;

        public bool IsUpdating { get; set; }
    }

    /// <summary>
    /// A hourly payment is split over departments like the payslip's other items.
    /// </summary>
    public partial class HourlyPayment : IStatementItemWithDepartmentAssociations
    {

        /// <summary>
        /// The description the payment is shown and journalled under.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                if (_Description != value)
                {
                    ReportPropertyChanging("Description");
                    _Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Description");
                }
            }
        }
        private string _Description;

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "HourlyPaymentHourlyPaymentDepartmentAssociation", "HourlyPaymentDepartmentAssociation")]
        public EntityCollection<HourlyPaymentDepartmentAssociation> DepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<HourlyPaymentDepartmentAssociation>("BrightPayModel.HourlyPaymentHourlyPaymentDepartmentAssociation", "HourlyPaymentDepartmentAssociation");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<HourlyPaymentDepartmentAssociation>("BrightPayModel.HourlyPaymentHourlyPaymentDepartmentAssociation", "HourlyPaymentDepartmentAssociation", value);
                }
            }
        }

        IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations => DepartmentAssociations;

        public IStatement Statement => Payslip;

        public bool IsChanged()
        {
            return EntityState != EntityState.Unchanged;
        }

        public void OnChanged()
        {
            Payslip?.Calculate();
        }

        /// <summary>
        /// Replaces the current split with copies of the payslip's department weightings.
        /// </summary>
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

    public partial class DailyPaymentDepartmentAssociation
    {
        public IEntityWithDepartmentAssociations Entity => DailyPayment;

        public bool IsUpdating { get; set; }
    }

    /// <summary>
    /// A daily payment is split over departments like the payslip's other items.
    /// </summary>
    public partial class DailyPayment : IStatementItemWithDepartmentAssociations
    {

        /// <summary>
        /// The description the payment is shown and journalled under.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                if (_Description != value)
                {
                    ReportPropertyChanging("Description");
                    _Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Description");
                }
            }
        }
        private string _Description;

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "DailyPaymentDailyPaymentDepartmentAssociation", "DailyPaymentDepartmentAssociation")]
        public EntityCollection<DailyPaymentDepartmentAssociation> DepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DailyPaymentDepartmentAssociation>("BrightPayModel.DailyPaymentDailyPaymentDepartmentAssociation", "DailyPaymentDepartmentAssociation");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<DailyPaymentDepartmentAssociation>("BrightPayModel.DailyPaymentDailyPaymentDepartmentAssociation", "DailyPaymentDepartmentAssociation", value);
                }
            }
        }

        IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations => DepartmentAssociations;

        public IStatement Statement => Payslip;

        public bool IsChanged()
        {
            return EntityState != EntityState.Unchanged;
        }

        public void OnChanged()
        {
            Payslip?.Calculate();
        }

        /// <summary>
        /// Replaces the current split with copies of the payslip's department weightings.
        /// </summary>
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

        public ObjectSet<HourlyPaymentDepartmentAssociation> HourlyPaymentDepartmentAssociations => _hourlyPaymentDepartmentAssociations ?? (_hourlyPaymentDepartmentAssociations = CreateObjectSet<HourlyPaymentDepartmentAssociation>("HourlyPaymentDepartmentAssociations"));
        private ObjectSet<HourlyPaymentDepartmentAssociation> _hourlyPaymentDepartmentAssociations;

        public ObjectSet<DailyPaymentDepartmentAssociation> DailyPaymentDepartmentAssociations => _dailyPaymentDepartmentAssociations ?? (_dailyPaymentDepartmentAssociations = CreateObjectSet<DailyPaymentDepartmentAssociation>("DailyPaymentDepartmentAssociations"));
        private ObjectSet<DailyPaymentDepartmentAssociation> _dailyPaymentDepartmentAssociations;
    }
}
