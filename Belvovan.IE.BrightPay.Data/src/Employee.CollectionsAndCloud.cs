/*
 * Exposes an employee's related records as Entity Framework navigation properties, each resolved
 * through the entity's RelationshipManager by a relationship name and a target role, and adapts
 * the employee to the IEmployee interface used by import and cloud code. The interface members map
 * generic fields onto payroll fields: name to FullName, country to an enum, the fourth address
 * line to County, and the post code to Eircode. The Update methods pick or create one contact
 * record of a fixed type while Context.IsImporting is raised. ProcessPadRequest finds the open
 * payslip for a period, applies eight groups of submitted entries with calculation disabled,
 * recalculates, and records the outcome on the request employee.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Data;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using Belvovan.BrightPay.Cloud.Client;
using Belvovan.BrightPay.Cloud.Client.Models;
using Belvovan.BrightPay.Cloud.Data;
using Belvovan.IE.Workings;
using Belvovan.Utilities.Importing;

namespace Belvovan.IE.BrightPay.Data
{
	#region Entities

	#region Employee

	public partial class Employee : EntityObject, IEmployee
	{
		#region Navigation Properties (LazyLoading Enabled = True)
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[XmlIgnoreAttribute()]
		[SoapIgnoreAttribute()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeHourlyRate", "HourlyRate")]
		public EntityCollection<global::Belvovan.IE.BrightPay.Data.HourlyRate> HourlyRates
		{
			get
			{
				// Returns the collection the RelationshipManager tracks for the EmployeeHourlyRate
				// relationship, with HourlyRate as the target role; both strings must match the
				// BrightPayModel model and the attribute above exactly, or the lookup fails at run
				// time.
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::Belvovan.IE.BrightPay.Data.HourlyRate>("BrightPayModel.EmployeeHourlyRate", "HourlyRate");
			}
			set
			{
				// A null assignment is ignored, so the tracked collection stays attached; a
				// non-null one is attached through InitializeRelatedCollection. Every collection
				// setter below follows this same pattern.
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::Belvovan.IE.BrightPay.Data.HourlyRate>("BrightPayModel.EmployeeHourlyRate", "HourlyRate", value);
				}
			}
		}
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[XmlIgnoreAttribute()]
		[SoapIgnoreAttribute()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeLoan", "Loan")]
		public EntityCollection<global::Belvovan.IE.BrightPay.Data.Loan> Loans
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::Belvovan.IE.BrightPay.Data.Loan>("BrightPayModel.EmployeeLoan", "Loan");
			}
			set
			{
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::Belvovan.IE.BrightPay.Data.Loan>("BrightPayModel.EmployeeLoan", "Loan", value);
				}
			}
		}
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[XmlIgnoreAttribute()]
		[SoapIgnoreAttribute()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeMaternityLeave", "MaternityLeave")]
		public EntityCollection<global::Belvovan.IE.BrightPay.Data.MaternityLeave> MaternityLeaves
		{
			get
			{
				// Maternity, paternity and parent's leave are three separate relationships with
				// three separate collections, so a record added to one never shows up through the
				// others.
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::Belvovan.IE.BrightPay.Data.MaternityLeave>("BrightPayModel.EmployeeMaternityLeave", "MaternityLeave");
			}
			set
			{
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::Belvovan.IE.BrightPay.Data.MaternityLeave>("BrightPayModel.EmployeeMaternityLeave", "MaternityLeave", value);
				}
			}
		}
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[XmlIgnoreAttribute()]
		[SoapIgnoreAttribute()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeePaternityLeave", "PaternityLeave")]
		public EntityCollection<global::Belvovan.IE.BrightPay.Data.PaternityLeave> PaternityLeaves
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::Belvovan.IE.BrightPay.Data.PaternityLeave>("BrightPayModel.EmployeePaternityLeave", "PaternityLeave");
			}
			set
			{
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::Belvovan.IE.BrightPay.Data.PaternityLeave>("BrightPayModel.EmployeePaternityLeave", "PaternityLeave", value);
				}
			}
		}
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[XmlIgnoreAttribute()]
		[SoapIgnoreAttribute()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeOneOffBenefitableItem", "OneOffBenefitableItem")]
		public EntityCollection<global::Belvovan.IE.BrightPay.Data.OneOffBenefitableItem> OneOffBenefitableItems
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::Belvovan.IE.BrightPay.Data.OneOffBenefitableItem>("BrightPayModel.EmployeeOneOffBenefitableItem", "OneOffBenefitableItem");
			}
			set
			{
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::Belvovan.IE.BrightPay.Data.OneOffBenefitableItem>("BrightPayModel.EmployeeOneOffBenefitableItem", "OneOffBenefitableItem", value);
				}
			}
		}
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[XmlIgnoreAttribute()]
		[SoapIgnoreAttribute()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeePastPayslip", "PastPayslip")]
		public EntityCollection<global::Belvovan.IE.BrightPay.Data.PastPayslip> PastPayslips
		{
			get
			{
				// Past payslips use their own EmployeePastPayslip relationship, so they are not
				// part of the Payslips collection and the reverse also holds.
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::Belvovan.IE.BrightPay.Data.PastPayslip>("BrightPayModel.EmployeePastPayslip", "PastPayslip");
			}
			set
			{
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::Belvovan.IE.BrightPay.Data.PastPayslip>("BrightPayModel.EmployeePastPayslip", "PastPayslip", value);
				}
			}
		}
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[XmlIgnoreAttribute()]
		[SoapIgnoreAttribute()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeReportEmployeeAssociation", "ReportEmployeeAssociation")]
		public EntityCollection<global::Belvovan.IE.BrightPay.Data.ReportEmployeeAssociation> ReportEmployeeAssociations
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::Belvovan.IE.BrightPay.Data.ReportEmployeeAssociation>("BrightPayModel.EmployeeReportEmployeeAssociation", "ReportEmployeeAssociation");
			}
			set
			{
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::Belvovan.IE.BrightPay.Data.ReportEmployeeAssociation>("BrightPayModel.EmployeeReportEmployeeAssociation", "ReportEmployeeAssociation", value);
				}
			}
		}
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[XmlIgnoreAttribute()]
		[SoapIgnoreAttribute()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeesPayslips", "Payslips")]
		public EntityCollection<global::Belvovan.IE.BrightPay.Data.Payslip> Payslips
		{
			get
			{
				// The relationship name and role are plural here, unlike most others in this
				// class; they must stay identical to the attribute and the model.
				// ProcessPadRequest does not read this collection but queries Context.Payslips by
				// EmployeeId and PeriodId.
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::Belvovan.IE.BrightPay.Data.Payslip>("BrightPayModel.EmployeesPayslips", "Payslips");
			}
			set
			{
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::Belvovan.IE.BrightPay.Data.Payslip>("BrightPayModel.EmployeesPayslips", "Payslips", value);
				}
			}
		}
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[XmlIgnoreAttribute()]
		[SoapIgnoreAttribute()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PeriodTypesEmployees", "PeriodTypes")]
        public PeriodType PeriodType
		{
			get
			{
				// Reads the single PeriodType at the PeriodTypes end of PeriodTypesEmployees;
				// Value is null when the reference holds no entity.
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Belvovan.IE.BrightPay.Data.PeriodType>("BrightPayModel.PeriodTypesEmployees", "PeriodTypes").Value;
			}
			// Unlike the PeriodTypeReference setter below, null is passed straight to Value here,
			// which clears the relationship instead of being ignored.
			set
			{
				((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Belvovan.IE.BrightPay.Data.PeriodType>("BrightPayModel.PeriodTypesEmployees", "PeriodTypes").Value = value;
			}
		}
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[BrowsableAttribute(false)]
		[DataMemberAttribute()]
		public EntityReference<global::Belvovan.IE.BrightPay.Data.PeriodType> PeriodTypeReference
		{
			get
			{
				// Returns the EntityReference itself rather than the related entity, for code that
				// works with the relationship; Browsable(false) hides it from designers.
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Belvovan.IE.BrightPay.Data.PeriodType>("BrightPayModel.PeriodTypesEmployees", "PeriodTypes");
			}
			set
			{
				// Null is ignored here, as in the collection setters.
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::Belvovan.IE.BrightPay.Data.PeriodType>("BrightPayModel.PeriodTypesEmployees", "PeriodTypes", value);
				}
			}
		}
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[XmlIgnoreAttribute()]
		[SoapIgnoreAttribute()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeEmployeePeriodTypeAssociation", "EmployeePeriodTypeAssociation")]
		public EntityCollection<global::Belvovan.IE.BrightPay.Data.EmployeePeriodTypeAssociation> PeriodTypeAssociations
		{
			get
			{
				// These association records have their own relationship, separate from the single
				// PeriodTypesEmployees reference above; EF tracks the two independently.
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::Belvovan.IE.BrightPay.Data.EmployeePeriodTypeAssociation>("BrightPayModel.EmployeeEmployeePeriodTypeAssociation", "EmployeePeriodTypeAssociation");
			}
			set
			{
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::Belvovan.IE.BrightPay.Data.EmployeePeriodTypeAssociation>("BrightPayModel.EmployeeEmployeePeriodTypeAssociation", "EmployeePeriodTypeAssociation", value);
				}
			}
		}
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[XmlIgnoreAttribute()]
		[SoapIgnoreAttribute()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeesPhoneNumbers", "PhoneNumbers")]
		public EntityCollection<global::Belvovan.IE.BrightPay.Data.PhoneNumber> PhoneNumbers
		{
			get
			{
				// UpdatePhoneNumber and UpdateMobileNumber both search and add to this one
				// collection, telling entries apart only by their Type text.
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::Belvovan.IE.BrightPay.Data.PhoneNumber>("BrightPayModel.EmployeesPhoneNumbers", "PhoneNumbers");
			}
			set
			{
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::Belvovan.IE.BrightPay.Data.PhoneNumber>("BrightPayModel.EmployeesPhoneNumbers", "PhoneNumbers", value);
				}
			}
		}
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[XmlIgnoreAttribute()]
		[SoapIgnoreAttribute()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeStartingCumulativePrsiClass", "StartingCumulativePrsiClass")]
		public EntityCollection<global::Belvovan.IE.BrightPay.Data.StartingCumulativePrsiClass> StartingCumulativePrsiClasses
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::Belvovan.IE.BrightPay.Data.StartingCumulativePrsiClass>("BrightPayModel.EmployeeStartingCumulativePrsiClass", "StartingCumulativePrsiClass");
			}
			set
			{
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::Belvovan.IE.BrightPay.Data.StartingCumulativePrsiClass>("BrightPayModel.EmployeeStartingCumulativePrsiClass", "StartingCumulativePrsiClass", value);
				}
			}
		}
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[XmlIgnoreAttribute()]
		[SoapIgnoreAttribute()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeVehicle", "Vehicle")]
		public EntityCollection<global::Belvovan.IE.BrightPay.Data.Vehicle> Vehicles
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::Belvovan.IE.BrightPay.Data.Vehicle>("BrightPayModel.EmployeeVehicle", "Vehicle");
			}
			set
			{
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::Belvovan.IE.BrightPay.Data.Vehicle>("BrightPayModel.EmployeeVehicle", "Vehicle", value);
				}
			}
		}

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeRpn", "Rpn")]
        public EntityCollection<global::Belvovan.IE.BrightPay.Data.Rpn> Rpns
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::Belvovan.IE.BrightPay.Data.Rpn>("BrightPayModel.EmployeeRpn", "Rpn");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::Belvovan.IE.BrightPay.Data.Rpn>("BrightPayModel.EmployeeRpn", "Rpn", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeAepn", "Aepn")]
        public EntityCollection<global::Belvovan.IE.BrightPay.Data.Aepn> Aepns
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::Belvovan.IE.BrightPay.Data.Aepn>("BrightPayModel.EmployeeAepn", "Aepn");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::Belvovan.IE.BrightPay.Data.Aepn>("BrightPayModel.EmployeeAepn", "Aepn", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeRemoteWorkingAllowance", "RemoteWorkingAllowance")]
        public EntityCollection<global::Belvovan.IE.BrightPay.Data.RemoteWorkingAllowance> RemoteWorkingAllowances
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::Belvovan.IE.BrightPay.Data.RemoteWorkingAllowance>("BrightPayModel.EmployeeRemoteWorkingAllowance", "RemoteWorkingAllowance");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::Belvovan.IE.BrightPay.Data.RemoteWorkingAllowance>("BrightPayModel.EmployeeRemoteWorkingAllowance", "RemoteWorkingAllowance", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeTravelAndSubsistenceExpense", "TravelAndSubsistenceExpense")]
        public EntityCollection<global::Belvovan.IE.BrightPay.Data.TravelAndSubsistenceExpense> TravelAndSubsistenceExpenses
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::Belvovan.IE.BrightPay.Data.TravelAndSubsistenceExpense>("BrightPayModel.EmployeeTravelAndSubsistenceExpense", "TravelAndSubsistenceExpense");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::Belvovan.IE.BrightPay.Data.TravelAndSubsistenceExpense>("BrightPayModel.EmployeeTravelAndSubsistenceExpense", "TravelAndSubsistenceExpense", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeParentsLeave", "ParentsLeave")]
        public EntityCollection<global::Belvovan.IE.BrightPay.Data.ParentsLeave> ParentsLeaves
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::Belvovan.IE.BrightPay.Data.ParentsLeave>("BrightPayModel.EmployeeParentsLeave", "ParentsLeave");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::Belvovan.IE.BrightPay.Data.ParentsLeave>("BrightPayModel.EmployeeParentsLeave", "ParentsLeave", value);
                }
            }
        }

        #endregion

        /// <summary>
        /// Get-only mapping: IEmployee consumers read FullName and cannot assign a name through
        /// this member.
        /// </summary>
        string IEmployee.Name => FullName;

        int IEmployee.Country
        {
            // Casts between the interface's int and the Country enum with no range check; for
            // example, setting 5 stores (Country)5 whether or not 5 is a named member.
            get => (int)Country;
            set => Country = (Country)value;
        }

        string IEmployee.AddressLine4
        {
            // County is a nullable enum, so with no value this returns the empty string; otherwise
            // it returns the member's name.
            get => County.ToString();
            set
            {
                // Matches names case-insensitively, and Enum.TryParse also accepts numeric text,
                // so "2" yields (County)2 even if no member has that value.
                if (!Enum.TryParse(value, true, out County county))
                {
                    // Null, empty or unrecognised text clears County instead of keeping the
                    // previous value.
                    County = null;
                }
                else
                {
                    County = county;
                }
            }
        }

        string IEmployee.PostCode
        {
            get => Eircode;
            set => Eircode = value;
        }

        string IEmployee.EmailAddress
        {
            // Goes through PrimaryEmailAddress rather than the Work-typed search that
            // UpdateEmailAddress performs.
            get => PrimaryEmailAddress.Value;
            set => PrimaryEmailAddress.Value = value;
        }

        void IEmployee.UpdateEmailAddress(string value)
        {
            // Raised before any record is touched and lowered after Value is set, so every change
            // below happens while the context reports an import in progress.
            Context.IsImporting = true;

            // Searches primary entries first and takes the first address typed Work; failing that,
            // the first with a null or empty Value of any type. Example: {Home, "", primary} and
            // {Work, "x", not primary} give the Work entry; with only the first entry present, it
            // is chosen and retyped below.
            var target = EmailAddresses.OrderByDescending(e => e.IsPrimary).FirstOrDefault(e => e.Type == "Work") ??
                         EmailAddresses.OrderByDescending(e => e.IsPrimary).FirstOrDefault(e => string.IsNullOrEmpty(e.Value));
            if (target != null)
            {
                // Retyping matters for the empty-value fallback, which turns an empty entry of
                // another type into the Work address; for an entry already typed Work nothing
                // changes.
                target.Type = "Work";
            }

            // With no match, a new Work address is created; setting Employee links it to this
            // employee, which places it in EmailAddresses.
            target ??= new EmailAddress { Type = "Work", Employee = this };
            // Value is written even when null or empty, so empty input blanks the chosen address
            // rather than removing it.
            target.Value = value;

            Context.IsImporting = false;
        }

        void IEmployee.UpdatePhoneNumber(string value)
        {
            Context.IsImporting = true;

            // Same selection as UpdateEmailAddress, applied to PhoneNumbers and keyed on the Home
            // type; a primary Home entry wins over a non-primary one.
            var target = PhoneNumbers.OrderByDescending(e => e.IsPrimary).FirstOrDefault(e => e.Type == "Home") ??
                         PhoneNumbers.OrderByDescending(e => e.IsPrimary).FirstOrDefault(e => string.IsNullOrEmpty(e.Value));
            if (target != null)
            {
                target.Type = "Home";
            }

            // With no Home or empty entry, a new Home number is created and linked to this
            // employee through Employee.
            target ??= new PhoneNumber { Type = "Home", Employee = this };
            target.Value = value;

            Context.IsImporting = false;
        }

        void IEmployee.UpdateMobileNumber(string value)
        {
            Context.IsImporting = true;
            // Searches the same PhoneNumbers pool as UpdatePhoneNumber, keyed on Personal mobile;
            // the empty-value fallback ignores Type, so a Home entry whose value is empty can be
            // picked and retyped here.
            var target = PhoneNumbers.OrderByDescending(e => e.IsPrimary)
                    .FirstOrDefault(e => e.Type == "Personal mobile") ??
                PhoneNumbers.OrderByDescending(e => e.IsPrimary).FirstOrDefault(e => string.IsNullOrEmpty(e.Value));
            if (target != null)
            {
                target.Type = "Personal mobile";
            }

            // With no matching or empty entry, a new Personal mobile number is created and linked
            // to this employee.
            target ??= new PhoneNumber { Type = "Personal mobile", Employee = this };
            target.Value = value;

            Context.IsImporting = false;
        }

        void IEmployee.UpdateEmergencyContact(string name, string relationship, string phone, string mobile,
                                              string address, string notes)
        {
            Context.IsImporting = true;

            // Only one contact is maintained: the primary one if present, otherwise whichever the
            // collection yields first; any other contacts are left untouched.
            var target = EmergencyContacts.OrderByDescending(e => e.IsPrimary).FirstOrDefault();
            // All six inputs null or empty means removal: the chosen contact is deleted, nothing
            // happens when there is none, and no new contact is created.
            if (string.IsNullOrEmpty(name) && string.IsNullOrEmpty(relationship) && string.IsNullOrEmpty(phone) &&
                string.IsNullOrEmpty(mobile) && string.IsNullOrEmpty(address) && string.IsNullOrEmpty(notes))
            {
                if (target != null)
                {
                    Context.DeleteObject(target);
                }
                // Reset here as well because this branch returns before the reset at the end of
                // the method.
                Context.IsImporting = false;
                return;
            }

            // Created only when at least one input is non-empty; setting Employee attaches it to
            // this employee.
            target ??= new EmergencyContact { Employee = this };

            // Every field is overwritten, even with null or empty input. Example: name "A" with
            // all other inputs empty leaves a contact with only Name set, clearing any earlier
            // phone or address.
            target.Name = name;
            target.Relationship = relationship;
            target.PhoneNumber = phone;
            target.MobileNumber = mobile;
            target.Address = address;
            target.Notes = notes;

            Context.IsImporting = false;
        }

        /// <summary>
        /// Delegates to CreateDay and exposes the result through the IDay interface.
        /// </summary>
        IDay IEmployee.GetDay(DateTime date) => CreateDay(date);

        public void OnSickLeaveChanged(DateTime date)
        {
            // Any sick leave change leads to this check and recalculation of statutory sick pay on
            // the open payslip.
            CheckAndRecalculateSspOfOpenPayslip();
        }

        /// <summary>
        /// Applies a submitted pay entry to this employee's payslip for the request's period.
        /// Failures are never thrown to the caller: they are recorded on padEmployee as errors, and
        /// its State ends as Processed only when no error was added.
        /// </summary>
        void IEmployee.ProcessPadRequest(ClientPadRequestModel padRequest, ClientPadRequestEmployee padEmployee)
        {
            try
            {
                // Looks the payslip up through the context by this employee's Id and the request's
                // PeriodID, not through the Payslips navigation collection; the first match is
                // used.
                Payslip currentPayslip =
                    Context.Payslips.FirstOrDefault(e => e.EmployeeId == Id && e.PeriodId == padRequest.PeriodID);
                if (currentPayslip == null)
                {
                    // This return and the one below add an error but do not assign State, so
                    // padEmployee keeps whatever State it had on entry.
                    padEmployee.AddError("Unable to locate payslip.");
                    return;
                }

                // A payslip that is no longer open takes no PAD entries; the check runs before
                // calculation is disabled or any entry is applied.
                if (!currentPayslip.IsOpen)
                {
                    padEmployee.AddError("The payslip has already been finalised.");
                    return;
                }

                // Set before the eight processing passes and cleared before the explicit Calculate
                // call, which then runs with every entry applied.
                currentPayslip.IsCalculationDisabled = true;

                // The passes run in a fixed order: period, hourly, daily and piece payments, then
                // additions, deductions, pension schemes and savings schemes. Each receives
                // padEmployee, whose Errors are counted afterwards.
                ProcessPeriodPayments(padEmployee, currentPayslip);
                ProcessHourlyPayments(padEmployee, currentPayslip);
                ProcessDailyPayments(padEmployee, currentPayslip);
                ProcessPiecePayments(padEmployee, currentPayslip);
                ProcessAdditions(padEmployee, currentPayslip);
                ProcessDeductions(padEmployee, currentPayslip);
                ProcessPensionSchemes(padEmployee, currentPayslip);
                ProcessSavingsSchemes(padEmployee, currentPayslip);

                currentPayslip.IsCalculationDisabled = false;
                // Recalculates even when some passes recorded errors; nothing here reverts entries
                // that earlier passes applied.
                currentPayslip.Calculate(false, false, false);

                // Counts every error on padEmployee, including any added before this method ran,
                // so one error from any pass marks the whole employee Failed.
                padEmployee.State = padEmployee.Errors.Count == 0 ? PadEmployeeState.Processed :
                                                                    PadEmployeeState.Failed;
            }
            catch (Exception exception)
            {
                // Any exception from the lookup, a pass or Calculate is reported through
                // CloudService with the employee's full name and not rethrown; the caller sees it
                // only through padEmployee.
                CloudService.RaiseCloudClientExceptionEvent(null, exception,
                                                            "An error occurred processing a PAD request for employee " +
                                                            FullName, padEmployee);
                // The error keeps the exception, and State is set to Failed whatever errors were
                // recorded earlier.
                padEmployee.AddError("An exception occurred processing a PAD request.", exception);
                padEmployee.State = PadEmployeeState.Failed;
            }
        }
    }

	#endregion

	#endregion
}
