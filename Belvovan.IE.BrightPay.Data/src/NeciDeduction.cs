/*
 * Holds one employee's pension-scheme deduction on a payslip as an Entity Framework entity. The
 * deduction is split into employee and employer parts: pension, life assurance, short-term
 * accident and sick pay, and administration, plus a total for each side. Calculate fills these
 * from the pensionable pay and the payslip's period unless auto-calculation has been switched off,
 * as Zeroise does. Scalar setters report changes to EF change tracking, while the payslip and the
 * department associations are reached through EF's relationship manager.
 * CopyPayslipDepartmentAssociations replaces this deduction's department weightings with copies of
 * the payslip's, and Clone builds a new, unattached copy of the amounts and repeat settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Belvovan.IE.Workings;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    ///     Pension scheme deductions for an employee on a payslip.
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "BrightPayModel", Name = "NeciDeduction")]
    [DataContract(IsReference = true)]
    public class NeciDeduction : EntityObject, IRepeatablePayslipItem, ISchedulablePayslipItem, IPayslipItemWithDepartmentAssociations
    {
        #region Primitive Properties

        /// <summary>
        ///     No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public long Id
        {
            get { return _Id; }
            set
            {
                // Only a differing value is reported, so assigning the same value leaves the
                // entity's state alone. ReportPropertyChanging and ReportPropertyChanged bracket
                // the write so EF change tracking and property-changed listeners see it. Every
                // scalar setter in this class follows this shape.
                if (_Id != value)
                {
                    ReportPropertyChanging( "Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged( "Id");
                }
            }
        }
        private long _Id;
    
        /// <summary>
        ///     No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<long> PayslipId
        {
            get { return _PayslipId; }
            set
            {
                if (_PayslipId != value)
                {
                    ReportPropertyChanging( "PayslipId");
                    _PayslipId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged( "PayslipId");
                }
            }
        }
        private Nullable<long> _PayslipId;
    
        /// <summary>
        ///     No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public Boolean IsAutoCalculation
        {
            get { return _IsAutoCalculation; }
            set
            {
                if (_IsAutoCalculation != value)
                {
                    ReportPropertyChanging( "IsAutoCalculation");
                    _IsAutoCalculation = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged( "IsAutoCalculation");
                }
            }
        }
        /// <summary>
        /// Defaults to true, so new entities, clones included, are recalculated by Calculate until
        /// Zeroise or a caller turns it off.
        /// </summary>
        private Boolean _IsAutoCalculation = true;
    
        /// <summary>
        ///     No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal EmployeePension
        {
            get { return _EmployeePension; }
            set
            {
                if (_EmployeePension != value)
                {
                    ReportPropertyChanging( "EmployeePension");
                    _EmployeePension = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged( "EmployeePension");
                }
            }
        }
        /// <summary>
        /// The only employee part taken before PAYE; see DeductBeforePayeAmount.
        /// </summary>
        private decimal _EmployeePension;
    
        /// <summary>
        ///     No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal EmployeeLifeAssurance
        {
            get { return _EmployeeLifeAssurance; }
            set
            {
                if (_EmployeeLifeAssurance != value)
                {
                    ReportPropertyChanging( "EmployeeLifeAssurance");
                    _EmployeeLifeAssurance = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged( "EmployeeLifeAssurance");
                }
            }
        }
        private decimal _EmployeeLifeAssurance;
    
        /// <summary>
        ///     No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal EmployeeShortTermAccidentAndSickPay
        {
            get { return _EmployeeShortTermAccidentAndSickPay; }
            set
            {
                if (_EmployeeShortTermAccidentAndSickPay != value)
                {
                    ReportPropertyChanging( "EmployeeShortTermAccidentAndSickPay");
                    _EmployeeShortTermAccidentAndSickPay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged( "EmployeeShortTermAccidentAndSickPay");
                }
            }
        }
        private decimal _EmployeeShortTermAccidentAndSickPay;
    
        /// <summary>
        ///     No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal EmployeeAdministration
        {
            get { return _EmployeeAdministration; }
            set
            {
                if (_EmployeeAdministration != value)
                {
                    ReportPropertyChanging( "EmployeeAdministration");
                    _EmployeeAdministration = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged( "EmployeeAdministration");
                }
            }
        }
        private decimal _EmployeeAdministration;
    
        /// <summary>
        ///     No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal EmployeeAmount
        {
            get { return _EmployeeAmount; }
            set
            {
                if (_EmployeeAmount != value)
                {
                    ReportPropertyChanging( "EmployeeAmount");
                    _EmployeeAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged( "EmployeeAmount");
                }
            }
        }
        /// <summary>
        /// Total of the four employee parts, written by Calculate; setting a part directly does not
        /// update it.
        /// </summary>
        private decimal _EmployeeAmount;
    
        /// <summary>
        ///     No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal EmployerPension
        {
            get { return _EmployerPension; }
            set
            {
                if (_EmployerPension != value)
                {
                    ReportPropertyChanging( "EmployerPension");
                    _EmployerPension = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged( "EmployerPension");
                }
            }
        }
        private decimal _EmployerPension;
    
        /// <summary>
        ///     No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal EmployerLifeAssurance
        {
            get { return _EmployerLifeAssurance; }
            set
            {
                if (_EmployerLifeAssurance != value)
                {
                    ReportPropertyChanging( "EmployerLifeAssurance");
                    _EmployerLifeAssurance = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged( "EmployerLifeAssurance");
                }
            }
        }
        private decimal _EmployerLifeAssurance;
    
        /// <summary>
        ///     No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal EmployerShortTermAccidentAndSickPay
        {
            get { return _EmployerShortTermAccidentAndSickPay; }
            set
            {
                if (_EmployerShortTermAccidentAndSickPay != value)
                {
                    ReportPropertyChanging( "EmployerShortTermAccidentAndSickPay");
                    _EmployerShortTermAccidentAndSickPay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged( "EmployerShortTermAccidentAndSickPay");
                }
            }
        }
        private decimal _EmployerShortTermAccidentAndSickPay;
    
        /// <summary>
        ///     No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal EmployerAdministration
        {
            get { return _EmployerAdministration; }
            set
            {
                if (_EmployerAdministration != value)
                {
                    ReportPropertyChanging( "EmployerAdministration");
                    _EmployerAdministration = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged( "EmployerAdministration");
                }
            }
        }
        private decimal _EmployerAdministration;
    
        /// <summary>
        ///     No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal EmployerAmount
        {
            get { return _EmployerAmount; }
            set
            {
                if (_EmployerAmount != value)
                {
                    ReportPropertyChanging( "EmployerAmount");
                    _EmployerAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged( "EmployerAmount");
                }
            }
        }
        private decimal _EmployerAmount;
    
        /// <summary>
        ///     No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<RepetitionMethod> RepetitionMethod
        {
            get { return _RepetitionMethod; }
            set
            {
                if (_RepetitionMethod != value)
                {
                    ReportPropertyChanging( "RepetitionMethod");
                    // The enum is passed through Nullable<int> to SetValidValue and cast back, and
                    // null stays null.
                    _RepetitionMethod = (Nullable<RepetitionMethod>)StructuralObject.SetValidValue((Nullable<int>)value);
                    ReportPropertyChanged( "RepetitionMethod");
                }
            }
        }
        private Nullable<RepetitionMethod> _RepetitionMethod;
    
        /// <summary>
        ///     No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<System.DateTime> RepeatToDate
        {
            get { return _RepeatToDate; }
            set
            {
                if (_RepeatToDate != value)
                {
                    ReportPropertyChanging( "RepeatToDate");
                    _RepeatToDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged( "RepeatToDate");
                }
            }
        }
        private Nullable<System.DateTime> _RepeatToDate;
    
        /// <summary>
        ///     No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public int Order
        {
            get { return _Order; }
            set
            {
                if (_Order != value)
                {
                    ReportPropertyChanging( "Order");
                    _Order = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged( "Order");
                }
            }
        }
        private int _Order;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        ///     No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "NeciDeductionNeciDeductionDepartmentAssociation", "NeciDeductionDepartmentAssociation")]
        public EntityCollection<NeciDeductionDepartmentAssociation> DepartmentAssociations
        {
            get
            {
                // Returns the collection that EF's relationship manager keeps for this end of the
                // association, so adding or removing items changes the relationship itself.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<NeciDeductionDepartmentAssociation>("BrightPayModel.NeciDeductionNeciDeductionDepartmentAssociation", "NeciDeductionDepartmentAssociation");
            }
            set
            {
                // A null assignment is ignored; a non-null collection is handed to
                // InitializeRelatedCollection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<NeciDeductionDepartmentAssociation>("BrightPayModel.NeciDeductionNeciDeductionDepartmentAssociation", "NeciDeductionDepartmentAssociation", value);
                }
            }
        }
    
        /// <summary>
        ///     No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "PayslipNeciDeduction", "Payslip")]
        public Payslip Payslip
        {
            get
            {
                // Null when no payslip is related or it is not loaded; Calculate and
                // CopyPayslipDepartmentAssociations need it set, while OnChanged tolerates null.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipNeciDeduction", "Payslip").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipNeciDeduction", "Payslip").Value = value;
            }
        }
    
        /// <summary>
        ///     No Metadata Documentation available.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public EntityReference<Payslip> PayslipReference
        {
            get
            {
                // Exposes the reference object itself, through which the payslip can be loaded or
                // its key read.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipNeciDeduction", "Payslip");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipNeciDeduction", "Payslip", value);
                }
            }
        }

        #endregion

        #region IEntityWithDepartmentAssociations Members

        /// <summary>
        /// Raised by CopyPayslipDepartmentAssociations once the associations have been replaced.
        /// </summary>
        public event EventHandler DepartmentsChanged;

        /// <summary>
        /// Exposes the EF collection to the interface as IEnumerable&lt;IDepartmentAssociation&gt;.
        /// </summary>
        IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations => DepartmentAssociations;

        #endregion

        /// <summary>
        /// Only the employee pension part is taken before PAYE.
        /// </summary>
        public decimal DeductBeforePayeAmount => EmployeePension;

        /// <summary>
        /// The rest of the employee total. After Calculate it equals employee life assurance, sick
        /// pay and administration, e.g. 1.64 + 1.25 + 1.22 = 4.11 with a period factor of 1.
        /// </summary>
        public decimal DeductAfterPayeAmount => EmployeeAmount - DeductBeforePayeAmount;

        public NeciDeduction()
        {
            // New deductions repeat until manually removed unless RepetitionMethod is changed
            // later; Clone overwrites this default with the source's value.
            RepetitionMethod = Data.RepetitionMethod.RepeatUntilManuallyRemoved;
        }

        /// <summary>
        /// Updates the object to reflect statutory deductions.
        /// </summary>
        /// <param name="pensionablePay">Payment from which to calculate deductions.</param>
        public void Calculate(decimal pensionablePay)
        {
            // With auto-calculation off, every amount stays as it is, hand-entered ones included,
            // and no property-changed events are raised.
            if (!IsAutoCalculation)
                return;

            // 6.2% of pensionable pay is the pool from which the benefit parts are taken and the
            // remainder split as pension.
            const decimal contractedOutRate = 0.062m;

            // The benefit parts are filled only while EmployerLifeAssurance is zero. After the
            // first run, or once that field holds a non-zero value entered by hand, all six stay
            // as they are and only the pension parts and totals below are recomputed.
            if (EmployerLifeAssurance == 0)
            {
                // Scales weekly amounts to the pay period as 52 divided by (periods in a year /
                // period length). With 52 and 1 the factor is 1; with 12 and 1 it is 52/12 ≈
                // 4.3333, so 1.64 becomes about 7.1067 before RoundToNearestPenny. Payslip, its
                // Period and Type must be set, and both numbers must be non-zero or the decimal
                // division throws DivideByZeroException.
                decimal weeklyPeriod = 52 / (Convert.ToDecimal(Payslip.Period.Type.PeriodTypeBasis.GetNumberInYear()) / Convert.ToDecimal(Payslip.Period.Type.Length));

                // Employer and employee get the same weekly amounts for life assurance (1.64) and
                // sick pay (1.25) but differ for administration (1.72 against 1.22).
                EmployerLifeAssurance = (1.64m * weeklyPeriod).RoundToNearestPenny();
                EmployerShortTermAccidentAndSickPay = (1.25m * weeklyPeriod).RoundToNearestPenny();
                EmployerAdministration = (1.72m * weeklyPeriod).RoundToNearestPenny();
                EmployeeLifeAssurance = (1.64m * weeklyPeriod).RoundToNearestPenny();
                EmployeeShortTermAccidentAndSickPay = (1.25m * weeklyPeriod).RoundToNearestPenny();
                EmployeeAdministration = (1.22m * weeklyPeriod).RoundToNearestPenny();
            }

            // All six benefit parts, employer and employee, come out of the 6.2% pool before the
            // pension split. With a factor of 1 they total 1.64 + 1.25 + 1.72 + 1.64 + 1.25 + 1.22
            // = 8.72.
            decimal benefitsAmount =
                EmployerLifeAssurance + EmployerShortTermAccidentAndSickPay + EmployerAdministration +
                EmployeeLifeAssurance + EmployeeShortTermAccidentAndSickPay + EmployeeAdministration;

            // What is left of the pool is split employer to employee as 3.7 to 2.5, which together
            // make the whole 6.2, and each share is floored at zero. On pay of 1000, 62 − 8.72 =
            // 53.28, giving about 31.796 employer and 21.484 employee before rounding. On pay of
            // 100, 6.2 − 8.72 is negative, so both shares become 0.
            EmployerPension = Math.Max(0, ((pensionablePay * contractedOutRate) - benefitsAmount) * (3.700m / 6.200m)).RoundToNearestPenny();
            EmployeePension = Math.Max(0, ((pensionablePay * contractedOutRate) - benefitsAmount) * (2.500m / 6.200m)).RoundToNearestPenny();

            // Both totals are rebuilt from their parts on every auto run, so a hand-edited total
            // is overwritten.
            EmployerAmount =
                EmployerPension + EmployerLifeAssurance + EmployerShortTermAccidentAndSickPay + EmployerAdministration;
            EmployeeAmount =
                EmployeePension + EmployeeLifeAssurance + EmployeeShortTermAccidentAndSickPay + EmployeeAdministration;

            // DeductBeforePayeAmount and DeductAfterPayeAmount are computed and have no setter, so
            // their change is raised by hand here after EmployeePension and EmployeeAmount have
            // settled.
            this.OnPropertyChanged("DeductBeforePayeAmount");
            this.OnPropertyChanged("DeductAfterPayeAmount");
        }

        /// <summary>
        /// Zeroises the object.
        /// </summary>
        public void Zeroise()
        {
            // Auto-calculation is turned off first, so a later Calculate returns early and the
            // zeros stay. Repeat settings, Order and department associations are left untouched.
            IsAutoCalculation = false;
            EmployeePension = 0;
            EmployeeLifeAssurance = 0;
            EmployeeShortTermAccidentAndSickPay = 0;
            EmployeeAdministration = 0;
            EmployeeAmount = 0;
            EmployerPension = 0;
            EmployerLifeAssurance = 0;
            EmployerShortTermAccidentAndSickPay = 0;
            EmployerAdministration = 0;
            EmployerAmount = 0;
        }

        public void OnChanged()
        {
            // Asks the owning payslip to recalculate, passing false for all three flags; does
            // nothing when no payslip is related.
            Payslip?.Calculate(false, false, false);
        }

        public bool IsChanged()
        {
            // Any state other than Unchanged counts, so Added, Modified, Deleted and Detached
            // entities all report true.
            return (EntityState != EntityState.Unchanged);
        }

        public void CopyPayslipDepartmentAssociations()
        {
            // Existing associations are deleted through the payslip's context first, so afterwards
            // this deduction holds only the payslip's departments; Payslip must be set.
            DeleteDepartmentAssociations(Payslip.Context);

            foreach (PayslipDepartmentAssociation payslipDepartmentAssociation in Payslip.DepartmentAssociations)
            {
                // Each copy takes the payslip association's department and weighting. Weighting is
                // set in the initializer while the new association is still detached, so its
                // OnWeightingChanged returns without touching other weightings.
                DepartmentAssociations.Add(new NeciDeductionDepartmentAssociation
                {
                    Department = payslipDepartmentAssociation.Department,
                    Weighting = payslipDepartmentAssociation.Weighting
                });
            }

            // Raised once after all copies are added, even when the payslip has no associations.
            DepartmentsChanged?.Invoke(this, EventArgs.Empty);
        }

        public void DeleteDepartmentAssociations(Entities context)
        {
            // ToList takes a snapshot because DeleteObject also removes the association from
            // DepartmentAssociations, which would break enumeration of the live collection.
            foreach (NeciDeductionDepartmentAssociation departmentAssociation in DepartmentAssociations.ToList())
            {
                context.DeleteObject(departmentAssociation);
            }
        }

        #region Implementation of IRepeatablePayslipItem

        IRepeatablePayslipItem IRepeatablePayslipItem.Clone()
        {
            // Copies only the component amounts, the repeat settings and Order. Id, PayslipId,
            // both totals and the department associations are not copied, and IsAutoCalculation is
            // back at its default of true. The constructor's RepetitionMethod default is replaced
            // by the source value, null included.
            NeciDeduction payslipNeciDeduction = new NeciDeduction
            {
                EmployeePension = EmployeePension,
                EmployeeLifeAssurance = EmployeeLifeAssurance,
                EmployeeShortTermAccidentAndSickPay = EmployeeShortTermAccidentAndSickPay,
                EmployeeAdministration = EmployeeAdministration,
                EmployerPension = EmployerPension,
                EmployerLifeAssurance = EmployerLifeAssurance,
                EmployerShortTermAccidentAndSickPay = EmployerShortTermAccidentAndSickPay,
                EmployerAdministration = EmployerAdministration,
                RepetitionMethod = RepetitionMethod,
                RepeatToDate = RepeatToDate,
                Order = Order
            };

            return payslipNeciDeduction;
        }

        #endregion

        #region Implementation of IEntity

        /// <summary>
        /// Forwards to EntityObject.EntityState for callers that hold only the IEntity interface.
        /// </summary>
        EntityState IEntity.EntityState => EntityState;

        #endregion
    }
}
