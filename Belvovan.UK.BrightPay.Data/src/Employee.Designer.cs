namespace Belvovan.UK.BrightPay.Data {
    /// <summary>
    /// There are no comments for Employee in the schema.
    /// </summary>
    public partial class Employee : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject, global::Belvovan.BrightPay.Cloud.Data.IEmployee, global::System.ComponentModel.INotifyPropertyChanging, global::System.ComponentModel.INotifyPropertyChanged, global::Belvovan.UK.BrightPay.Data.IHasCollectionTracking, global::Belvovan.UK.BrightPay.Data.INotifyAfterAdded, global::Belvovan.UK.BrightPay.Data.INotifyAfterDeleted, global::Belvovan.UK.BrightPay.Data.IPayslipOrEmployee, global::Belvovan.UK.BrightPay.Data.IEntityWithContext, global::Belvovan.UK.BrightPay.Data.IEntityWithDepartmentAssociations, global::Belvovan.UK.BrightPay.Data.IEntity, global::Belvovan.UK.BrightPay.Data.IEntityWithHourlyRate, global::Belvovan.UK.BrightPay.Data.IEntityWithDailyRate, global::Belvovan.UK.BrightPay.Data.IPayee, global::Belvovan.UK.BrightPay.Data.IBankPayee, global::Belvovan.UK.BrightPay.Data.IEntityWithHourlyRates, global::Belvovan.UK.BrightPay.Data.IEntityWithDailyRates, global::Belvovan.UK.BrightPay.Data.IReportItem, global::Belvovan.UK.BrightPay.Data.IOnAdding, global::Belvovan.UK.BrightPay.Data.IOnSaving, global::Belvovan.UK.BrightPay.Data.IOnReverting, global::Belvovan.Utilities.IWithAttributes, global::Belvovan.Utilities.Importing.IUpdateableImportable, global::Belvovan.Utilities.Importing.IImportable, global::Belvovan.Utilities.Exporting.IOnExporting, global::Belvovan.Utilities.Exporting.IOnExported, global::Belvovan.UK.BrightPay.Data.IEmailRecipient {
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal StartingCumulativeStatutoryParentalBereavementPay
        {
            get
            {
                return _StartingCumulativeStatutoryParentalBereavementPay;
            }
            set
            {
                if (_StartingCumulativeStatutoryParentalBereavementPay != value)
                {
                    this.ReportPropertyChanging("StartingCumulativeStatutoryParentalBereavementPay");
                    _StartingCumulativeStatutoryParentalBereavementPay = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("StartingCumulativeStatutoryParentalBereavementPay");
                }
            }
        }
        private decimal _StartingCumulativeStatutoryParentalBereavementPay;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal StartingCumulativeStatutoryNeonatalCarePay
        {
            get
            {
                return _StartingCumulativeStatutoryNeonatalCarePay;
            }
            set
            {
                if (_StartingCumulativeStatutoryNeonatalCarePay != value)
                {
                    this.ReportPropertyChanging("StartingCumulativeStatutoryNeonatalCarePay");
                    _StartingCumulativeStatutoryNeonatalCarePay = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("StartingCumulativeStatutoryNeonatalCarePay");
                }
            }
        }
        private decimal _StartingCumulativeStatutoryNeonatalCarePay;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal StartingCumulativeGrossPay
        {
            get
            {
                return _StartingCumulativeGrossPay;
            }
            set
            {
                if (_StartingCumulativeGrossPay != value)
                {
                    this.ReportPropertyChanging("StartingCumulativeGrossPay");
                    _StartingCumulativeGrossPay = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("StartingCumulativeGrossPay");
                }
            }
        }
        private decimal _StartingCumulativeGrossPay;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal StartingCumulativeFreePay
        {
            get
            {
                return _StartingCumulativeFreePay;
            }
            set
            {
                if (_StartingCumulativeFreePay != value)
                {
                    this.ReportPropertyChanging("StartingCumulativeFreePay");
                    _StartingCumulativeFreePay = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("StartingCumulativeFreePay");
                }
            }
        }
        private decimal _StartingCumulativeFreePay;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal StartingCumulativeTaxablePay
        {
            get
            {
                return _StartingCumulativeTaxablePay;
            }
            set
            {
                if (_StartingCumulativeTaxablePay != value)
                {
                    this.ReportPropertyChanging("StartingCumulativeTaxablePay");
                    _StartingCumulativeTaxablePay = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("StartingCumulativeTaxablePay");
                }
            }
        }
        private decimal _StartingCumulativeTaxablePay;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal StartingCumulativeTax
        {
            get
            {
                return _StartingCumulativeTax;
            }
            set
            {
                if (_StartingCumulativeTax != value)
                {
                    this.ReportPropertyChanging("StartingCumulativeTax");
                    _StartingCumulativeTax = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("StartingCumulativeTax");
                }
            }
        }
        private decimal _StartingCumulativeTax;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal StartingCumulativeTerminationAwards
        {
            get
            {
                return _StartingCumulativeTerminationAwards;
            }
            set
            {
                if (_StartingCumulativeTerminationAwards != value)
                {
                    this.ReportPropertyChanging("StartingCumulativeTerminationAwards");
                    _StartingCumulativeTerminationAwards = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("StartingCumulativeTerminationAwards");
                }
            }
        }
        private decimal _StartingCumulativeTerminationAwards;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal StartingCumulativeSportingTestimonialPayments
        {
            get
            {
                return _StartingCumulativeSportingTestimonialPayments;
            }
            set
            {
                if (_StartingCumulativeSportingTestimonialPayments != value)
                {
                    this.ReportPropertyChanging("StartingCumulativeSportingTestimonialPayments");
                    _StartingCumulativeSportingTestimonialPayments = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("StartingCumulativeSportingTestimonialPayments");
                }
            }
        }
        private decimal _StartingCumulativeSportingTestimonialPayments;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal StartingCumulativeEmployerNIClass1aContribution
        {
            get
            {
                return _StartingCumulativeEmployerNIClass1aContribution;
            }
            set
            {
                if (_StartingCumulativeEmployerNIClass1aContribution != value)
                {
                    this.ReportPropertyChanging("StartingCumulativeEmployerNIClass1aContribution");
                    _StartingCumulativeEmployerNIClass1aContribution = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("StartingCumulativeEmployerNIClass1aContribution");
                }
            }
        }
        private decimal _StartingCumulativeEmployerNIClass1aContribution;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal StartingCumulativeStudentLoanDeduction
        {
            get
            {
                return _StartingCumulativeStudentLoanDeduction;
            }
            set
            {
                if (_StartingCumulativeStudentLoanDeduction != value)
                {
                    this.ReportPropertyChanging("StartingCumulativeStudentLoanDeduction");
                    _StartingCumulativeStudentLoanDeduction = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("StartingCumulativeStudentLoanDeduction");
                }
            }
        }
        private decimal _StartingCumulativeStudentLoanDeduction;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal StartingCumulativePostgraduateLoanDeduction
        {
            get
            {
                return _StartingCumulativePostgraduateLoanDeduction;
            }
            set
            {
                if (_StartingCumulativePostgraduateLoanDeduction != value)
                {
                    this.ReportPropertyChanging("StartingCumulativePostgraduateLoanDeduction");
                    _StartingCumulativePostgraduateLoanDeduction = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("StartingCumulativePostgraduateLoanDeduction");
                }
            }
        }
        private decimal _StartingCumulativePostgraduateLoanDeduction;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal StartingCumulativeEmployeePensionablePay
        {
            get
            {
                return _StartingCumulativeEmployeePensionablePay;
            }
            set
            {
                if (_StartingCumulativeEmployeePensionablePay != value)
                {
                    this.ReportPropertyChanging("StartingCumulativeEmployeePensionablePay");
                    _StartingCumulativeEmployeePensionablePay = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("StartingCumulativeEmployeePensionablePay");
                }
            }
        }
        private decimal _StartingCumulativeEmployeePensionablePay;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal StartingCumulativeEmployeePension
        {
            get
            {
                return _StartingCumulativeEmployeePension;
            }
            set
            {
                if (_StartingCumulativeEmployeePension != value)
                {
                    this.ReportPropertyChanging("StartingCumulativeEmployeePension");
                    _StartingCumulativeEmployeePension = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("StartingCumulativeEmployeePension");
                }
            }
        }
        private decimal _StartingCumulativeEmployeePension;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal StartingCumulativeEmployeeAdditionalVoluntaryPension
        {
            get
            {
                return _StartingCumulativeEmployeeAdditionalVoluntaryPension;
            }
            set
            {
                if (_StartingCumulativeEmployeeAdditionalVoluntaryPension != value)
                {
                    this.ReportPropertyChanging("StartingCumulativeEmployeeAdditionalVoluntaryPension");
                    _StartingCumulativeEmployeeAdditionalVoluntaryPension = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("StartingCumulativeEmployeeAdditionalVoluntaryPension");
                }
            }
        }
        private decimal _StartingCumulativeEmployeeAdditionalVoluntaryPension;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal StartingCumulativeEmployerPensionablePay
        {
            get
            {
                return _StartingCumulativeEmployerPensionablePay;
            }
            set
            {
                if (_StartingCumulativeEmployerPensionablePay != value)
                {
                    this.ReportPropertyChanging("StartingCumulativeEmployerPensionablePay");
                    _StartingCumulativeEmployerPensionablePay = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("StartingCumulativeEmployerPensionablePay");
                }
            }
        }
        private decimal _StartingCumulativeEmployerPensionablePay;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal StartingCumulativeEmployerPension
        {
            get
            {
                return _StartingCumulativeEmployerPension;
            }
            set
            {
                if (_StartingCumulativeEmployerPension != value)
                {
                    this.ReportPropertyChanging("StartingCumulativeEmployerPension");
                    _StartingCumulativeEmployerPension = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("StartingCumulativeEmployerPension");
                }
            }
        }
        private decimal _StartingCumulativeEmployerPension;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal StartingCumulativeEmployerAdditionalVoluntaryPension
        {
            get
            {
                return _StartingCumulativeEmployerAdditionalVoluntaryPension;
            }
            set
            {
                if (_StartingCumulativeEmployerAdditionalVoluntaryPension != value)
                {
                    this.ReportPropertyChanging("StartingCumulativeEmployerAdditionalVoluntaryPension");
                    _StartingCumulativeEmployerAdditionalVoluntaryPension = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("StartingCumulativeEmployerAdditionalVoluntaryPension");
                }
            }
        }
        private decimal _StartingCumulativeEmployerAdditionalVoluntaryPension;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal StartingCumulativeNetPay
        {
            get
            {
                return _StartingCumulativeNetPay;
            }
            set
            {
                if (_StartingCumulativeNetPay != value)
                {
                    this.ReportPropertyChanging("StartingCumulativeNetPay");
                    _StartingCumulativeNetPay = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("StartingCumulativeNetPay");
                }
            }
        }
        private decimal _StartingCumulativeNetPay;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal StartingCumulativePay
        {
            get
            {
                return _StartingCumulativePay;
            }
            set
            {
                if (_StartingCumulativePay != value)
                {
                    this.ReportPropertyChanging("StartingCumulativePay");
                    _StartingCumulativePay = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("StartingCumulativePay");
                }
            }
        }
        private decimal _StartingCumulativePay;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal StartingCumulativeCostToEmployer
        {
            get
            {
                return _StartingCumulativeCostToEmployer;
            }
            set
            {
                if (_StartingCumulativeCostToEmployer != value)
                {
                    this.ReportPropertyChanging("StartingCumulativeCostToEmployer");
                    _StartingCumulativeCostToEmployer = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("StartingCumulativeCostToEmployer");
                }
            }
        }
        private decimal _StartingCumulativeCostToEmployer;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal P14_Ssp
        {
            get
            {
                return _P14_Ssp;
            }
            set
            {
                if (_P14_Ssp != value)
                {
                    this.ReportPropertyChanging("P14_Ssp");
                    _P14_Ssp = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("P14_Ssp");
                }
            }
        }
        private decimal _P14_Ssp;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal P14_Smp
        {
            get
            {
                return _P14_Smp;
            }
            set
            {
                if (_P14_Smp != value)
                {
                    this.ReportPropertyChanging("P14_Smp");
                    _P14_Smp = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("P14_Smp");
                }
            }
        }
        private decimal _P14_Smp;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal P14_Spp
        {
            get
            {
                return _P14_Spp;
            }
            set
            {
                if (_P14_Spp != value)
                {
                    this.ReportPropertyChanging("P14_Spp");
                    _P14_Spp = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("P14_Spp");
                }
            }
        }
        private decimal _P14_Spp;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal P14_Sap
        {
            get
            {
                return _P14_Sap;
            }
            set
            {
                if (_P14_Sap != value)
                {
                    this.ReportPropertyChanging("P14_Sap");
                    _P14_Sap = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("P14_Sap");
                }
            }
        }
        private decimal _P14_Sap;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal P14_Shpp
        {
            get
            {
                return _P14_Shpp;
            }
            set
            {
                if (_P14_Shpp != value)
                {
                    this.ReportPropertyChanging("P14_Shpp");
                    _P14_Shpp = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("P14_Shpp");
                }
            }
        }
        private decimal _P14_Shpp;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal P14_Spbp
        {
            get
            {
                return _P14_Spbp;
            }
            set
            {
                if (_P14_Spbp != value)
                {
                    this.ReportPropertyChanging("P14_Spbp");
                    _P14_Spbp = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("P14_Spbp");
                }
            }
        }
        private decimal _P14_Spbp;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal P14_Sncp
        {
            get
            {
                return _P14_Sncp;
            }
            set
            {
                if (_P14_Sncp != value)
                {
                    this.ReportPropertyChanging("P14_Sncp");
                    _P14_Sncp = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("P14_Sncp");
                }
            }
        }
        private decimal _P14_Sncp;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal P14_TaxablePay
        {
            get
            {
                return _P14_TaxablePay;
            }
            set
            {
                if (_P14_TaxablePay != value)
                {
                    this.ReportPropertyChanging("P14_TaxablePay");
                    _P14_TaxablePay = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("P14_TaxablePay");
                }
            }
        }
        private decimal _P14_TaxablePay;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal P14_Tax
        {
            get
            {
                return _P14_Tax;
            }
            set
            {
                if (_P14_Tax != value)
                {
                    this.ReportPropertyChanging("P14_Tax");
                    _P14_Tax = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("P14_Tax");
                }
            }
        }
        private decimal _P14_Tax;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal P14_TotalNICs
        {
            get
            {
                return _P14_TotalNICs;
            }
            set
            {
                if (_P14_TotalNICs != value)
                {
                    this.ReportPropertyChanging("P14_TotalNICs");
                    _P14_TotalNICs = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("P14_TotalNICs");
                }
            }
        }
        private decimal _P14_TotalNICs;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal P14_StudentLoan
        {
            get
            {
                return _P14_StudentLoan;
            }
            set
            {
                if (_P14_StudentLoan != value)
                {
                    this.ReportPropertyChanging("P14_StudentLoan");
                    _P14_StudentLoan = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("P14_StudentLoan");
                }
            }
        }
        private decimal _P14_StudentLoan;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal P14_PostgraduateLoan
        {
            get
            {
                return _P14_PostgraduateLoan;
            }
            set
            {
                if (_P14_PostgraduateLoan != value)
                {
                    this.ReportPropertyChanging("P14_PostgraduateLoan");
                    _P14_PostgraduateLoan = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("P14_PostgraduateLoan");
                }
            }
        }
        private decimal _P14_PostgraduateLoan;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsStarterInArrears
        {
            get
            {
                return _IsStarterInArrears;
            }
            set
            {
                if (_IsStarterInArrears != value)
                {
                    this.ReportPropertyChanging("IsStarterInArrears");
                    _IsStarterInArrears = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsStarterInArrears");
                    this.OnIsStarterInArrearsChanged();
                }
            }
        }
        private bool _IsStarterInArrears;
        partial void OnIsStarterInArrearsChanged();
        partial void OnIsStarterInArrearsChanged()
        {
            if (this.EntityState == global::System.Data.Entity.EntityState.Detached)
            {
                return;
            }
            this.UpdateIsStarter();
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsStarter
        {
            get
            {
                return _IsStarter;
            }
            set
            {
                if (_IsStarter != value)
                {
                    this.ReportPropertyChanging("IsStarter");
                    _IsStarter = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsStarter");
                }
            }
        }
        private bool _IsStarter;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsStarterDetailsSent
        {
            get
            {
                return _IsStarterDetailsSent;
            }
            set
            {
                if (_IsStarterDetailsSent != value)
                {
                    this.ReportPropertyChanging("IsStarterDetailsSent");
                    _IsStarterDetailsSent = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsStarterDetailsSent");
                }
            }
        }
        private bool _IsStarterDetailsSent;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsLeaver
        {
            get
            {
                return _IsLeaver;
            }
            set
            {
                if (_IsLeaver != value)
                {
                    this.ReportPropertyChanging("IsLeaver");
                    _IsLeaver = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsLeaver");
                }
            }
        }
        private bool _IsLeaver;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsLeaverDetailsSent
        {
            get
            {
                return _IsLeaverDetailsSent;
            }
            set
            {
                if (_IsLeaverDetailsSent != value)
                {
                    this.ReportPropertyChanging("IsLeaverDetailsSent");
                    _IsLeaverDetailsSent = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsLeaverDetailsSent");
                }
            }
        }
        private bool _IsLeaverDetailsSent;
    }
}
