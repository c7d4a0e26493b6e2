/*
 * Exposes the Entity Framework navigation properties of a payslip: one reference to its pay period
 * and a set of child collections, such as statutory payment records, pension deductions, savings
 * transactions, notes and used payroll ids. Every collection getter works the same way. It fetches
 * the collection from the entity's relationship manager. If that collection's invalid flag is set
 * and it was already loaded, it reloads it from the store with OverwriteChanges before returning
 * it. One _isReloadingEntityCollection flag is shared by all collection getters, so while one
 * reload runs no getter starts another; setters ignore null and otherwise bind the supplied
 * collection or reference to its association.
 */
using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data;

public partial class Payslip : EntityObject, IAssessmentPayslip, IHasCollectionTracking, IStatement, IEntityWithContext, IEntityWithDepartmentAssociations, IEntity, IEntityWithDailyRate, IEntityWithHourlyRate, IBankPayment, Belvovan.UK.Workings.IDirectorPayslip, Belvovan.UK.Workings.IPayslip, IPayslipOrEmployee, IPrimaryReportRecordSource, IReportRecordSource, IEmployeeItem, IPayeeItem, Belvovan.BrightPay.Cloud.Data.ICloudPayslip, INotifyPropertyChanging, INotifyPropertyChanged
{
	/// <summary>
	/// XmlIgnore and SoapIgnore keep this navigation out of XML and SOAP output, while DataMember
	/// keeps it in data contract serialization. The EDM attribute ties the property to the
	/// PayslipPayslipNationalInsuranceTableSummary association and its target role, which the
	/// relationship manager calls below must name exactly.
	/// </summary>
	[XmlIgnore]
	[SoapIgnore]
	[DataMember]
	[EdmRelationshipNavigationProperty("BrightPayModel", "PayslipPayslipNationalInsuranceTableSummary", "PayslipNationalInsuranceTableSummary")]
	public EntityCollection<PayslipNationalInsuranceTableSummary> NationalInsuranceTableSummaries
	{
		get
		{
			// Fetching the collection from the relationship manager does not query the store; only
			// the LoadProperty call below reaches the database.
			EntityCollection<PayslipNationalInsuranceTableSummary> relatedCollection = ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PayslipNationalInsuranceTableSummary>("BrightPayModel.PayslipPayslipNationalInsuranceTableSummary", "PayslipNationalInsuranceTableSummary");
			// A reload is considered only when this collection is marked invalid and no reload of
			// any collection is already under way. Trace: invalid true, reloading false and
			// IsLoaded true gives one store query; the same with IsLoaded false gives none.
			if (!_isReloadingEntityCollection && _isNationalInsuranceTableSummariesInvalid)
			{
				// Only a collection that was already loaded can hold stale rows; one that was
				// never loaded will read current data whenever it is first loaded, so it is not
				// refreshed here.
				if (relatedCollection.IsLoaded)
				{
					// LoadProperty must run on the ObjectContext that tracks this payslip, which
					// is read here from the entity's own context.
					ObjectContext objectContext = ((this != null) ? ((IEntityWithContext)this).Context : relatedCollection.CreateSourceQuery().Context);
					// Set before the load so that any collection getter reached while the load
					// runs, this one included, returns its collection as it stands instead of
					// starting a nested reload.
					_isReloadingEntityCollection = true;
					// OverwriteChanges replaces the values of related entities already tracked
					// with those read from the store, so local unsaved edits to them are
					// discarded; this is what turns the stale collection into a current one.
					objectContext.LoadProperty(this, (Expression<Func<Payslip, object>>)((Payslip e) => e.NationalInsuranceTableSummaries), MergeOption.OverwriteChanges);
					// Cleared straight after the load so that later reads of any collection can
					// refresh again.
					_isReloadingEntityCollection = false;
					// The invalid mark is reset only after the load has returned, so one
					// invalidation costs at most one query.
					_isNationalInsuranceTableSummariesInvalid = false;
					// The collection is looked up again rather than returning the earlier
					// variable, so the caller receives whatever instance the relationship manager
					// holds after the load.
					return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PayslipNationalInsuranceTableSummary>("BrightPayModel.PayslipPayslipNationalInsuranceTableSummary", "PayslipNationalInsuranceTableSummary");
				}
				// Nothing was loaded, so the mark is simply dropped; without this the invalid
				// check would repeat on every read of an unloaded collection.
				_isNationalInsuranceTableSummariesInvalid = false;
			}
			// Reached when the collection was valid, when another reload was already running, or
			// when it had never been loaded.
			return relatedCollection;
		}
		set
		{
			// A null value is ignored, so assigning null never detaches the collection. A non-null
			// one is bound to this association, which is how a deserialized collection becomes
			// this payslip's related end.
			if (value != null)
			{
				((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection("BrightPayModel.PayslipPayslipNationalInsuranceTableSummary", "PayslipNationalInsuranceTableSummary", value);
			}
		}
	}

	[XmlIgnore]
	[SoapIgnore]
	[DataMember]
	[EdmRelationshipNavigationProperty("BrightPayModel", "PayslipStatutoryPaternityPayForAdoptionPayment", "StatutoryPaternityPayForAdoptionPayment")]
	public EntityCollection<StatutoryPaternityPayForAdoptionPayment> StatutoryPaternityPayForAdoptionPayments
	{
		get
		{
			EntityCollection<StatutoryPaternityPayForAdoptionPayment> relatedCollection = ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<StatutoryPaternityPayForAdoptionPayment>("BrightPayModel.PayslipStatutoryPaternityPayForAdoptionPayment", "StatutoryPaternityPayForAdoptionPayment");
			// Each collection has its own invalid flag, so marking this one invalid leaves the
			// other collections on the payslip untouched until they are themselves marked.
			if (!_isReloadingEntityCollection && _isStatutoryPaternityPayForAdoptionPaymentsInvalid)
			{
				if (relatedCollection.IsLoaded)
				{
					ObjectContext objectContext = ((this != null) ? ((IEntityWithContext)this).Context : relatedCollection.CreateSourceQuery().Context);
					_isReloadingEntityCollection = true;
					// The lambda only names the navigation to load; LoadProperty reads the member
					// from the expression tree and does not run it against data.
					objectContext.LoadProperty(this, (Expression<Func<Payslip, object>>)((Payslip e) => e.StatutoryPaternityPayForAdoptionPayments), MergeOption.OverwriteChanges);
					_isReloadingEntityCollection = false;
					_isStatutoryPaternityPayForAdoptionPaymentsInvalid = false;
					return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<StatutoryPaternityPayForAdoptionPayment>("BrightPayModel.PayslipStatutoryPaternityPayForAdoptionPayment", "StatutoryPaternityPayForAdoptionPayment");
				}
				_isStatutoryPaternityPayForAdoptionPaymentsInvalid = false;
			}
			return relatedCollection;
		}
		set
		{
			// As in every collection setter here, null is skipped without error rather than
			// clearing the relationship.
			if (value != null)
			{
				((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection("BrightPayModel.PayslipStatutoryPaternityPayForAdoptionPayment", "StatutoryPaternityPayForAdoptionPayment", value);
			}
		}
	}

	[XmlIgnore]
	[SoapIgnore]
	[DataMember]
	[EdmRelationshipNavigationProperty("BrightPayModel", "PayslipStatutoryPaternityPayPayment", "StatutoryPaternityPayPayment")]
	public EntityCollection<StatutoryPaternityPayPayment> StatutoryPaternityPayPayments
	{
		get
		{
			EntityCollection<StatutoryPaternityPayPayment> relatedCollection = ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<StatutoryPaternityPayPayment>("BrightPayModel.PayslipStatutoryPaternityPayPayment", "StatutoryPaternityPayPayment");
			// When this getter is called while another collection's reload is running, the shared
			// flag makes it return at once and its invalid mark is kept. The refresh is therefore
			// put off to the next read, not lost.
			if (!_isReloadingEntityCollection && _isStatutoryPaternityPayPaymentsInvalid)
			{
				if (relatedCollection.IsLoaded)
				{
					ObjectContext objectContext = ((this != null) ? ((IEntityWithContext)this).Context : relatedCollection.CreateSourceQuery().Context);
					_isReloadingEntityCollection = true;
					// Only the StatutoryPaternityPayPayment rows related to this payslip through
					// this association are read; other payslips' payments are not touched.
					objectContext.LoadProperty(this, (Expression<Func<Payslip, object>>)((Payslip e) => e.StatutoryPaternityPayPayments), MergeOption.OverwriteChanges);
					_isReloadingEntityCollection = false;
					_isStatutoryPaternityPayPaymentsInvalid = false;
					return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<StatutoryPaternityPayPayment>("BrightPayModel.PayslipStatutoryPaternityPayPayment", "StatutoryPaternityPayPayment");
				}
				_isStatutoryPaternityPayPaymentsInvalid = false;
			}
			return relatedCollection;
		}
		set
		{
			if (value != null)
			{
				((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection("BrightPayModel.PayslipStatutoryPaternityPayPayment", "StatutoryPaternityPayPayment", value);
			}
		}
	}

	[XmlIgnore]
	[SoapIgnore]
	[DataMember]
	[EdmRelationshipNavigationProperty("BrightPayModel", "PayslipPensionSchemeDeduction", "PensionSchemeDeduction")]
	public EntityCollection<PensionSchemeDeduction> PensionSchemeDeductions
	{
		get
		{
			EntityCollection<PensionSchemeDeduction> relatedCollection = ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PensionSchemeDeduction>("BrightPayModel.PayslipPensionSchemeDeduction", "PensionSchemeDeduction");
			if (!_isReloadingEntityCollection && _isPensionSchemeDeductionsInvalid)
			{
				// Example: deductions read earlier and then marked invalid are reloaded once here,
				// and a second read straight after finds the flag false and returns the cached
				// collection with no query.
				if (relatedCollection.IsLoaded)
				{
					ObjectContext objectContext = ((this != null) ? ((IEntityWithContext)this).Context : relatedCollection.CreateSourceQuery().Context);
					_isReloadingEntityCollection = true;
					// Rows whose keys are already tracked are merged into the existing objects, so
					// other code holding those deduction objects sees the refreshed values.
					objectContext.LoadProperty(this, (Expression<Func<Payslip, object>>)((Payslip e) => e.PensionSchemeDeductions), MergeOption.OverwriteChanges);
					_isReloadingEntityCollection = false;
					_isPensionSchemeDeductionsInvalid = false;
					return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PensionSchemeDeduction>("BrightPayModel.PayslipPensionSchemeDeduction", "PensionSchemeDeduction");
				}
				_isPensionSchemeDeductionsInvalid = false;
			}
			return relatedCollection;
		}
		set
		{
			if (value != null)
			{
				((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection("BrightPayModel.PayslipPensionSchemeDeduction", "PensionSchemeDeduction", value);
			}
		}
	}

	/// <summary>
	/// Unlike the collections, this single period reference has no invalid flag and is never
	/// reloaded on read.
	/// </summary>
	[XmlIgnore]
	[SoapIgnore]
	[DataMember]
	[EdmRelationshipNavigationProperty("BrightPayModel", "PeriodsPayslips", "Periods")]
	public Period Period
	{
		get
		{
			// Value is null when the related period has not been loaded or no period is related,
			// so callers must allow for null.
			return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Period>("BrightPayModel.PeriodsPayslips", "Periods").Value;
		}
		// Assigning Value changes which period this payslip is related to; assigning null removes
		// the link, unlike the collection setters, which ignore null.
		set
		{
			((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Period>("BrightPayModel.PeriodsPayslips", "Periods").Value = value;
		}
	}

	/// <summary>
	/// Exposes the EntityReference itself for callers that need Load or IsLoaded on the period;
	/// Browsable(false) keeps it out of property grids.
	/// </summary>
	[Browsable(false)]
	[DataMember]
	public EntityReference<Period> PeriodReference
	{
		get
		{
			return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Period>("BrightPayModel.PeriodsPayslips", "Periods");
		}
		set
		{
			// Null is ignored here too; a non-null reference is bound to the PeriodsPayslips
			// association, which lets a serialized reference be restored on this payslip.
			if (value != null)
			{
				((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference("BrightPayModel.PeriodsPayslips", "Periods", value);
			}
		}
	}

	[XmlIgnore]
	[SoapIgnore]
	[DataMember]
	[EdmRelationshipNavigationProperty("BrightPayModel", "PayslipPeriodPayment", "PeriodPayment")]
	public EntityCollection<PeriodPayment> PeriodPayments
	{
		get
		{
			EntityCollection<PeriodPayment> relatedCollection = ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PeriodPayment>("BrightPayModel.PayslipPeriodPayment", "PeriodPayment");
			if (!_isReloadingEntityCollection && _isPeriodPaymentsInvalid)
			{
				// IsLoaded is the collection's own record of having been loaded from the store;
				// when it is false the invalid mark is dropped below without a query.
				if (relatedCollection.IsLoaded)
				{
					ObjectContext objectContext = ((this != null) ? ((IEntityWithContext)this).Context : relatedCollection.CreateSourceQuery().Context);
					_isReloadingEntityCollection = true;
					// The reload targets only the PeriodPayments navigation, so the other
					// collections keep their current contents.
					objectContext.LoadProperty(this, (Expression<Func<Payslip, object>>)((Payslip e) => e.PeriodPayments), MergeOption.OverwriteChanges);
					_isReloadingEntityCollection = false;
					_isPeriodPaymentsInvalid = false;
					return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PeriodPayment>("BrightPayModel.PayslipPeriodPayment", "PeriodPayment");
				}
				_isPeriodPaymentsInvalid = false;
			}
			return relatedCollection;
		}
		set
		{
			if (value != null)
			{
				((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection("BrightPayModel.PayslipPeriodPayment", "PeriodPayment", value);
			}
		}
	}

	[XmlIgnore]
	[SoapIgnore]
	[DataMember]
	[EdmRelationshipNavigationProperty("BrightPayModel", "PayslipSavingsSchemeTransaction", "SavingsSchemeTransaction")]
	public EntityCollection<SavingsSchemeTransaction> SavingsSchemeTransactions
	{
		get
		{
			EntityCollection<SavingsSchemeTransaction> relatedCollection = ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<SavingsSchemeTransaction>("BrightPayModel.PayslipSavingsSchemeTransaction", "SavingsSchemeTransaction");
			// With the reloading flag false and the savings transactions marked invalid, the
			// branch runs; with either condition failing, the collection goes back unchanged and
			// no flag is altered.
			if (!_isReloadingEntityCollection && _isSavingsSchemeTransactionsInvalid)
			{
				if (relatedCollection.IsLoaded)
				{
					ObjectContext objectContext = ((this != null) ? ((IEntityWithContext)this).Context : relatedCollection.CreateSourceQuery().Context);
					_isReloadingEntityCollection = true;
					// Savings transactions already tracked are overwritten from the store, so any
					// unsaved change to one of them is discarded by this read.
					objectContext.LoadProperty(this, (Expression<Func<Payslip, object>>)((Payslip e) => e.SavingsSchemeTransactions), MergeOption.OverwriteChanges);
					_isReloadingEntityCollection = false;
					_isSavingsSchemeTransactionsInvalid = false;
					return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<SavingsSchemeTransaction>("BrightPayModel.PayslipSavingsSchemeTransaction", "SavingsSchemeTransaction");
				}
				_isSavingsSchemeTransactionsInvalid = false;
			}
			return relatedCollection;
		}
		set
		{
			if (value != null)
			{
				((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection("BrightPayModel.PayslipSavingsSchemeTransaction", "SavingsSchemeTransaction", value);
			}
		}
	}

	[XmlIgnore]
	[SoapIgnore]
	[DataMember]
	[EdmRelationshipNavigationProperty("BrightPayModel", "PayslipStatutoryAdoptionPayPayment", "StatutoryAdoptionPayPayment")]
	public EntityCollection<StatutoryAdoptionPayPayment> StatutoryAdoptionPayPayments
	{
		get
		{
			EntityCollection<StatutoryAdoptionPayPayment> relatedCollection = ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<StatutoryAdoptionPayPayment>("BrightPayModel.PayslipStatutoryAdoptionPayPayment", "StatutoryAdoptionPayPayment");
			// Reading this property can issue a database query when the invalid flag is set, so it
			// should not be treated as a cheap field access in loops.
			if (!_isReloadingEntityCollection && _isStatutoryAdoptionPayPaymentsInvalid)
			{
				if (relatedCollection.IsLoaded)
				{
					ObjectContext objectContext = ((this != null) ? ((IEntityWithContext)this).Context : relatedCollection.CreateSourceQuery().Context);
					_isReloadingEntityCollection = true;
					objectContext.LoadProperty(this, (Expression<Func<Payslip, object>>)((Payslip e) => e.StatutoryAdoptionPayPayments), MergeOption.OverwriteChanges);
					_isReloadingEntityCollection = false;
					// Clearing the flag only on this path and on the unloaded path below means a
					// reload skipped during another reload keeps its mark.
					_isStatutoryAdoptionPayPaymentsInvalid = false;
					return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<StatutoryAdoptionPayPayment>("BrightPayModel.PayslipStatutoryAdoptionPayPayment", "StatutoryAdoptionPayPayment");
				}
				_isStatutoryAdoptionPayPaymentsInvalid = false;
			}
			return relatedCollection;
		}
		set
		{
			if (value != null)
			{
				((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection("BrightPayModel.PayslipStatutoryAdoptionPayPayment", "StatutoryAdoptionPayPayment", value);
			}
		}
	}

	[XmlIgnore]
	[SoapIgnore]
	[DataMember]
	[EdmRelationshipNavigationProperty("BrightPayModel", "PayslipStatutoryMaternityPayPayment", "StatutoryMaternityPayPayment")]
	public EntityCollection<StatutoryMaternityPayPayment> StatutoryMaternityPayPayments
	{
		get
		{
			EntityCollection<StatutoryMaternityPayPayment> relatedCollection = ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<StatutoryMaternityPayPayment>("BrightPayModel.PayslipStatutoryMaternityPayPayment", "StatutoryMaternityPayPayment");
			// The same guard order applies: the shared reloading flag is checked first, so nested
			// reads during any reload never reach the IsLoaded test.
			if (!_isReloadingEntityCollection && _isStatutoryMaternityPayPaymentsInvalid)
			{
				if (relatedCollection.IsLoaded)
				{
					ObjectContext objectContext = ((this != null) ? ((IEntityWithContext)this).Context : relatedCollection.CreateSourceQuery().Context);
					_isReloadingEntityCollection = true;
					// OverwriteChanges is chosen per call, so it affects only this load and leaves
					// the context's default merge option as it was.
					objectContext.LoadProperty(this, (Expression<Func<Payslip, object>>)((Payslip e) => e.StatutoryMaternityPayPayments), MergeOption.OverwriteChanges);
					_isReloadingEntityCollection = false;
					_isStatutoryMaternityPayPaymentsInvalid = false;
					return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<StatutoryMaternityPayPayment>("BrightPayModel.PayslipStatutoryMaternityPayPayment", "StatutoryMaternityPayPayment");
				}
				_isStatutoryMaternityPayPaymentsInvalid = false;
			}
			return relatedCollection;
		}
		set
		{
			if (value != null)
			{
				((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection("BrightPayModel.PayslipStatutoryMaternityPayPayment", "StatutoryMaternityPayPayment", value);
			}
		}
	}

	[XmlIgnore]
	[SoapIgnore]
	[DataMember]
	[EdmRelationshipNavigationProperty("BrightPayModel", "PayslipStatutorySickPayPayment", "StatutorySickPayPayment")]
	public EntityCollection<StatutorySickPayPayment> StatutorySickPayPayments
	{
		get
		{
			EntityCollection<StatutorySickPayPayment> relatedCollection = ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<StatutorySickPayPayment>("BrightPayModel.PayslipStatutorySickPayPayment", "StatutorySickPayPayment");
			// Sick pay payments follow the same rule: a valid collection is returned as fetched,
			// with no query.
			if (!_isReloadingEntityCollection && _isStatutorySickPayPaymentsInvalid)
			{
				if (relatedCollection.IsLoaded)
				{
					ObjectContext objectContext = ((this != null) ? ((IEntityWithContext)this).Context : relatedCollection.CreateSourceQuery().Context);
					_isReloadingEntityCollection = true;
					// The reload uses the ObjectContext found above; after it the tracked sick pay
					// payment entities carry store values.
					objectContext.LoadProperty(this, (Expression<Func<Payslip, object>>)((Payslip e) => e.StatutorySickPayPayments), MergeOption.OverwriteChanges);
					_isReloadingEntityCollection = false;
					_isStatutorySickPayPaymentsInvalid = false;
					return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<StatutorySickPayPayment>("BrightPayModel.PayslipStatutorySickPayPayment", "StatutorySickPayPayment");
				}
				_isStatutorySickPayPaymentsInvalid = false;
			}
			return relatedCollection;
		}
		set
		{
			if (value != null)
			{
				((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection("BrightPayModel.PayslipStatutorySickPayPayment", "StatutorySickPayPayment", value);
			}
		}
	}

	[XmlIgnore]
	[SoapIgnore]
	[DataMember]
	[EdmRelationshipNavigationProperty("BrightPayModel", "PayslipUsedFpsPayrollId", "UsedFpsPayrollId")]
	public EntityCollection<UsedFpsPayrollId> UsedFpsPayrollIds
	{
		get
		{
			EntityCollection<UsedFpsPayrollId> relatedCollection = ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<UsedFpsPayrollId>("BrightPayModel.PayslipUsedFpsPayrollId", "UsedFpsPayrollId");
			// The UsedFpsPayrollIds collection is refreshed on read only when both its own invalid
			// flag is set and it was loaded before.
			if (!_isReloadingEntityCollection && _isUsedFpsPayrollIdsInvalid)
			{
				if (relatedCollection.IsLoaded)
				{
					ObjectContext objectContext = ((this != null) ? ((IEntityWithContext)this).Context : relatedCollection.CreateSourceQuery().Context);
					_isReloadingEntityCollection = true;
					objectContext.LoadProperty(this, (Expression<Func<Payslip, object>>)((Payslip e) => e.UsedFpsPayrollIds), MergeOption.OverwriteChanges);
					_isReloadingEntityCollection = false;
					_isUsedFpsPayrollIdsInvalid = false;
					// The collection is fetched afresh after the load, as in the other getters,
					// rather than reusing the variable taken before it.
					return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<UsedFpsPayrollId>("BrightPayModel.PayslipUsedFpsPayrollId", "UsedFpsPayrollId");
				}
				_isUsedFpsPayrollIdsInvalid = false;
			}
			return relatedCollection;
		}
		set
		{
			if (value != null)
			{
				((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection("BrightPayModel.PayslipUsedFpsPayrollId", "UsedFpsPayrollId", value);
			}
		}
	}

	[XmlIgnore]
	[SoapIgnore]
	[DataMember]
	[EdmRelationshipNavigationProperty("BrightPayModel", "PayslipNote", "Note")]
	public EntityCollection<Note> Notes
	{
		get
		{
			EntityCollection<Note> relatedCollection = ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Note>("BrightPayModel.PayslipNote", "Note");
			// A note collection that was never loaded loses its invalid mark here without a query,
			// so the next explicit load reads notes from the store as usual.
			if (!_isReloadingEntityCollection && _isNotesInvalid)
			{
				if (relatedCollection.IsLoaded)
				{
					ObjectContext objectContext = ((this != null) ? ((IEntityWithContext)this).Context : relatedCollection.CreateSourceQuery().Context);
					_isReloadingEntityCollection = true;
					// Loaded notes are overwritten from the store, so edits to them made in memory
					// and not yet saved are lost by reading this property while it is marked
					// invalid.
					objectContext.LoadProperty(this, (Expression<Func<Payslip, object>>)((Payslip e) => e.Notes), MergeOption.OverwriteChanges);
					_isReloadingEntityCollection = false;
					_isNotesInvalid = false;
					return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Note>("BrightPayModel.PayslipNote", "Note");
				}
				_isNotesInvalid = false;
			}
			return relatedCollection;
		}
		set
		{
			if (value != null)
			{
				((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection("BrightPayModel.PayslipNote", "Note", value);
			}
		}
	}

	[XmlIgnore]
	[SoapIgnore]
	[DataMember]
	[EdmRelationshipNavigationProperty("BrightPayModel", "PayslipStatutorySharedParentalPayPayment", "StatutorySharedParentalPayPayment")]
	public EntityCollection<StatutorySharedParentalPayPayment> StatutorySharedParentalPayPayments
	{
		get
		{
			EntityCollection<StatutorySharedParentalPayPayment> relatedCollection = ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<StatutorySharedParentalPayPayment>("BrightPayModel.PayslipStatutorySharedParentalPayPayment", "StatutorySharedParentalPayPayment");
			// The shared parental pay collection uses the same shared reloading flag as every
			// other getter.
			if (!_isReloadingEntityCollection && _isStatutorySharedParentalPayPaymentsInvalid)
			{
				if (relatedCollection.IsLoaded)
				{
					ObjectContext objectContext = ((this != null) ? ((IEntityWithContext)this).Context : relatedCollection.CreateSourceQuery().Context);
					_isReloadingEntityCollection = true;
					objectContext.LoadProperty(this, (Expression<Func<Payslip, object>>)((Payslip e) => e.StatutorySharedParentalPayPayments), MergeOption.OverwriteChanges);
					_isReloadingEntityCollection = false;
					_isStatutorySharedParentalPayPaymentsInvalid = false;
					return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<StatutorySharedParentalPayPayment>("BrightPayModel.PayslipStatutorySharedParentalPayPayment", "StatutorySharedParentalPayPayment");
				}
				_isStatutorySharedParentalPayPaymentsInvalid = false;
			}
			return relatedCollection;
		}
		set
		{
			// A non-null collection passed to this setter is bound to the
			// PayslipStatutorySharedParentalPayPayment association; a null one leaves the current
			// collection in place.
			if (value != null)
			{
				((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection("BrightPayModel.PayslipStatutorySharedParentalPayPayment", "StatutorySharedParentalPayPayment", value);
			}
		}
	}
}
