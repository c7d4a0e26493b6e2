/*
 * Records how one loan bears on one payslip: the interest rate used there, its notional pay and an
 * order value, with the loan's own details read through Loan. Changing InterestRate on a tracked
 * row recalculates its payslip, while a detached row is left alone. NotionalPayInPastPeriods
 * totals the same loan's notional pay on earlier payslips. Through the IBenefit members, the row
 * reports a type name that separates home loans, its loan's description and a non-taxable amount
 * of zero. The department-association members hold no associations and change nothing.
 */
namespace Belvovan.IE.BrightPay.Data {
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using Belvovan.IE.Workings;
    using System.Collections.Generic;
    using System.ComponentModel;
    
    
    /// <summary>
    /// There are no comments for LoanBenefit in the schema.
    /// </summary>
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="LoanBenefit")]
    [Serializable()]
    [DataContract(IsReference=true)]
    public class LoanBenefit : EntityObject, ILoanBenefit, IBenefit, IPayslipItem, IEntity, IPayslipItemWithDepartmentAssociations, IEntityWithDepartmentAssociations {
        /// <summary>
        /// Backing fields for the mapped columns. In this class they are written only through the
        /// change-reporting setters below.
        /// </summary>
        private long _Id;

        private long _LoanId;

        /// <summary>
        /// PayslipId is nullable, so a row can exist without a payslip. Members that read
        /// Payslip.Period still assume one is related.
        /// </summary>
        private Nullable<long> _PayslipId;

        private decimal _NotionalPay;

        private int _Order;

        private decimal _InterestRate;

        /// <summary>
        /// There are no comments for P:Belvovan.IE.BrightPay.Data.LoanBenefit.Id in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public long Id {
            get {
                return this._Id;
            }
            set {
                if ((this._Id != value)) {
                    this.ReportPropertyChanging("Id");
                    this._Id = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        
        /// <summary>
        /// There are no comments for P:Belvovan.IE.BrightPay.Data.LoanBenefit.LoanId in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public long LoanId {
            get {
                return this._LoanId;
            }
            set {
                if ((this._LoanId != value)) {
                    this.ReportPropertyChanging("LoanId");
                    this._LoanId = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("LoanId");
                }
            }
        }
        
        /// <summary>
        /// There are no comments for P:Belvovan.IE.BrightPay.Data.LoanBenefit.PayslipId in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<long> PayslipId {
            get {
                return this._PayslipId;
            }
            set {
                if ((this._PayslipId != value)) {
                    this.ReportPropertyChanging("PayslipId");
                    this._PayslipId = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PayslipId");
                }
            }
        }
        
        /// <summary>
        /// There are no comments for P:Belvovan.IE.BrightPay.Data.LoanBenefit.NotionalPay in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public decimal NotionalPay {
            get {
                return this._NotionalPay;
            }
            set {
                if ((this._NotionalPay != value)) {
                    this.ReportPropertyChanging("NotionalPay");
                    this._NotionalPay = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("NotionalPay");
                }
            }
        }
        
        /// <summary>
        /// There are no comments for P:Belvovan.IE.BrightPay.Data.LoanBenefit.Order in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public int Order {
            get {
                return this._Order;
            }
            set {
                if ((this._Order != value)) {
                    this.ReportPropertyChanging("Order");
                    this._Order = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Order");
                }
            }
        }
        
        /// <summary>
        /// There are no comments for P:Belvovan.IE.BrightPay.Data.LoanBenefit.InterestRate in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public decimal InterestRate {
            get {
                return this._InterestRate;
            }
            set {
                if ((this._InterestRate != value)) {
                    this.ReportPropertyChanging("InterestRate");
                    this._InterestRate = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("InterestRate");
                    // The hook runs after ReportPropertyChanged, so a recalculation sees the new
                    // rate already stored. It runs only when the rate actually differs.
                    this.OnInterestRateChanged();
                }
            }
        }
        
        private void OnInterestRateChanged() {
            // A row not yet tracked by a context skips the recalculation.
            if (EntityState == EntityState.Detached) {
                return;
            }

            // OnChanged does nothing while Payslip is unset. Loan.OnChanged relies on this when it
            // sets a new row's rate before linking its payslip.
            OnChanged();
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "LoanLoanBenefit", "Loan")]
        public Loan Loan {
            get {
                // Read through the LoanLoanBenefit reference. The pass-through members below
                // dereference it, so they need a related loan.
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Loan>("BrightPayModel.LoanLoanBenefit", "Loan").Value;
            }
            set {
                ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Loan>("BrightPayModel.LoanLoanBenefit", "Loan").Value = value;
            }
        }

        /// <summary>
        /// There are no comments for Loan in the schema.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<Loan> LoanReference {
            get {
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Loan>("BrightPayModel.LoanLoanBenefit", "Loan");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<Loan>("BrightPayModel.LoanLoanBenefit", "Loan", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipLoanBenefit", "Payslip")]
        public Payslip Payslip {
            get {
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipLoanBenefit", "Payslip").Value;
            }
            set {
                ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipLoanBenefit", "Payslip").Value = value;
            }
        }

        /// <summary>
        /// There are no comments for Payslip in the schema.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<Payslip> PayslipReference {
            get {
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipLoanBenefit", "Payslip");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipLoanBenefit", "Payslip", value);
                }
            }
        }

        string IBenefit.TypeName {
            get {
                // Reads the loan's IsHomeLoan flag, so a home loan's benefit is labelled "Home
                // Loan".
                return IsHomeLoan ? "Home Loan" : "Loan";
            }
        }

        string IBenefit.Description {
            get {
                // The row has no description of its own and shows its loan's.
                return Loan.Description;
            }
        }

        decimal IBenefit.NonTaxableNotionalPay {
            // Always zero, and any assigned value is discarded, so no part of a loan benefit
            // counts as non-taxable.
            get => decimal.Zero;
            set {
            }
        }

        /// <summary>
        /// These read-only members copy from the related loan on every read. They map to no column
        /// and are not change-tracked.
        /// </summary>
        public bool IsHomeLoan {
            get {
                return Loan.IsHomeLoan;
            }
        }

        public decimal Value {
            get {
                return Loan.Value;
            }
        }

        public DateTime? StartDate {
            get {
                return Loan.StartDate;
            }
        }

        public DateTime? EndDate {
            get {
                return Loan.EndDate;
            }
        }

        /// <summary>
        /// Sums NotionalPay over this loan's benefits whose payslip period ends strictly before
        /// this one's, which leaves out this row and any row with the same end date. Example: with
        /// rows ending January, February and March holding 10, 12 and 11, the March row gives 22
        /// and the January row gives 0. Every benefit of the loan needs its Payslip loaded.
        /// </summary>
        public decimal NotionalPayInPastPeriods => Loan.Benefits.Where(e => e.Payslip.Period.EndDate < Payslip.Period.EndDate).Sum(e => e.NotionalPay);

        public bool IsChanged() {
            // Any state but Unchanged counts as changed, so Added, Modified, Deleted and Detached
            // rows all return true.
            return !(EntityState == EntityState.Unchanged);
        }

        public void OnChanged() {
            // Without a related payslip there is nothing to recalculate.
            if (Payslip != null) {
                Payslip.Calculate(false, false, false);
            }
        }

        public event EventHandler DepartmentsChanged;

        /// <summary>
        /// A new empty array is returned on every read.
        /// </summary>
        IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations => new IDepartmentAssociation[0];

        /// <summary>
        /// Loan benefits keep no department associations, so copying and deleting them leave
        /// everything as it was.
        /// </summary>
        public void CopyPayslipDepartmentAssociations() {
        }

        public void DeleteDepartmentAssociations(Entities context) {
        }

        EntityState IEntity.EntityState {
            get {
                // Exposes the base class's EntityState through IEntity.
                return base.EntityState;
            }
        }
    }
}
