/*
 * Models an employee's loan as an Entity Framework ObjectContext entity and keeps one LoanBenefit
 * row for each open payslip the loan concerns. Scalar properties hold column values and report
 * each real change to the change tracker. Benefits and Employee are navigation properties read
 * through the relationship manager. OnChanged does the reconciling: it walks the employee's open
 * payslips in period order, adds a LoanBenefit where the loan is relevant, deletes one where it no
 * longer is, and then recalculates the earliest of those payslips. Delete removes every benefit
 * row before the loan itself.
 */
namespace Belvovan.IE.BrightPay.Data {
    using System;
    using Belvovan.IE.Workings;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <summary>
    /// There are no comments for Loan in the schema.
    /// </summary>
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="Loan")]
    [Serializable()]
    [DataContract(IsReference=true)]
    public class Loan : EntityObject, IAnnualBenefitableItem, IBenefitableItem, IEmployeeItem, IEntity {

        /// <summary>
        /// Backing fields for the mapped columns. In this class they are written only inside the
        /// setters, which wrap each write in ReportPropertyChanging and ReportPropertyChanged so
        /// the object context records it.
        /// </summary>
        private long _Id;

        private long _EmployeeId;

        private string _Description;

        private bool _IsHomeLoan;

        private decimal _Value;

        private decimal _StartingInterestRate;

        private Nullable<global::System.DateTime> _StartDate;

        private Nullable<global::System.DateTime> _EndDate;

        /// <summary>
        /// There are no comments for P:Belvovan.IE.BrightPay.Data.Loan.Id in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public long Id {
            get {
                return this._Id;
            }
            set {
                // The inequality check skips the notifications when the same value is assigned
                // again, so re-setting a property does not mark the loan as modified. Every scalar
                // setter here follows this pattern.
                if ((this._Id != value)) {
                    this.ReportPropertyChanging("Id");
                    this._Id = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        
        /// <summary>
        /// There are no comments for P:Belvovan.IE.BrightPay.Data.Loan.EmployeeId in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public long EmployeeId {
            get {
                return this._EmployeeId;
            }
            set {
                if ((this._EmployeeId != value)) {
                    this.ReportPropertyChanging("EmployeeId");
                    this._EmployeeId = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("EmployeeId");
                }
            }
        }
        
        /// <summary>
        /// There are no comments for P:Belvovan.IE.BrightPay.Data.Loan.Description in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string Description {
            get {
                return this._Description;
            }
            set {
                if ((this._Description != value)) {
                    this.ReportPropertyChanging("Description");
                    // The second argument lets SetValidValue accept null, matching
                    // IsNullable=true, so a loan may have no description.
                    this._Description = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("Description");
                }
            }
        }
        
        /// <summary>
        /// There are no comments for P:Belvovan.IE.BrightPay.Data.Loan.IsHomeLoan in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public bool IsHomeLoan {
            get {
                return this._IsHomeLoan;
            }
            set {
                if ((this._IsHomeLoan != value)) {
                    this.ReportPropertyChanging("IsHomeLoan");
                    this._IsHomeLoan = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsHomeLoan");
                }
            }
        }
        
        /// <summary>
        /// There are no comments for P:Belvovan.IE.BrightPay.Data.Loan.Value in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public decimal Value {
            get {
                return this._Value;
            }
            set {
                if ((this._Value != value)) {
                    this.ReportPropertyChanging("Value");
                    this._Value = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Value");
                }
            }
        }
        
        /// <summary>
        /// There are no comments for P:Belvovan.IE.BrightPay.Data.Loan.StartingInterestRate in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public decimal StartingInterestRate {
            get {
                return this._StartingInterestRate;
            }
            set {
                if ((this._StartingInterestRate != value)) {
                    this.ReportPropertyChanging("StartingInterestRate");
                    this._StartingInterestRate = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("StartingInterestRate");
                }
            }
        }
        
        /// <summary>
        /// There are no comments for P:Belvovan.IE.BrightPay.Data.Loan.StartDate in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.DateTime> StartDate {
            get {
                return this._StartDate;
            }
            set {
                if ((this._StartDate != value)) {
                    this.ReportPropertyChanging("StartDate");
                    this._StartDate = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("StartDate");
                }
            }
        }
        
        /// <summary>
        /// There are no comments for P:Belvovan.IE.BrightPay.Data.Loan.EndDate in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.DateTime> EndDate {
            get {
                return this._EndDate;
            }
            set {
                if ((this._EndDate != value)) {
                    this.ReportPropertyChanging("EndDate");
                    this._EndDate = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("EndDate");
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "LoanLoanBenefit", "LoanBenefit")]
        public EntityCollection<LoanBenefit> Benefits {
            get {
                // No field holds the collection. Each read fetches the LoanLoanBenefit end from
                // the relationship manager, so rows linked from the benefit side appear here too.
                return ((EntityCollection<LoanBenefit>)(((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedCollection<LoanBenefit>("BrightPayModel.LoanLoanBenefit", "LoanBenefit")));
            }
            set {
                // A null assignment is ignored rather than clearing the relationship; the same
                // holds for EmployeeReference below.
                if ((value != null)) {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedCollection<LoanBenefit>("BrightPayModel.LoanLoanBenefit", "LoanBenefit", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeLoan", "Employee")]
        public Employee Employee {
            get {
                // Returns the reference's Value, which is null when no employee is related.
                // OnChanged relies on that null to stop early.
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeLoan", "Employee").Value;
            }
            set {
                ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeLoan", "Employee").Value = value;
            }
        }

        /// <summary>
        /// There are no comments for Employee in the schema.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<Employee> EmployeeReference {
            get {
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeLoan", "Employee");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<Employee>("BrightPayModel.EmployeeLoan", "Employee", value);
                }
            }
        }

        string IBenefitableItem.TypeName {
            get {
                // A fixed label. Unlike LoanBenefit's TypeName, it does not single out home loans.
                return "Loan";
            }
        }

        public Loan() {
        }

        public Loan(Employee employee) {
            Employee = employee;
        }

        public bool HasBenefitsInClosedPayslips() {
            // Returns true as soon as one benefit sits on a payslip whose IsOpen is false, and
            // false for an empty collection. Each benefit's Payslip must be loaded, since it is
            // read directly.
            return Benefits.Any(e => !e.Payslip.IsOpen);
        }

        public void OnChanged() {
            OnChanged(false);
        }

        public void OnChanged(bool disablePayslipCalculation) {
            var employee = Employee;
            // A loan with no employee has no payslips, so nothing is changed or calculated.
            if (employee == null) {
                return;
            }

            // Takes open payslips that either already carry a benefit for this loan or that the
            // loan is relevant to, so removals are visited as well as additions. Sorting by period
            // end date means a benefit created for one payslip is already in Benefits when the
            // next payslip looks up its predecessor. It also puts the earliest payslip first for
            // the final Calculate.
            var appliedToPayslips = employee.Payslips.Where(e => e.IsOpen && (IsAppliedTo(e) || this.IsRelevantTo(e)))
                .OrderBy(e => e.Period.EndDate).ToList();
            // With no matching payslip, the final recalculation is skipped as well.
            if (!appliedToPayslips.Any()) {
                return;
            }

            foreach (var payslip in appliedToPayslips) {
                // relevant with no benefit adds a row, and not relevant with a benefit deletes it.
                // The other two combinations leave the payslip as it is.
                var relevant = this.IsRelevantTo(payslip);

                var loanBenefit = Benefits.FirstOrDefault(e => e.PayslipId == payslip.Id);
                // The payslip's own flag is remembered, so a payslip that already had calculation
                // disabled stays disabled after this iteration.
                var isCalculationDisabled = payslip.IsCalculationDisabled;
                if (!isCalculationDisabled) {
                    payslip.IsCalculationDisabled = true;
                }
                if (relevant && loanBenefit == null) {
                    // Payslip is assigned last, after InterestRate. LoanBenefit.OnChanged
                    // therefore finds no Payslip, and setting the rate does not recalculate here.
                    loanBenefit = new LoanBenefit() {Loan = this};
                    var lastPayslip = payslip.PreviousPayslip;
                    // Example: a loan starts at 5 and its March benefit was later set to 4. An
                    // April payslip whose PreviousPayslip is March gets 4, while a payslip with no
                    // predecessor benefit gets 5.
                    var previousLoanBenefit = lastPayslip == null
                        ? null
                        : Benefits.FirstOrDefault(e => e.PayslipId == lastPayslip.Id);
                    if (previousLoanBenefit != null) {
                        loanBenefit.InterestRate = previousLoanBenefit.InterestRate;
                    }
                    else {
                        loanBenefit.InterestRate = StartingInterestRate;
                    }

                    loanBenefit.Payslip = payslip;
                }
                else if (!relevant && loanBenefit != null) {
                    // Only the benefit row is deleted through the employee's context; the payslip
                    // stays.
                    Employee.Context.DeleteObject(loanBenefit);
                }
                if (!isCalculationDisabled) {
                    payslip.IsCalculationDisabled = false;
                }
            }

            // Only the earliest affected payslip is calculated. Passing true leaves all of them
            // uncalculated after their benefits change.
            if (!disablePayslipCalculation) {
                appliedToPayslips.First().Calculate(false, false, false);
            }
        }

        public bool IsAppliedTo(Payslip payslip) {
            // Searches the payslip's own LoanBenefits by LoanId instead of walking Benefits.
            return payslip.LoanBenefits.Any(e => e.LoanId == Id);
        }

        public void Delete() {
            // ToList copies the collection first, because deleting a benefit removes it from the
            // live Benefits collection while it is being enumerated. Employee must be set, since
            // its Context does every delete.
            foreach (var benefit in Benefits.ToList()) {
                Employee.Context.DeleteObject(benefit);
            }
            Employee.Context.DeleteObject(this);
        }

        global::System.Data.Entity.EntityState IEntity.EntityState {
            get {
                // Exposes the state kept by the EntityObject base to code that works through
                // IEntity.
                return base.EntityState;
            }
        }
    }
}
