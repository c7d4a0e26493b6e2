/*
 * Defines the Entity Framework ObjectContext entity for a payslip: nullable scalar properties and
 * navigation properties to related additions, deductions, payments, auto-enrolment records and the
 * owning employee. Each scalar setter compares the old and new values and only then brackets the
 * field write with ReportPropertyChanging and ReportPropertyChanged, so the change tracker sees
 * real changes only. Each collection getter asks the RelationshipManager for the related
 * collection. If that collection's invalid flag is set and the collection is already loaded, it
 * reloads it from the store. The getters share one _isReloadingEntityCollection flag, which makes
 * getter calls made during a reload return the raw collection without starting a second reload.
 */
using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Belvovan.BrightPay.Cloud.Data;

namespace Belvovan.UK.BrightPay.Data
{
	public partial class Payslip : EntityObject, IAssessmentPayslip, ICloudPayslip
	{
		/// <summary>
		/// Nullable scalar column outside the entity key. DataMember includes it in data-contract
		/// serialization.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public Nullable<int> HmrcMonthNumber
		{
			get
			{
				return _HmrcMonthNumber;
			}
			set
			{
				// Copies both values into locals so the comparison below reads the backing field
				// only once.
				var oldValue = _HmrcMonthNumber;
				Nullable<int> newValue = value;
				// Two values count as equal only when both the underlying value and HasValue
				// match. For example, null against 0 gives GetValueOrDefault 0 == 0 but HasValue
				// false != true, so the change is reported. Null against null compares 0 == 0 and
				// false == false, so nothing is raised.
				if (!(oldValue.GetValueOrDefault() == newValue.GetValueOrDefault() & oldValue.HasValue == newValue.HasValue))
				{
				    // ReportPropertyChanging has to come before the field write so the change
				    // tracker can take the original value. ReportPropertyChanged follows the write
				    // to record the new one.
				    this.ReportPropertyChanging("HmrcMonthNumber");
				    this._HmrcMonthNumber = StructuralObject.SetValidValue(value);
				    this.ReportPropertyChanged("HmrcMonthNumber");
				}
			}
		}

		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public Nullable<global::System.DateTime> LastPrintedDate
		{
			get
			{
				return _LastPrintedDate;
			}
			set
			{
				// Same change test as HmrcMonthNumber, written with short-circuit operators
				// instead.
				var oldValue = _LastPrintedDate;
				Nullable<global::System.DateTime> newValue = value;
				// A change is seen when exactly one side is null, or when both hold dates that
				// differ. Null to null skips the notifications. Setting a date equal to the stored
				// one also leaves the entity unmodified.
				if (oldValue.HasValue != newValue.HasValue || (oldValue.HasValue && oldValue.GetValueOrDefault() != newValue.GetValueOrDefault()))
				{
				    this.ReportPropertyChanging("LastPrintedDate");
				    this._LastPrintedDate = StructuralObject.SetValidValue(value);
				    this.ReportPropertyChanged("LastPrintedDate");
				}
			}
		}

		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public Nullable<global::System.DateTime> LastEmailedDate
		{
			get
			{
				return _LastEmailedDate;
			}
			set
			{
				// Only an actual change marks the entity modified, so assigning the current date
				// again does not add an update.
				var oldValue = _LastEmailedDate;
				Nullable<global::System.DateTime> newValue = value;
				if (oldValue.HasValue != newValue.HasValue || (oldValue.HasValue && oldValue.GetValueOrDefault() != newValue.GetValueOrDefault()))
				{
				    this.ReportPropertyChanging("LastEmailedDate");
				    this._LastEmailedDate = StructuralObject.SetValidValue(value);
				    this.ReportPropertyChanged("LastEmailedDate");
				}
			}
		}

		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public Nullable<global::System.DateTime> LastExportedDate
		{
			get
			{
				return _LastExportedDate;
			}
			set
			{
				// Same null-aware comparison as the other date stamps. Clearing a stored date to
				// null counts as a change.
				var oldValue = _LastExportedDate;
				Nullable<global::System.DateTime> newValue = value;
				if (oldValue.HasValue != newValue.HasValue || (oldValue.HasValue && oldValue.GetValueOrDefault() != newValue.GetValueOrDefault()))
				{
				    this.ReportPropertyChanging("LastExportedDate");
				    this._LastExportedDate = StructuralObject.SetValidValue(value);
				    this.ReportPropertyChanged("LastExportedDate");
				}
			}
		}

		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public Nullable<global::System.DateTime> CloudAvailabilityDate
		{
			get
			{
				return _CloudAvailabilityDate;
			}
			set
			{
				// Null against a value, or two different dates, triggers the notification pair.
				// Identical values leave the tracker untouched.
				var oldValue = _CloudAvailabilityDate;
				Nullable<global::System.DateTime> newValue = value;
				if (oldValue.HasValue != newValue.HasValue || (oldValue.HasValue && oldValue.GetValueOrDefault() != newValue.GetValueOrDefault()))
				{
				    this.ReportPropertyChanging("CloudAvailabilityDate");
				    this._CloudAvailabilityDate = StructuralObject.SetValidValue(value);
				    this.ReportPropertyChanged("CloudAvailabilityDate");
				}
			}
		}

		/// <summary>
		/// Non-nullable boolean column, so a plain inequality check is enough to detect a change.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool UseAlternateCumulativeCalculation
		{
			get
			{
				return _UseAlternateCumulativeCalculation;
			}
			set
			{
				if (_UseAlternateCumulativeCalculation != value)
				{
					ReportPropertyChanging("UseAlternateCumulativeCalculation");
					_UseAlternateCumulativeCalculation = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("UseAlternateCumulativeCalculation");
				}
			}
		}

		/// <summary>
		/// XmlIgnore and SoapIgnore keep the navigation property out of XML and SOAP serialization.
		/// DataMember still includes it in data-contract serialization.
		/// </summary>
		[XmlIgnoreAttribute()]
		[SoapIgnore()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipAddition", "Addition")]
		public EntityCollection<Addition> Additions
		{
			get
			{
				// The collection is fetched before any flag checks so that every path can return
				// it.
				var collection = ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Addition>("BrightPayModel.PayslipAddition", "Addition");
				// A LoadProperty call started by one of these getters is in progress. Returning
				// here stops a getter call made during that load from triggering a nested reload.
				if (_isReloadingEntityCollection)
				{
					return collection;
				}
				// Set when the cached related rows should no longer be trusted. It is checked on
				// every read until cleared.
				if (_isAdditionsInvalid)
				{
					// A reload is run only for a collection that was already loaded. An unloaded
					// collection gets fresh rows from the store whenever it is loaded later.
					if (collection.IsLoaded)
					{
						var objectContext = this == null
							? ((ObjectQuery)collection.CreateSourceQuery()).Context
							: ((IEntityWithContext)this).Context;
						// The shared guard is raised for the duration of the load. It is lowered
						// again straight after LoadProperty returns.
						_isReloadingEntityCollection = true;
						// MergeOption.OverwriteChanges replaces in-memory values of the related
						// entities with store values, so unsaved edits to loaded additions are
						// discarded.
						objectContext.LoadProperty(this, (e) => e.Additions, MergeOption.OverwriteChanges);
						_isReloadingEntityCollection = false;
						// The flag is cleared only after a successful reload, so later reads skip
						// the store query.
						_isAdditionsInvalid = false;
						// Fetches the collection again from the relationship manager so the caller
						// gets whatever it holds after the reload.
						return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Addition>("BrightPayModel.PayslipAddition", "Addition");
					}
					else
					{
						// Nothing is loaded, so there is nothing stale to refresh. Clearing the
						// flag avoids rechecking on every read.
						_isAdditionsInvalid = false;
					}
				}
				return collection;
			}
			set
			{
				// A null assignment is ignored, so the existing related collection stays in place.
				if (value != null)
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Addition>("BrightPayModel.PayslipAddition", "Addition", value);
				}
			}
		}

		[XmlIgnoreAttribute()]
		[SoapIgnore()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipAeAccountFieldValue", "AeAccountFieldValue")]
		public EntityCollection<AeAccountFieldValue> AeAccountFieldValues
		{
			get
			{
				// Same stale-reload scheme as Additions, driven by _isAeAccountFieldValuesInvalid
				// and sharing the one reentrancy guard.
				var collection = ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AeAccountFieldValue>("BrightPayModel.PayslipAeAccountFieldValue", "AeAccountFieldValue");
				if (_isReloadingEntityCollection)
				{
					return collection;
				}
				if (_isAeAccountFieldValuesInvalid)
				{
					if (collection.IsLoaded)
					{
						var objectContext = this == null
							? ((ObjectQuery)collection.CreateSourceQuery()).Context
							: ((IEntityWithContext)this).Context;
						_isReloadingEntityCollection = true;
						// The reload overwrites any pending in-memory changes to loaded field
						// values with store values.
						objectContext.LoadProperty(this, (e) => e.AeAccountFieldValues, MergeOption.OverwriteChanges);
						_isReloadingEntityCollection = false;
						_isAeAccountFieldValuesInvalid = false;
						return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AeAccountFieldValue>("BrightPayModel.PayslipAeAccountFieldValue", "AeAccountFieldValue");
					}
					else
					{
						_isAeAccountFieldValuesInvalid = false;
					}
				}
				return collection;
			}
			set
			{
				if (value != null)
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AeAccountFieldValue>("BrightPayModel.PayslipAeAccountFieldValue", "AeAccountFieldValue", value);
				}
			}
		}

		/// <summary>
		/// Single-valued navigation. The getter returns the reference's Value, which is null when
		/// no related contribution is present in the context.
		/// </summary>
		[XmlIgnoreAttribute()]
		[SoapIgnore()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipAeContribution", "AeContribution")]
		public AeContribution AeContribution
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AeContribution>("BrightPayModel.PayslipAeContribution", "AeContribution").Value;
			}
			set
			{
				((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AeContribution>("BrightPayModel.PayslipAeContribution", "AeContribution").Value = value;
			}
		}

		/// <summary>
		/// Browsable(false) hides the raw EntityReference from designer property grids. It exposes
		/// Load and IsLoaded for the contribution.
		/// </summary>
		[BrowsableAttribute(false)]
		[DataMemberAttribute()]
		public EntityReference<AeContribution> AeContributionReference
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AeContribution>("BrightPayModel.PayslipAeContribution", "AeContribution");
			}
			set
			{
				// Null is ignored here as well. Only a non-null reference replaces the
				// relationship's reference object.
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<AeContribution>("BrightPayModel.PayslipAeContribution", "AeContribution", value);
				}
			}
		}

		[XmlIgnoreAttribute()]
		[SoapIgnore()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "AeEnrolmentPayslip", "AeEnrolment")]
		public AeEnrolment AeEnrolment
		{
			get
			{
				// The relationship name is AeEnrolmentPayslip, with the enrolment named first, and
				// it must match the model string exactly.
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AeEnrolment>("BrightPayModel.AeEnrolmentPayslip", "AeEnrolment").Value;
			}
			set
			{
				((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AeEnrolment>("BrightPayModel.AeEnrolmentPayslip", "AeEnrolment").Value = value;
			}
		}

		[BrowsableAttribute(false)]
		[DataMemberAttribute()]
		public EntityReference<AeEnrolment> AeEnrolmentReference
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AeEnrolment>("BrightPayModel.AeEnrolmentPayslip", "AeEnrolment");
			}
			set
			{
				// Like the other reference setters, this initializes the relationship only for a
				// non-null reference.
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<AeEnrolment>("BrightPayModel.AeEnrolmentPayslip", "AeEnrolment", value);
				}
			}
		}

		[XmlIgnoreAttribute()]
		[SoapIgnore()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipAeQualifyingSchemeDeduction", "AeQualifyingSchemeDeduction")]
		public EntityCollection<AeQualifyingSchemeDeduction> AeQualifyingSchemeDeductions
		{
			get
			{
				var collection = ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AeQualifyingSchemeDeduction>("BrightPayModel.PayslipAeQualifyingSchemeDeduction", "AeQualifyingSchemeDeduction");
				// Reads during a running reload of any collection on this payslip come straight
				// back here, because the guard is shared by all collection getters.
				if (_isReloadingEntityCollection)
				{
					return collection;
				}
				if (_isAeQualifyingSchemeDeductionsInvalid)
				{
					if (collection.IsLoaded)
					{
						var objectContext = this == null
							? ((ObjectQuery)collection.CreateSourceQuery()).Context
							: ((IEntityWithContext)this).Context;
						_isReloadingEntityCollection = true;
						// Loads the deduction rows afresh with OverwriteChanges once the
						// collection has been flagged invalid.
						objectContext.LoadProperty(this, (e) => e.AeQualifyingSchemeDeductions, MergeOption.OverwriteChanges);
						_isReloadingEntityCollection = false;
						_isAeQualifyingSchemeDeductionsInvalid = false;
						return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AeQualifyingSchemeDeduction>("BrightPayModel.PayslipAeQualifyingSchemeDeduction", "AeQualifyingSchemeDeduction");
					}
					else
					{
						_isAeQualifyingSchemeDeductionsInvalid = false;
					}
				}
				return collection;
			}
			set
			{
				if (value != null)
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AeQualifyingSchemeDeduction>("BrightPayModel.PayslipAeQualifyingSchemeDeduction", "AeQualifyingSchemeDeduction", value);
				}
			}
		}

		[XmlIgnoreAttribute()]
		[SoapIgnore()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipAttachmentOrderDeduction", "AttachmentOrderDeduction")]
		public EntityCollection<AttachmentOrderDeduction> AttachmentOrderDeductions
		{
			get
			{
				var collection = ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AttachmentOrderDeduction>("BrightPayModel.PayslipAttachmentOrderDeduction", "AttachmentOrderDeduction");
				// Attachment order deductions follow the same guard, flag and reload order as the
				// other collections.
				if (_isReloadingEntityCollection)
				{
					return collection;
				}
				if (_isAttachmentOrderDeductionsInvalid)
				{
					if (collection.IsLoaded)
					{
						var objectContext = this == null
							? ((ObjectQuery)collection.CreateSourceQuery()).Context
							: ((IEntityWithContext)this).Context;
						_isReloadingEntityCollection = true;
						// The invalid flag is cleared on the line after this load, not before it,
						// so a failed load leaves the flag set.
						objectContext.LoadProperty(this, (e) => e.AttachmentOrderDeductions, MergeOption.OverwriteChanges);
						_isReloadingEntityCollection = false;
						_isAttachmentOrderDeductionsInvalid = false;
						return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AttachmentOrderDeduction>("BrightPayModel.PayslipAttachmentOrderDeduction", "AttachmentOrderDeduction");
					}
					else
					{
						_isAttachmentOrderDeductionsInvalid = false;
					}
				}
				return collection;
			}
			set
			{
				if (value != null)
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AttachmentOrderDeduction>("BrightPayModel.PayslipAttachmentOrderDeduction", "AttachmentOrderDeduction", value);
				}
			}
		}

		[XmlIgnoreAttribute()]
		[SoapIgnore()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipBenefitPayment", "BenefitPayment")]
		public EntityCollection<BenefitPayment> BenefitPayments
		{
			get
			{
				var collection = ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<BenefitPayment>("BrightPayModel.PayslipBenefitPayment", "BenefitPayment");
				if (_isReloadingEntityCollection)
				{
					return collection;
				}
				// Stale benefit payments are reloaded only when already loaded. Otherwise the flag
				// is simply cleared.
				if (_isBenefitPaymentsInvalid)
				{
					if (collection.IsLoaded)
					{
						var objectContext = this == null
							? ((ObjectQuery)collection.CreateSourceQuery()).Context
							: ((IEntityWithContext)this).Context;
						_isReloadingEntityCollection = true;
						// Replaces in-memory benefit payment values with the stored ones.
						objectContext.LoadProperty(this, (e) => e.BenefitPayments, MergeOption.OverwriteChanges);
						_isReloadingEntityCollection = false;
						_isBenefitPaymentsInvalid = false;
						return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<BenefitPayment>("BrightPayModel.PayslipBenefitPayment", "BenefitPayment");
					}
					else
					{
						_isBenefitPaymentsInvalid = false;
					}
				}
				return collection;
			}
			set
			{
				if (value != null)
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<BenefitPayment>("BrightPayModel.PayslipBenefitPayment", "BenefitPayment", value);
				}
			}
		}

		[XmlIgnoreAttribute()]
		[SoapIgnore()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipDailyPayment", "DailyPayment")]
		public EntityCollection<DailyPayment> DailyPayments
		{
			get
			{
				var collection = ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DailyPayment>("BrightPayModel.PayslipDailyPayment", "DailyPayment");
				if (_isReloadingEntityCollection)
				{
					return collection;
				}
				// Daily payments use their own invalid flag, so flagging this collection forces no
				// reload of the others.
				if (_isDailyPaymentsInvalid)
				{
					if (collection.IsLoaded)
					{
						var objectContext = this == null
							? ((ObjectQuery)collection.CreateSourceQuery()).Context
							: ((IEntityWithContext)this).Context;
						_isReloadingEntityCollection = true;
						// Reloads the daily payments inside the guard, so a getter call made
						// during the load returns the raw collection.
						objectContext.LoadProperty(this, (e) => e.DailyPayments, MergeOption.OverwriteChanges);
						_isReloadingEntityCollection = false;
						_isDailyPaymentsInvalid = false;
						return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DailyPayment>("BrightPayModel.PayslipDailyPayment", "DailyPayment");
					}
					else
					{
						_isDailyPaymentsInvalid = false;
					}
				}
				return collection;
			}
			set
			{
				if (value != null)
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<DailyPayment>("BrightPayModel.PayslipDailyPayment", "DailyPayment", value);
				}
			}
		}

		[XmlIgnoreAttribute()]
		[SoapIgnore()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipDeduction", "Deduction")]
		public EntityCollection<Deduction> Deductions
		{
			get
			{
				var collection = ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Deduction>("BrightPayModel.PayslipDeduction", "Deduction");
				if (_isReloadingEntityCollection)
				{
					return collection;
				}
				// Same stale-reload logic for deductions.
				if (_isDeductionsInvalid)
				{
					if (collection.IsLoaded)
					{
						var objectContext = this == null
							? ((ObjectQuery)collection.CreateSourceQuery()).Context
							: ((IEntityWithContext)this).Context;
						_isReloadingEntityCollection = true;
						// Uncommitted edits to loaded deductions are lost by this OverwriteChanges
						// reload.
						objectContext.LoadProperty(this, (e) => e.Deductions, MergeOption.OverwriteChanges);
						_isReloadingEntityCollection = false;
						_isDeductionsInvalid = false;
						return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Deduction>("BrightPayModel.PayslipDeduction", "Deduction");
					}
					else
					{
						_isDeductionsInvalid = false;
					}
				}
				return collection;
			}
			set
			{
				if (value != null)
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Deduction>("BrightPayModel.PayslipDeduction", "Deduction", value);
				}
			}
		}

		[XmlIgnoreAttribute()]
		[SoapIgnore()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipPayslipDepartmentAssociations", "PayslipDepartmentAssociations")]
		public EntityCollection<PayslipDepartmentAssociation> DepartmentAssociations
		{
			get
			{
				// The relationship and role names here do not match the property name. The strings
				// must follow the model, while LoadProperty below uses the property lambda.
				var collection = ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PayslipDepartmentAssociation>("BrightPayModel.PayslipPayslipDepartmentAssociations", "PayslipDepartmentAssociations");
				if (_isReloadingEntityCollection)
				{
					return collection;
				}
				if (_isDepartmentAssociationsInvalid)
				{
					if (collection.IsLoaded)
					{
						var objectContext = this == null
							? ((ObjectQuery)collection.CreateSourceQuery()).Context
							: ((IEntityWithContext)this).Context;
						_isReloadingEntityCollection = true;
						// Reloads department associations when the collection is loaded and
						// flagged invalid.
						objectContext.LoadProperty(this, (e) => e.DepartmentAssociations, MergeOption.OverwriteChanges);
						_isReloadingEntityCollection = false;
						_isDepartmentAssociationsInvalid = false;
						return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PayslipDepartmentAssociation>("BrightPayModel.PayslipPayslipDepartmentAssociations", "PayslipDepartmentAssociations");
					}
					else
					{
						_isDepartmentAssociationsInvalid = false;
					}
				}
				return collection;
			}
			set
			{
				if (value != null)
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PayslipDepartmentAssociation>("BrightPayModel.PayslipPayslipDepartmentAssociations", "PayslipDepartmentAssociations", value);
				}
			}
		}

		[XmlIgnoreAttribute()]
		[SoapIgnore()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeesPayslips", "Employees")]
		public Employee Employee
		{
			get
			{
				// Returns the owning employee through the EmployeesPayslips relationship, using
				// the role named Employees. The result is null when no employee is attached.
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeesPayslips", "Employees").Value;
			}
			set
			{
				((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeesPayslips", "Employees").Value = value;
			}
		}

		[BrowsableAttribute(false)]
		[DataMemberAttribute()]
		public EntityReference<Employee> EmployeeReference
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeesPayslips", "Employees");
			}
			set
			{
				// Null is ignored, so the current employee reference object is kept.
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Employee>("BrightPayModel.EmployeesPayslips", "Employees", value);
				}
			}
		}

		[XmlIgnoreAttribute()]
		[SoapIgnore()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipHourlyPayment", "HourlyPayment")]
		public EntityCollection<HourlyPayment> HourlyPayments
		{
			get
			{
				var collection = ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<HourlyPayment>("BrightPayModel.PayslipHourlyPayment", "HourlyPayment");
				if (_isReloadingEntityCollection)
				{
					return collection;
				}
				// Hourly payments use the same scheme as the other collections, with their own
				// flag.
				if (_isHourlyPaymentsInvalid)
				{
					if (collection.IsLoaded)
					{
						var objectContext = this == null
							? ((ObjectQuery)collection.CreateSourceQuery()).Context
							: ((IEntityWithContext)this).Context;
						_isReloadingEntityCollection = true;
						// Store values overwrite loaded hourly payments. The shared guard is
						// dropped again on the next line.
						objectContext.LoadProperty(this, (e) => e.HourlyPayments, MergeOption.OverwriteChanges);
						_isReloadingEntityCollection = false;
						_isHourlyPaymentsInvalid = false;
						return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<HourlyPayment>("BrightPayModel.PayslipHourlyPayment", "HourlyPayment");
					}
					else
					{
						_isHourlyPaymentsInvalid = false;
					}
				}
				// This is the normal path, reached when the guard is down and the collection is
				// not flagged, or is flagged but not loaded.
				return collection;
			}
			set
			{
				// Only a non-null collection initializes the relationship, and null is silently
				// ignored.
				if (value != null)
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<HourlyPayment>("BrightPayModel.PayslipHourlyPayment", "HourlyPayment", value);
				}
			}
		}
	}
}
