using System;
using System.Linq;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using Belvovan.BrightPay.Cloud.Client.Models;
using Belvovan.BrightPay.Cloud.Data;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The Employee entity of the BrightPayModel: its key, identity, name and address properties,
    /// which the other partials of Employee read, and the members of IEmployee.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "Employee")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class Employee : IEntityWithContext, IEntityWithDepartmentAssociations
    {
        #region Primitive Properties

        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string Guid
        {
            get
            {
                return _Guid;
            }
            set
            {
                if (_Guid != value)
                {
                    ReportPropertyChanging("Guid");
                    _Guid = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Guid");
                }
            }
        }
        private string _Guid;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Title
        {
            get
            {
                return _Title;
            }
            set
            {
                if (_Title != value)
                {
                    ReportPropertyChanging("Title");
                    _Title = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Title");
                }
            }
        }
        private string _Title;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? DateOfBirth
        {
            get
            {
                return _DateOfBirth;
            }
            set
            {
                if (_DateOfBirth != value)
                {
                    ReportPropertyChanging("DateOfBirth");
                    _DateOfBirth = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DateOfBirth");
                }
            }
        }
        private DateTime? _DateOfBirth;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? StartDate
        {
            get
            {
                return _StartDate;
            }
            set
            {
                if (_StartDate != value)
                {
                    ReportPropertyChanging("StartDate");
                    _StartDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartDate");
                }
            }
        }
        private DateTime? _StartDate;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? LeaveDate
        {
            get
            {
                return _LeaveDate;
            }
            set
            {
                if (_LeaveDate != value)
                {
                    ReportPropertyChanging("LeaveDate");
                    _LeaveDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("LeaveDate");
                }
            }
        }
        private DateTime? _LeaveDate;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string AddressLine1
        {
            get
            {
                return _AddressLine1;
            }
            set
            {
                if (_AddressLine1 != value)
                {
                    ReportPropertyChanging("AddressLine1");
                    _AddressLine1 = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AddressLine1");
                }
            }
        }
        private string _AddressLine1;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string AddressLine2
        {
            get
            {
                return _AddressLine2;
            }
            set
            {
                if (_AddressLine2 != value)
                {
                    ReportPropertyChanging("AddressLine2");
                    _AddressLine2 = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AddressLine2");
                }
            }
        }
        private string _AddressLine2;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string AddressLine3
        {
            get
            {
                return _AddressLine3;
            }
            set
            {
                if (_AddressLine3 != value)
                {
                    ReportPropertyChanging("AddressLine3");
                    _AddressLine3 = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AddressLine3");
                }
            }
        }
        private string _AddressLine3;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string AddressLine4
        {
            get
            {
                return _AddressLine4;
            }
            set
            {
                if (_AddressLine4 != value)
                {
                    ReportPropertyChanging("AddressLine4");
                    _AddressLine4 = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AddressLine4");
                }
            }
        }
        private string _AddressLine4;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PostCode
        {
            get
            {
                return _PostCode;
            }
            set
            {
                if (_PostCode != value)
                {
                    ReportPropertyChanging("PostCode");
                    _PostCode = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PostCode");
                }
            }
        }
        private string _PostCode;

        /// <summary>
        /// The country of residence as its number (the data file holds Country).
        /// </summary>
        public int CountryId
        {
            get { return (int)Country; }
            set { Country = (Country)value; }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Nationality
        {
            get
            {
                return _Nationality;
            }
            set
            {
                if (_Nationality != value)
                {
                    ReportPropertyChanging("Nationality");
                    _Nationality = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Nationality");
                }
            }
        }
        private string _Nationality;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string EmailAddress
        {
            get
            {
                return _EmailAddress;
            }
            set
            {
                if (_EmailAddress != value)
                {
                    ReportPropertyChanging("EmailAddress");
                    _EmailAddress = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("EmailAddress");
                }
            }
        }
        private string _EmailAddress;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string TaxCode
        {
            get
            {
                return _TaxCode;
            }
            set
            {
                if (_TaxCode != value)
                {
                    ReportPropertyChanging("TaxCode");
                    _TaxCode = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("TaxCode");
                }
            }
        }
        private string _TaxCode;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public long? PeriodTypeId
        {
            get
            {
                return _PeriodTypeId;
            }
            set
            {
                if (_PeriodTypeId != value)
                {
                    ReportPropertyChanging("PeriodTypeId");
                    _PeriodTypeId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PeriodTypeId");
                }
            }
        }
        private long? _PeriodTypeId;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public decimal? PeriodRate
        {
            get
            {
                return _PeriodRate;
            }
            set
            {
                if (_PeriodRate != value)
                {
                    ReportPropertyChanging("PeriodRate");
                    _PeriodRate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PeriodRate");
                }
            }
        }
        private decimal? _PeriodRate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public decimal? AnnualRate
        {
            get
            {
                return _AnnualRate;
            }
            set
            {
                if (_AnnualRate != value)
                {
                    ReportPropertyChanging("AnnualRate");
                    _AnnualRate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AnnualRate");
                }
            }
        }
        private decimal? _AnnualRate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public MaritalStatus MaritalStatus
        {
            get
            {
                return _MaritalStatus;
            }
            set
            {
                if (_MaritalStatus != value)
                {
                    ReportPropertyChanging("MaritalStatus");
                    _MaritalStatus = value;
                    ReportPropertyChanged("MaritalStatus");
                }
            }
        }
        private MaritalStatus _MaritalStatus;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public StarterDeclaration? StarterDeclaration
        {
            get
            {
                return _StarterDeclaration;
            }
            set
            {
                if (_StarterDeclaration != value)
                {
                    ReportPropertyChanging("StarterDeclaration");
                    _StarterDeclaration = value;
                    ReportPropertyChanged("StarterDeclaration");
                }
            }
        }
        private StarterDeclaration? _StarterDeclaration;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public PaymentCalculationMethod PaymentCalculationMethod
        {
            get
            {
                return _PaymentCalculationMethod;
            }
            set
            {
                if (_PaymentCalculationMethod != value)
                {
                    ReportPropertyChanging("PaymentCalculationMethod");
                    _PaymentCalculationMethod = value;
                    ReportPropertyChanged("PaymentCalculationMethod");
                }
            }
        }
        private PaymentCalculationMethod _PaymentCalculationMethod;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public int LeaveYearStartDay
        {
            get
            {
                return _LeaveYearStartDay;
            }
            set
            {
                if (_LeaveYearStartDay != value)
                {
                    ReportPropertyChanging("LeaveYearStartDay");
                    _LeaveYearStartDay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("LeaveYearStartDay");
                }
            }
        }
        private int _LeaveYearStartDay;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public AnnualLeaveEntitlementCalculationMethod AnnualLeaveEntitlementCalculationMethod
        {
            get
            {
                return _AnnualLeaveEntitlementCalculationMethod;
            }
            set
            {
                if (_AnnualLeaveEntitlementCalculationMethod != value)
                {
                    ReportPropertyChanging("AnnualLeaveEntitlementCalculationMethod");
                    _AnnualLeaveEntitlementCalculationMethod = value;
                    ReportPropertyChanged("AnnualLeaveEntitlementCalculationMethod");
                }
            }
        }
        private AnnualLeaveEntitlementCalculationMethod _AnnualLeaveEntitlementCalculationMethod;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsMondayWorked
        {
            get
            {
                return _IsMondayWorked;
            }
            set
            {
                if (_IsMondayWorked != value)
                {
                    ReportPropertyChanging("IsMondayWorked");
                    _IsMondayWorked = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsMondayWorked");
                }
            }
        }
        private bool _IsMondayWorked;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsTuesdayWorked
        {
            get
            {
                return _IsTuesdayWorked;
            }
            set
            {
                if (_IsTuesdayWorked != value)
                {
                    ReportPropertyChanging("IsTuesdayWorked");
                    _IsTuesdayWorked = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsTuesdayWorked");
                }
            }
        }
        private bool _IsTuesdayWorked;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsWednesdayWorked
        {
            get
            {
                return _IsWednesdayWorked;
            }
            set
            {
                if (_IsWednesdayWorked != value)
                {
                    ReportPropertyChanging("IsWednesdayWorked");
                    _IsWednesdayWorked = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsWednesdayWorked");
                }
            }
        }
        private bool _IsWednesdayWorked;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsThursdayWorked
        {
            get
            {
                return _IsThursdayWorked;
            }
            set
            {
                if (_IsThursdayWorked != value)
                {
                    ReportPropertyChanging("IsThursdayWorked");
                    _IsThursdayWorked = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsThursdayWorked");
                }
            }
        }
        private bool _IsThursdayWorked;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsFridayWorked
        {
            get
            {
                return _IsFridayWorked;
            }
            set
            {
                if (_IsFridayWorked != value)
                {
                    ReportPropertyChanging("IsFridayWorked");
                    _IsFridayWorked = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsFridayWorked");
                }
            }
        }
        private bool _IsFridayWorked;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsSaturdayWorked
        {
            get
            {
                return _IsSaturdayWorked;
            }
            set
            {
                if (_IsSaturdayWorked != value)
                {
                    ReportPropertyChanging("IsSaturdayWorked");
                    _IsSaturdayWorked = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsSaturdayWorked");
                }
            }
        }
        private bool _IsSaturdayWorked;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsSundayWorked
        {
            get
            {
                return _IsSundayWorked;
            }
            set
            {
                if (_IsSundayWorked != value)
                {
                    ReportPropertyChanging("IsSundayWorked");
                    _IsSundayWorked = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsSundayWorked");
                }
            }
        }
        private bool _IsSundayWorked;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal PreviousEmploymentCumulativePay
        {
            get
            {
                return _PreviousEmploymentCumulativePay;
            }
            set
            {
                if (_PreviousEmploymentCumulativePay != value)
                {
                    ReportPropertyChanging("PreviousEmploymentCumulativePay");
                    _PreviousEmploymentCumulativePay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PreviousEmploymentCumulativePay");
                }
            }
        }
        private decimal _PreviousEmploymentCumulativePay;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal PreviousEmploymentCumulativeTax
        {
            get
            {
                return _PreviousEmploymentCumulativeTax;
            }
            set
            {
                if (_PreviousEmploymentCumulativeTax != value)
                {
                    ReportPropertyChanging("PreviousEmploymentCumulativeTax");
                    _PreviousEmploymentCumulativeTax = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PreviousEmploymentCumulativeTax");
                }
            }
        }
        private decimal _PreviousEmploymentCumulativeTax;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? ActualDirectorStartDate
        {
            get
            {
                return _ActualDirectorStartDate;
            }
            set
            {
                if (_ActualDirectorStartDate != value)
                {
                    ReportPropertyChanging("ActualDirectorStartDate");
                    _ActualDirectorStartDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ActualDirectorStartDate");
                }
            }
        }
        private DateTime? _ActualDirectorStartDate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public MinimumWageProfile MinimumWageProfile
        {
            get
            {
                return _MinimumWageProfile;
            }
            set
            {
                if (_MinimumWageProfile != value)
                {
                    ReportPropertyChanging("MinimumWageProfile");
                    _MinimumWageProfile = value;
                    ReportPropertyChanged("MinimumWageProfile");
                }
            }
        }
        private MinimumWageProfile _MinimumWageProfile;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsUsingAlternateDirectorNICalculation
        {
            get
            {
                return _IsUsingAlternateDirectorNICalculation;
            }
            set
            {
                if (_IsUsingAlternateDirectorNICalculation != value)
                {
                    ReportPropertyChanging("IsUsingAlternateDirectorNICalculation");
                    _IsUsingAlternateDirectorNICalculation = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsUsingAlternateDirectorNICalculation");
                }
            }
        }
        private bool _IsUsingAlternateDirectorNICalculation;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string ImportedPayslipData
        {
            get
            {
                return _ImportedPayslipData;
            }
            set
            {
                if (_ImportedPayslipData != value)
                {
                    ReportPropertyChanging("ImportedPayslipData");
                    _ImportedPayslipData = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ImportedPayslipData");
                }
            }
        }
        private string _ImportedPayslipData;

        #endregion

        #region Navigation Properties

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.Xml.Serialization.SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeEmployeeDepartmentAssociation", "EmployeeDepartmentAssociation")]
        public EntityCollection<EmployeeDepartmentAssociation> DepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<EmployeeDepartmentAssociation>("BrightPayModel.EmployeeEmployeeDepartmentAssociation", "EmployeeDepartmentAssociation");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<EmployeeDepartmentAssociation>("BrightPayModel.EmployeeEmployeeDepartmentAssociation", "EmployeeDepartmentAssociation", value);
                }
            }
        }

        global::System.Collections.Generic.IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations => DepartmentAssociations;


        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.Xml.Serialization.SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeBenefit", "Benefit")]
        public EntityCollection<Benefit> Benefits
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Benefit>("BrightPayModel.EmployeeBenefit", "Benefit");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Benefit>("BrightPayModel.EmployeeBenefit", "Benefit", value);
                }
            }
        }


        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.Xml.Serialization.SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeNeonatalCareLeave", "NeonatalCareLeave")]
        public EntityCollection<NeonatalCareLeave> NeonatalCareLeaves
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<NeonatalCareLeave>("BrightPayModel.EmployeeNeonatalCareLeave", "NeonatalCareLeave");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<NeonatalCareLeave>("BrightPayModel.EmployeeNeonatalCareLeave", "NeonatalCareLeave", value);
                }
            }
        }


        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.Xml.Serialization.SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeParentalBereavementLeave", "ParentalBereavementLeave")]
        public EntityCollection<ParentalBereavementLeave> ParentalBereavementLeaves
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ParentalBereavementLeave>("BrightPayModel.EmployeeParentalBereavementLeave", "ParentalBereavementLeave");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ParentalBereavementLeave>("BrightPayModel.EmployeeParentalBereavementLeave", "ParentalBereavementLeave", value);
                }
            }
        }

        #endregion

        #region Backing fields of the properties in Employee.cs

        private global::Belvovan.UK.BrightPay.Data.HoursWorkedStatus _HoursWorkedStatus;
        private string _WorkplacePostcode;
        private bool _IsIrregularPaymentPattern;
        private bool _IsNonIndividual;
        private bool _IsFlexibleDrawdown;
        private bool _IsFlexiblyAccessingPensionRights;
        private bool _IsPensionDeathBenefit;
        private bool _IsSeriousIllHealthLumpSum;
        private bool _IsPensionCommencementExcessLumpSum;
        private bool _IsStandAloneLumpSum;
        private decimal _FlexibleDrawdownTaxablePayment;
        private decimal _FlexibleDrawdownNonTaxablePayment;
        private bool _IsTrivialCommutationPayment;
        private decimal _TrivialCommutationPaymentA;
        private decimal _TrivialCommutationPaymentB;
        private decimal _TrivialCommutationPaymentC;
        private string _FpsPayrollId;
        private string _LastUsedFpsPayrollId;
        private global::Belvovan.UK.BrightPay.Data.FpsPayrollIdChange _FpsPayrollIdChange;
        private string _OldFpsPayrollId;
        private string _FpsPaymentFrequency;
        private string _JobTitle;
        private string _StartingSalary;
        private string _EmploymentArrangements;
        private Nullable<global::System.DateTime> _NextReviewDate;
        private string _DocumentPassword;
        private string _MedicalInformation;
        private string _Notes;
        private bool _CloudIsSelfServiceEnabled;
        private bool _CloudIsConfidential;
        private decimal _StartingCumulativeBenefitsCashEquivalent;
        private decimal _StartingCumulativeStatutorySickPay;
        private decimal _StartingCumulativeStatutoryMaternityPay;
        private decimal _StartingCumulativeStatutoryPaternityPay;
        private decimal _StartingCumulativeStatutoryAdoptionPay;
        private decimal _StartingCumulativeStatutorySharedParentalPay;

        #endregion

        [global::System.Xml.Serialization.XmlIgnore]
        public Entities Context { get; set; }

        public string FullName => string.Join(" ", new[] { Name, MiddleName, Surname }).Replace("  ", " ").Trim();

        /// <summary>
        /// A new employee gets its own Guid, as every entity the cloud and importers match by Guid.
        /// </summary>
        public Employee()
        {
            _Guid = System.Guid.NewGuid().ToString();
            ((IHasCollectionTracking)this).InitializeCollectionTracking();
        }

        public void Delete()
        {
            Context?.DeleteObject(this);
        }

        public override string ToString()
        {
            return FullName;
        }

        #region IEmployee

        int IEmployee.Country
        {
            get => CountryId;
            set => CountryId = value;
        }

        void IEmployee.UpdateEmailAddress(string value)
        {
            EmailAddress = value;
        }

        void IEmployee.UpdatePhoneNumber(string value)
        {
            UpdatePhoneNumber("Home", value);
        }

        void IEmployee.UpdateMobileNumber(string value)
        {
            UpdatePhoneNumber("Personal mobile", value);
        }

        /// <summary>
        /// The number of the type (the primary first) takes the value; else an empty number of any type is taken over, else one is added.
        /// </summary>
        private void UpdatePhoneNumber(string type, string value)
        {
            var target = PhoneNumbers.OrderByDescending(e => e.IsPrimary).FirstOrDefault(e => e.Type == type) ??
                         PhoneNumbers.OrderByDescending(e => e.IsPrimary).FirstOrDefault(e => string.IsNullOrEmpty(e.Value));
            if (target != null)
            {
                target.Type = type;
            }

            target ??= new PhoneNumber { Type = type, Employee = this };
            target.Value = value;
        }

        void IEmployee.UpdateEmergencyContact(string name, string relationship, string phone, string mobile, string address, string notes)
        {
            var target = EmergencyContacts.OrderByDescending(e => e.IsPrimary).FirstOrDefault();
            // All fields empty removes the contact.
            if (string.IsNullOrEmpty(name) && string.IsNullOrEmpty(relationship) && string.IsNullOrEmpty(phone) &&
                string.IsNullOrEmpty(mobile) && string.IsNullOrEmpty(address) && string.IsNullOrEmpty(notes))
            {
                if (target != null)
                {
                    Context.DeleteObject(target);
                }
                return;
            }

            target ??= new EmergencyContact { Employee = this };
            target.Name = name;
            target.Relationship = relationship;
            target.PhoneNumber = phone;
            target.MobileNumber = mobile;
            target.Address = address;
            target.Notes = notes;
        }

        void IEmployee.RandomisePassword()
        {
            DocumentPassword = System.Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        #endregion
    }
}
