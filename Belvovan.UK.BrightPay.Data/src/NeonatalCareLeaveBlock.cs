using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
	//	7.1
	//	NeonatalCareLeaveBlock
	//	Handles partial entitlement for one tier of neonatal care leave for one employee.

	[Serializable]
	[EdmEntityType(NamespaceName = "BrightPayModel", Name = "NeonatalCareLeaveBlock")]
	[DataContract(IsReference = true)]
	public class NeonatalCareLeaveBlock : EntityObject, IParentingLeaveBlock, IEntity, IHasCollectionTracking
	{
		private bool _isReloadingEntityCollection;
		private long _Id;
		private long _NeonatalCareLeaveId;
		private long _Tier;
		private System.DateTime _StartDate;
		private System.DateTime _EndDate;
		private bool _isPaymentsInvalid;

		//	7.1

		//	Derived values

		public System.DateTime StatutoryPayStartDate
		{
			// Statutory pay starts on the seventh day of the block, so a block starting on 1 March
			// pays from 7 March.
			get { return StartDate.AddDays(6); }
		}
		public int NumberOfWeeks
		{
			get
			{
				// Count the number of days spanned, inclusive of
				// both the start and the end date, and divide by 7
				// to get the number of whole weeks.

				int numberOfWeeks;

				DateTime adjustedEndDate = EndDate;

				// The day after the end date makes the count inclusive: a block from 1 March to 7
				// March gives 7 days, not 6.
				adjustedEndDate = adjustedEndDate.AddDays(1);

				int numberOfDays = adjustedEndDate.Subtract(StartDate).Days;

				// A one-day span means the end date equals the start date, which here returns 1
				// week. Spans of 2 to 6 days return 1, never 0.
				if (numberOfDays == 1)
				{
					numberOfWeeks = 1;
				}
				else if (numberOfDays < 7)
				{
					// Set number of weeks to one so that pipeline
					// proceeds past any neonatal care leave blocks
					// that are shorter than a week.

					numberOfWeeks = 1;
				}
				else
				{
					// Integer division drops part weeks: 1 to 14 March gives 14 days and 2 weeks,
					// 1 to 16 March gives 16 days and still 2 weeks.
					numberOfWeeks = numberOfDays / 7;
				}
				return numberOfWeeks;
			}
		}
		public bool IsSettingsLocked
		{
			get
			{
				// When a
				// NeonatalCareLeaveBlock entity is NEW then all of
				// its settings must be editable, even when they
				// might be outside of the most recently closed
				// payslip, for example if payroll in April 2017
				// wants to add a block starting in June 2017.

				if (EntityState == EntityState.Added)
				{
					// A new block must be fully editable even when its dates fall inside periods
					// already closed.
					return false;
				}

				Payslip mostRecentlyClosedPayslip = NeonatalCareLeave.Employee.GetMostRecentlyClosedPayslip();

				// Settings lock once the date statutory pay starts falls on or before the end of
				// the latest closed payslip's period, since pay from that date may already be
				// closed. With no closed payslip the block stays editable.
				return (mostRecentlyClosedPayslip != null && StatutoryPayStartDate <= mostRecentlyClosedPayslip.Period.EndDate);
			}
		}

		//	8.2.0

		IParentingLeave IParentingLeaveBlock.ParentingLeave
		{
			get { return NeonatalCareLeave; }
		}

		//	Derived relationships

		/// <summary>
		/// Called when the block has changed. This can occur both when new and when loaded.
		/// </summary>
		public void OnChanged()
		{
			// Re-calculate any existing payments relevant to this
			// block only.

			List<Payslip> relevantPayslips = NeonatalCareLeave.Employee.Payslips.Where(e => e.IsOpen && (IsAppliedTo(e) || IsRelevantTo(e))).OrderBy(e => e.Period.EndDate).ToList();

			// With no open payslip applied to or overlapping this block there is nothing to add,
			// remove or recalculate, and First below would throw on an empty list.
			if (!relevantPayslips.Any())
			{
				return;
			}

			foreach (Payslip relevantPayslip in relevantPayslips)
			{
				bool isRelevant = IsRelevantTo(relevantPayslip);

				StatutoryNeonatalCarePayPayment applied = relevantPayslip.StatutoryNeonatalCarePayPayments.FirstOrDefault(e => e.Block == this);

				// Prevent Calculate breaking on incomplete
				// relationships that are not updated yet.

				bool isCalculationDisabled = relevantPayslip.IsCalculationDisabled;

				// Only a flag that was clear is set and later cleared, so a payslip whose
				// calculation was already disabled by the caller stays disabled afterwards.
				if (!isCalculationDisabled)
				{
					relevantPayslip.IsCalculationDisabled = true;
				}

				// Three cases: relevant without a payment adds and calculates one, no longer
				// relevant with a payment detaches it, and still relevant with a payment
				// recalculates it.
				if (isRelevant && applied == null)
				{
					applied = new StatutoryNeonatalCarePayPayment()
						{
							Block = this,
							Payslip = relevantPayslip
						};

					applied.Calculate();
				}
				else if (!isRelevant && applied != null)
				{
					// This removes it as a sub-entity of the payslip, after which it
					// will eventually be marked as deleted, so is never saved.

					applied.Payslip = null;
				}
				else if (applied != null)
				{
					applied.Calculate();
				}

				if (!isCalculationDisabled)
				{
					relevantPayslip.IsCalculationDisabled = false;
				}
			}

			// Set trigger to update non-persisted calculated fields, and re-calculate
			// any payments made for an employee on future payslips.

			relevantPayslips.First().Calculate();
		}

		public bool IsRelevantTo(Payslip payslip)
		{
			// A payslip is relevant when its period overlaps the span from the statutory pay start
			// to the end date. Days in the block before pay starts do not count.
			return NeonatalCareLeave.EmployeeId == payslip.EmployeeId && StatutoryPayStartDate <= payslip.Period.EndDate && EndDate >= payslip.Period.StartDate;
		}

		public bool IsAppliedTo(Payslip payslip)
		{
			return payslip.StatutoryNeonatalCarePayPayments.Any(e => e.Block == this);
		}

		public void Delete()
		{
			Entities context = NeonatalCareLeave.Employee.Context;

			// The payments are copied to a list first because deleting them changes the Payments
			// collection while it is being walked.
			List<StatutoryNeonatalCarePayPayment> statutoryNeonatalCarePayPayments = Payments.ToList();

			// Delete associations to departments that are also eventually deleted.

			foreach (StatutoryNeonatalCarePayPayment statutoryNeonatalCarePayPayment in statutoryNeonatalCarePayPayments)
			{
				// Department associations go before the payment itself so that no association is
				// left pointing at a deleted payment.
				statutoryNeonatalCarePayPayment.DeleteDepartmentAssociations(context);

				context.DeleteObject(statutoryNeonatalCarePayPayment);
			}

			// The block is deleted last, after every payment that refers to it.
			context.DeleteObject(this);
		}

		//	Constructor

		public NeonatalCareLeaveBlock()
		{
			((IHasCollectionTracking)this).InitializeCollectionTracking();
		}

		//	Primitive properties

		[EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
		[DataMember]
		public long Id
		{
			get { return _Id; }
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

		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		[DataMember]
		public long NeonatalCareLeaveId
		{
			get { return _NeonatalCareLeaveId; }
			set
			{
				if (_NeonatalCareLeaveId != value)
				{
					ReportPropertyChanging("NeonatalCareLeaveId");
					_NeonatalCareLeaveId = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("NeonatalCareLeaveId");
				}
			}
		}

		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		[DataMember]
		public long Tier
		{
			get { return _Tier; }
			set
			{
				if (_Tier != value)
				{
					ReportPropertyChanging("Tier");
					_Tier = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("Tier");
				}
			}
		}

		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		[DataMember]
		public System.DateTime StartDate
		{
			get { return _StartDate; }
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

		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		[DataMember]
		public System.DateTime EndDate
		{
			get { return _EndDate; }
			set
			{
				if (_EndDate != value)
				{
					ReportPropertyChanging("EndDate");
					_EndDate = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("EndDate");
				}
			}
		}

		//	Navigation properties

		[XmlIgnore]
		[SoapIgnore]
		[DataMember]
		[EdmRelationshipNavigationProperty("BrightPayModel", "NeonatalCareLeaveNeonatalCareLeaveBlock", "NeonatalCareLeave")]
		public NeonatalCareLeave NeonatalCareLeave
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<NeonatalCareLeave>("BrightPayModel.NeonatalCareLeaveNeonatalCareLeaveBlock", "NeonatalCareLeave").Value;
			}
			set
			{
				((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<NeonatalCareLeave>("BrightPayModel.NeonatalCareLeaveNeonatalCareLeaveBlock", "NeonatalCareLeave").Value = value;
			}
		}

		[Browsable(false)]
		[DataMember]
		public EntityReference<NeonatalCareLeave> NeonatalCareLeaveReference
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<NeonatalCareLeave>("BrightPayModel.NeonatalCareLeaveNeonatalCareLeaveBlock", "NeonatalCareLeave");
			}
			set
			{
				if (value != null)
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<NeonatalCareLeave>("BrightPayModel.NeonatalCareLeaveNeonatalCareLeaveBlock", "NeonatalCareLeave", value);
				}
			}
		}

		[XmlIgnore]
		[SoapIgnore]
		[DataMember]
		[EdmRelationshipNavigationProperty("BrightPayModel", "NeonatalCareLeaveBlockStatutoryNeonatalCarePayPayment", "StatutoryNeonatalCarePayPayment")]
		public EntityCollection<StatutoryNeonatalCarePayPayment> Payments
		{
			get
			{
				EntityCollection<StatutoryNeonatalCarePayPayment> collection = ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<StatutoryNeonatalCarePayPayment>("BrightPayModel.NeonatalCareLeaveBlockStatutoryNeonatalCarePayPayment", "StatutoryNeonatalCarePayPayment");

				if (_isReloadingEntityCollection)
				{
					return collection;
				}

				// When payments are marked invalid and already loaded, they are reloaded from the
				// store with OverwriteChanges, discarding local changes. The reloading flag stops
				// the getter recursing while LoadProperty reads this property.
				if (_isPaymentsInvalid)
				{
					if (collection.IsLoaded)
					{
						ObjectContext context = this is IEntityWithContext ? ((IEntityWithContext)this).Context : ((ObjectQuery)collection.CreateSourceQuery()).Context;

						_isReloadingEntityCollection = true;
						context.LoadProperty<NeonatalCareLeaveBlock>(this, e => e.Payments, MergeOption.OverwriteChanges);
						_isReloadingEntityCollection = false;
						_isPaymentsInvalid = false;

						return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<StatutoryNeonatalCarePayPayment>("BrightPayModel.NeonatalCareLeaveBlockStatutoryNeonatalCarePayPayment", "StatutoryNeonatalCarePayPayment");
					}

					// If the collection was never loaded there is nothing stale to reload, so the
					// flag is just cleared.
					_isPaymentsInvalid = false;
				}

				return collection;
			}
			set
			{
				if (value != null)
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<StatutoryNeonatalCarePayPayment>("BrightPayModel.NeonatalCareLeaveBlockStatutoryNeonatalCarePayPayment", "StatutoryNeonatalCarePayPayment", value);
				}
			}
		}

		void IHasCollectionTracking.InitializeCollectionTracking()
		{
			// Changing the parent leave reference raises a change notification for
			// NeonatalCareLeave so bound views refresh.
			NeonatalCareLeaveReference.AssociationChanged += delegate
			{
				OnPropertyChanged("NeonatalCareLeave");
			};
		}

		EntityState IEntity.EntityState
		{
			get { return EntityState; }
		}
	}
}
