namespace Belvovan.UK.BrightPay.Data {
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using Belvovan.UK.Workings;
    using Belvovan.BrightPay.Cloud.Data;
    
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    public partial class Payslip : EntityObject, IAssessmentPayslip, IHasCollectionTracking, IStatement, IEntityWithContext, IEntityWithDepartmentAssociations, IEntity, IEntityWithDailyRate, IEntityWithHourlyRate, IBankPayment, IDirectorPayslip, IPayslip, IPayslipOrEmployee, IPrimaryReportRecordSource, IReportRecordSource, IEmployeeItem, IPayeeItem, ICloudPayslip {
        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal CumulativeSportingTestimonialPayments {
            get {
                return _CumulativeSportingTestimonialPayments;
            }
            set {
                if (_CumulativeSportingTestimonialPayments != value) {
                    OnCumulativeSportingTestimonialPaymentsChanging(value);
                    ReportPropertyChanging("CumulativeSportingTestimonialPayments");
                    _CumulativeSportingTestimonialPayments = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CumulativeSportingTestimonialPayments");
                    OnCumulativeSportingTestimonialPaymentsChanged();
                }
            }
        }
        private decimal _CumulativeSportingTestimonialPayments;
        partial void OnCumulativeSportingTestimonialPaymentsChanging(decimal value);
        partial void OnCumulativeSportingTestimonialPaymentsChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal CumulativeEmployerNIClass1aContribution {
            get {
                return _CumulativeEmployerNIClass1aContribution;
            }
            set {
                if (_CumulativeEmployerNIClass1aContribution != value) {
                    OnCumulativeEmployerNIClass1aContributionChanging(value);
                    ReportPropertyChanging("CumulativeEmployerNIClass1aContribution");
                    _CumulativeEmployerNIClass1aContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CumulativeEmployerNIClass1aContribution");
                    OnCumulativeEmployerNIClass1aContributionChanged();
                }
            }
        }
        private decimal _CumulativeEmployerNIClass1aContribution;
        partial void OnCumulativeEmployerNIClass1aContributionChanging(decimal value);
        partial void OnCumulativeEmployerNIClass1aContributionChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal CumulativeStudentLoanDeduction {
            get {
                return _CumulativeStudentLoanDeduction;
            }
            set {
                if (_CumulativeStudentLoanDeduction != value) {
                    OnCumulativeStudentLoanDeductionChanging(value);
                    ReportPropertyChanging("CumulativeStudentLoanDeduction");
                    _CumulativeStudentLoanDeduction = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CumulativeStudentLoanDeduction");
                    OnCumulativeStudentLoanDeductionChanged();
                }
            }
        }
        private decimal _CumulativeStudentLoanDeduction;
        partial void OnCumulativeStudentLoanDeductionChanging(decimal value);
        partial void OnCumulativeStudentLoanDeductionChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal CumulativePostgraduateLoanDeduction {
            get {
                return _CumulativePostgraduateLoanDeduction;
            }
            set {
                if (_CumulativePostgraduateLoanDeduction != value) {
                    OnCumulativePostgraduateLoanDeductionChanging(value);
                    ReportPropertyChanging("CumulativePostgraduateLoanDeduction");
                    _CumulativePostgraduateLoanDeduction = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CumulativePostgraduateLoanDeduction");
                    OnCumulativePostgraduateLoanDeductionChanged();
                }
            }
        }
        private decimal _CumulativePostgraduateLoanDeduction;
        partial void OnCumulativePostgraduateLoanDeductionChanging(decimal value);
        partial void OnCumulativePostgraduateLoanDeductionChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal CumulativeEmployeePensionablePay {
            get {
                return _CumulativeEmployeePensionablePay;
            }
            set {
                if (_CumulativeEmployeePensionablePay != value) {
                    OnCumulativeEmployeePensionablePayChanging(value);
                    ReportPropertyChanging("CumulativeEmployeePensionablePay");
                    _CumulativeEmployeePensionablePay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CumulativeEmployeePensionablePay");
                    OnCumulativeEmployeePensionablePayChanged();
                }
            }
        }
        private decimal _CumulativeEmployeePensionablePay;
        partial void OnCumulativeEmployeePensionablePayChanging(decimal value);
        partial void OnCumulativeEmployeePensionablePayChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal CumulativeEmployeeBeforeTaxPension {
            get {
                return _CumulativeEmployeeBeforeTaxPension;
            }
            set {
                if (_CumulativeEmployeeBeforeTaxPension != value) {
                    OnCumulativeEmployeeBeforeTaxPensionChanging(value);
                    ReportPropertyChanging("CumulativeEmployeeBeforeTaxPension");
                    _CumulativeEmployeeBeforeTaxPension = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CumulativeEmployeeBeforeTaxPension");
                    OnCumulativeEmployeeBeforeTaxPensionChanged();
                }
            }
        }
        private decimal _CumulativeEmployeeBeforeTaxPension;
        partial void OnCumulativeEmployeeBeforeTaxPensionChanging(decimal value);
        partial void OnCumulativeEmployeeBeforeTaxPensionChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal CumulativeEmployeePension {
            get {
                return _CumulativeEmployeePension;
            }
            set {
                if (_CumulativeEmployeePension != value) {
                    OnCumulativeEmployeePensionChanging(value);
                    ReportPropertyChanging("CumulativeEmployeePension");
                    _CumulativeEmployeePension = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CumulativeEmployeePension");
                    OnCumulativeEmployeePensionChanged();
                }
            }
        }
        private decimal _CumulativeEmployeePension;
        partial void OnCumulativeEmployeePensionChanging(decimal value);
        partial void OnCumulativeEmployeePensionChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal CumulativeEmployeeAdditionalVoluntaryPension {
            get {
                return _CumulativeEmployeeAdditionalVoluntaryPension;
            }
            set {
                if (_CumulativeEmployeeAdditionalVoluntaryPension != value) {
                    OnCumulativeEmployeeAdditionalVoluntaryPensionChanging(value);
                    ReportPropertyChanging("CumulativeEmployeeAdditionalVoluntaryPension");
                    _CumulativeEmployeeAdditionalVoluntaryPension = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CumulativeEmployeeAdditionalVoluntaryPension");
                    OnCumulativeEmployeeAdditionalVoluntaryPensionChanged();
                }
            }
        }
        private decimal _CumulativeEmployeeAdditionalVoluntaryPension;
        partial void OnCumulativeEmployeeAdditionalVoluntaryPensionChanging(decimal value);
        partial void OnCumulativeEmployeeAdditionalVoluntaryPensionChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal CumulativeEmployerPensionablePay {
            get {
                return _CumulativeEmployerPensionablePay;
            }
            set {
                if (_CumulativeEmployerPensionablePay != value) {
                    OnCumulativeEmployerPensionablePayChanging(value);
                    ReportPropertyChanging("CumulativeEmployerPensionablePay");
                    _CumulativeEmployerPensionablePay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CumulativeEmployerPensionablePay");
                    OnCumulativeEmployerPensionablePayChanged();
                }
            }
        }
        private decimal _CumulativeEmployerPensionablePay;
        partial void OnCumulativeEmployerPensionablePayChanging(decimal value);
        partial void OnCumulativeEmployerPensionablePayChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal CumulativeEmployerPension {
            get {
                return _CumulativeEmployerPension;
            }
            set {
                if (_CumulativeEmployerPension != value) {
                    OnCumulativeEmployerPensionChanging(value);
                    ReportPropertyChanging("CumulativeEmployerPension");
                    _CumulativeEmployerPension = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CumulativeEmployerPension");
                    OnCumulativeEmployerPensionChanged();
                }
            }
        }
        private decimal _CumulativeEmployerPension;
        partial void OnCumulativeEmployerPensionChanging(decimal value);
        partial void OnCumulativeEmployerPensionChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal CumulativeEmployerAdditionalVoluntaryPension {
            get {
                return _CumulativeEmployerAdditionalVoluntaryPension;
            }
            set {
                if (_CumulativeEmployerAdditionalVoluntaryPension != value) {
                    OnCumulativeEmployerAdditionalVoluntaryPensionChanging(value);
                    ReportPropertyChanging("CumulativeEmployerAdditionalVoluntaryPension");
                    _CumulativeEmployerAdditionalVoluntaryPension = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CumulativeEmployerAdditionalVoluntaryPension");
                    OnCumulativeEmployerAdditionalVoluntaryPensionChanged();
                }
            }
        }
        private decimal _CumulativeEmployerAdditionalVoluntaryPension;
        partial void OnCumulativeEmployerAdditionalVoluntaryPensionChanging(decimal value);
        partial void OnCumulativeEmployerAdditionalVoluntaryPensionChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal CumulativeNetPay {
            get {
                return _CumulativeNetPay;
            }
            set {
                if (_CumulativeNetPay != value) {
                    OnCumulativeNetPayChanging(value);
                    ReportPropertyChanging("CumulativeNetPay");
                    _CumulativeNetPay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CumulativeNetPay");
                    OnCumulativeNetPayChanged();
                }
            }
        }
        private decimal _CumulativeNetPay;
        partial void OnCumulativeNetPayChanging(decimal value);
        partial void OnCumulativeNetPayChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal CumulativePay {
            get {
                return _CumulativePay;
            }
            set {
                if (_CumulativePay != value) {
                    OnCumulativePayChanging(value);
                    ReportPropertyChanging("CumulativePay");
                    _CumulativePay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CumulativePay");
                    OnCumulativePayChanged();
                }
            }
        }
        private decimal _CumulativePay;
        partial void OnCumulativePayChanging(decimal value);
        partial void OnCumulativePayChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal CumulativeCostToEmployer {
            get {
                return _CumulativeCostToEmployer;
            }
            set {
                if (_CumulativeCostToEmployer != value) {
                    OnCumulativeCostToEmployerChanging(value);
                    ReportPropertyChanging("CumulativeCostToEmployer");
                    _CumulativeCostToEmployer = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CumulativeCostToEmployer");
                    OnCumulativeCostToEmployerChanged();
                }
            }
        }
        private decimal _CumulativeCostToEmployer;
        partial void OnCumulativeCostToEmployerChanging(decimal value);
        partial void OnCumulativeCostToEmployerChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsSspFinalised {
            get {
                return _IsSspFinalised;
            }
            set {
                if (_IsSspFinalised != value) {
                    OnIsSspFinalisedChanging(value);
                    ReportPropertyChanging("IsSspFinalised");
                    _IsSspFinalised = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsSspFinalised");
                    OnIsSspFinalisedChanged();
                }
            }
        }
        private bool _IsSspFinalised;
        partial void OnIsSspFinalisedChanging(bool value);
        partial void OnIsSspFinalisedChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal SspFromPreviousPeriods {
            get {
                return _SspFromPreviousPeriods;
            }
            set {
                if (_SspFromPreviousPeriods != value) {
                    OnSspFromPreviousPeriodsChanging(value);
                    ReportPropertyChanging("SspFromPreviousPeriods");
                    _SspFromPreviousPeriods = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SspFromPreviousPeriods");
                    OnSspFromPreviousPeriodsChanged();
                }
            }
        }
        private decimal _SspFromPreviousPeriods;
        partial void OnSspFromPreviousPeriodsChanging(decimal value);
        partial void OnSspFromPreviousPeriodsChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal NumberOfDaysAnnualLeaveTaken {
            get {
                return _NumberOfDaysAnnualLeaveTaken;
            }
            set {
                if (_NumberOfDaysAnnualLeaveTaken != value) {
                    OnNumberOfDaysAnnualLeaveTakenChanging(value);
                    ReportPropertyChanging("NumberOfDaysAnnualLeaveTaken");
                    _NumberOfDaysAnnualLeaveTaken = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfDaysAnnualLeaveTaken");
                    OnNumberOfDaysAnnualLeaveTakenChanged();
                }
            }
        }
        private decimal _NumberOfDaysAnnualLeaveTaken;
        partial void OnNumberOfDaysAnnualLeaveTakenChanging(decimal value);
        partial void OnNumberOfDaysAnnualLeaveTakenChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal NumberOfDaysAnnualLeaveRemaining {
            get {
                return _NumberOfDaysAnnualLeaveRemaining;
            }
            set {
                if (_NumberOfDaysAnnualLeaveRemaining != value) {
                    OnNumberOfDaysAnnualLeaveRemainingChanging(value);
                    ReportPropertyChanging("NumberOfDaysAnnualLeaveRemaining");
                    _NumberOfDaysAnnualLeaveRemaining = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfDaysAnnualLeaveRemaining");
                    OnNumberOfDaysAnnualLeaveRemainingChanged();
                }
            }
        }
        private decimal _NumberOfDaysAnnualLeaveRemaining;
        partial void OnNumberOfDaysAnnualLeaveRemainingChanging(decimal value);
        partial void OnNumberOfDaysAnnualLeaveRemainingChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal NumberOfDaysAnnualLeaveBooked {
            get {
                return _NumberOfDaysAnnualLeaveBooked;
            }
            set {
                if (_NumberOfDaysAnnualLeaveBooked != value) {
                    OnNumberOfDaysAnnualLeaveBookedChanging(value);
                    ReportPropertyChanging("NumberOfDaysAnnualLeaveBooked");
                    _NumberOfDaysAnnualLeaveBooked = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfDaysAnnualLeaveBooked");
                    OnNumberOfDaysAnnualLeaveBookedChanged();
                }
            }
        }
        private decimal _NumberOfDaysAnnualLeaveBooked;
        partial void OnNumberOfDaysAnnualLeaveBookedChanging(decimal value);
        partial void OnNumberOfDaysAnnualLeaveBookedChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal NumberOfHoursAnnualLeaveTaken {
            get {
                return _NumberOfHoursAnnualLeaveTaken;
            }
            set {
                if (_NumberOfHoursAnnualLeaveTaken != value) {
                    OnNumberOfHoursAnnualLeaveTakenChanging(value);
                    ReportPropertyChanging("NumberOfHoursAnnualLeaveTaken");
                    _NumberOfHoursAnnualLeaveTaken = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfHoursAnnualLeaveTaken");
                    OnNumberOfHoursAnnualLeaveTakenChanged();
                }
            }
        }
        private decimal _NumberOfHoursAnnualLeaveTaken;
        partial void OnNumberOfHoursAnnualLeaveTakenChanging(decimal value);
        partial void OnNumberOfHoursAnnualLeaveTakenChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal NumberOfHoursAnnualLeaveRemaining {
            get {
                return _NumberOfHoursAnnualLeaveRemaining;
            }
            set {
                if (_NumberOfHoursAnnualLeaveRemaining != value) {
                    OnNumberOfHoursAnnualLeaveRemainingChanging(value);
                    ReportPropertyChanging("NumberOfHoursAnnualLeaveRemaining");
                    _NumberOfHoursAnnualLeaveRemaining = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfHoursAnnualLeaveRemaining");
                    OnNumberOfHoursAnnualLeaveRemainingChanged();
                }
            }
        }
        private decimal _NumberOfHoursAnnualLeaveRemaining;
        partial void OnNumberOfHoursAnnualLeaveRemainingChanging(decimal value);
        partial void OnNumberOfHoursAnnualLeaveRemainingChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal NumberOfHoursAnnualLeaveBooked {
            get {
                return _NumberOfHoursAnnualLeaveBooked;
            }
            set {
                if (_NumberOfHoursAnnualLeaveBooked != value) {
                    OnNumberOfHoursAnnualLeaveBookedChanging(value);
                    ReportPropertyChanging("NumberOfHoursAnnualLeaveBooked");
                    _NumberOfHoursAnnualLeaveBooked = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfHoursAnnualLeaveBooked");
                    OnNumberOfHoursAnnualLeaveBookedChanged();
                }
            }
        }
        private decimal _NumberOfHoursAnnualLeaveBooked;
        partial void OnNumberOfHoursAnnualLeaveBookedChanging(decimal value);
        partial void OnNumberOfHoursAnnualLeaveBookedChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsAffectedByPreviousEmployment {
            get {
                return _IsAffectedByPreviousEmployment;
            }
            set {
                if (_IsAffectedByPreviousEmployment != value) {
                    OnIsAffectedByPreviousEmploymentChanging(value);
                    ReportPropertyChanging("IsAffectedByPreviousEmployment");
                    _IsAffectedByPreviousEmployment = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAffectedByPreviousEmployment");
                    OnIsAffectedByPreviousEmploymentChanged();
                }
            }
        }
        private bool _IsAffectedByPreviousEmployment;
        partial void OnIsAffectedByPreviousEmploymentChanging(bool value);
        partial void OnIsAffectedByPreviousEmploymentChanged();
        partial void OnIsAffectedByPreviousEmploymentChanged() {
            if (EntityState == EntityState.Detached) {
                return;
            }
            if (!IsAffectedByPreviousEmployment && !IsStarter) {
                PreviousEmploymentCumulativePay = decimal.Zero;
                PreviousEmploymentCumulativeTax = decimal.Zero;
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsDirector {
            get {
                return _IsDirector;
            }
            set {
                if (_IsDirector != value) {
                    OnIsDirectorChanging(value);
                    ReportPropertyChanging("IsDirector");
                    _IsDirector = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsDirector");
                    OnIsDirectorChanged();
                }
            }
        }
        private bool _IsDirector;
        partial void OnIsDirectorChanging(bool value);
        partial void OnIsDirectorChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsTreatedAsDirector {
            get {
                return _IsTreatedAsDirector;
            }
            set {
                if (_IsTreatedAsDirector != value) {
                    OnIsTreatedAsDirectorChanging(value);
                    ReportPropertyChanging("IsTreatedAsDirector");
                    _IsTreatedAsDirector = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsTreatedAsDirector");
                    OnIsTreatedAsDirectorChanged();
                }
            }
        }
        private bool _IsTreatedAsDirector;
        partial void OnIsTreatedAsDirectorChanging(bool value);
        partial void OnIsTreatedAsDirectorChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsUsedInCumulativeDirectorsNicCalculation {
            get {
                return _IsUsedInCumulativeDirectorsNicCalculation;
            }
            set {
                if (_IsUsedInCumulativeDirectorsNicCalculation != value) {
                    OnIsUsedInCumulativeDirectorsNicCalculationChanging(value);
                    ReportPropertyChanging("IsUsedInCumulativeDirectorsNicCalculation");
                    _IsUsedInCumulativeDirectorsNicCalculation = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsUsedInCumulativeDirectorsNicCalculation");
                    OnIsUsedInCumulativeDirectorsNicCalculationChanged();
                }
            }
        }
        private bool _IsUsedInCumulativeDirectorsNicCalculation;
        partial void OnIsUsedInCumulativeDirectorsNicCalculationChanging(bool value);
        partial void OnIsUsedInCumulativeDirectorsNicCalculationChanged();
        
        // <summary>
        // No Metadata Documentation available.
        // </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsOpen {
            get {
                return _IsOpen;
            }
            set {
                if (_IsOpen != value) {
                    OnIsOpenChanging(value);
                    ReportPropertyChanging("IsOpen");
                    _IsOpen = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsOpen");
                    OnIsOpenChanged();
                }
            }
        }
        private bool _IsOpen;
        partial void OnIsOpenChanging(bool value);
        partial void OnIsOpenChanged();
        partial void OnIsOpenChanged() {
            if (EntityState == EntityState.Detached) {
                return;
            }
            if (Period == null) {
                return;
            }
            IsOpenStateChanged = true;
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsScheduled {
            get {
                return _IsScheduled;
            }
            set {
                if (_IsScheduled != value) {
                    OnIsScheduledChanging(value);
                    ReportPropertyChanging("IsScheduled");
                    _IsScheduled = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsScheduled");
                    OnIsScheduledChanged();
                }
            }
        }
        private bool _IsScheduled;
        partial void OnIsScheduledChanging(bool value);
        partial void OnIsScheduledChanged();
        partial void OnIsScheduledChanged() {
            if (EntityState == EntityState.Detached) {
                return;
            }
            if (Period == null) {
                return;
            }
            IsOpenStateChanged = true;
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsAfterLeaving {
            get {
                return _IsAfterLeaving;
            }
            set {
                if (_IsAfterLeaving != value) {
                    OnIsAfterLeavingChanging(value);
                    ReportPropertyChanging("IsAfterLeaving");
                    _IsAfterLeaving = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAfterLeaving");
                    OnIsAfterLeavingChanged();
                }
            }
        }
        private bool _IsAfterLeaving;
        partial void OnIsAfterLeavingChanging(bool value);
        partial void OnIsAfterLeavingChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> PrePayingPeriodNumber {
            get {
                return _PrePayingPeriodNumber;
            }
            set {
                if (_PrePayingPeriodNumber != value) {
                    OnPrePayingPeriodNumberChanging(value);
                    ReportPropertyChanging("PrePayingPeriodNumber");
                    _PrePayingPeriodNumber = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PrePayingPeriodNumber");
                    OnPrePayingPeriodNumberChanged();
                }
            }
        }
        private Nullable<int> _PrePayingPeriodNumber;
        partial void OnPrePayingPeriodNumberChanging(global::System.Nullable<int> value);
        partial void OnPrePayingPeriodNumberChanged();
        partial void OnPrePayingPeriodNumberChanged() {
            if (EntityState == EntityState.Detached) {
                return;
            }
            if (Period == null) {
                return;
            }
            IsOpenStateChanged = true;
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> PreviouslyFinalisedToDate {
            get {
                return _PreviouslyFinalisedToDate;
            }
            set {
                if (_PreviouslyFinalisedToDate != value) {
                    OnPreviouslyFinalisedToDateChanging(value);
                    ReportPropertyChanging("PreviouslyFinalisedToDate");
                    _PreviouslyFinalisedToDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PreviouslyFinalisedToDate");
                    OnPreviouslyFinalisedToDateChanged();
                }
            }
        }
        private Nullable<DateTime> _PreviouslyFinalisedToDate;
        partial void OnPreviouslyFinalisedToDateChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnPreviouslyFinalisedToDateChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> LastUsedPayDate {
            get {
                return _LastUsedPayDate;
            }
            set {
                if (_LastUsedPayDate != value) {
                    OnLastUsedPayDateChanging(value);
                    ReportPropertyChanging("LastUsedPayDate");
                    _LastUsedPayDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("LastUsedPayDate");
                    OnLastUsedPayDateChanged();
                }
            }
        }
        private Nullable<DateTime> _LastUsedPayDate;
        partial void OnLastUsedPayDateChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnLastUsedPayDateChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> PayDate {
            get {
                return _PayDate;
            }
            set {
                if (_PayDate != value) {
                    OnPayDateChanging(value);
                    ReportPropertyChanging("PayDate");
                    _PayDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayDate");
                    OnPayDateChanged();
                }
            }
        }
        private Nullable<DateTime> _PayDate;
        partial void OnPayDateChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnPayDateChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> HmrcWeekNumber {
            get {
                return _HmrcWeekNumber;
            }
            set {
                if (_HmrcWeekNumber != value) {
                    OnHmrcWeekNumberChanging(value);
                    ReportPropertyChanging("HmrcWeekNumber");
                    _HmrcWeekNumber = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("HmrcWeekNumber");
                    OnHmrcWeekNumberChanged();
                }
            }
        }
        private Nullable<int> _HmrcWeekNumber;
        partial void OnHmrcWeekNumberChanging(global::System.Nullable<int> value);
        partial void OnHmrcWeekNumberChanged();

        #endregion
    }
}
