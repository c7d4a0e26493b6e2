/*
 * Exposes the employee's Entity Framework navigation properties, which are a set of related
 * collections plus one PeriodType reference, each resolved through the entity's
 * RelationshipManager by relationship name and target role. Every collection getter goes through
 * GetTrackedCollection, which checks that collection's own invalid flag. If the flag is set and
 * the collection is already loaded, it reloads the collection from the ObjectContext before
 * returning it, and it clears the flag in both cases. A shared _isReloadingEntityCollection flag
 * marks a reload in progress, so getters reached during that load return the collection directly.
 * Setters act only on non-null values.
 */
using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Belvovan.BrightPay.Cloud.Data;

namespace Belvovan.UK.BrightPay.Data
{
   public partial class Employee : IEmployee, IEntity
   {
      /// <summary>Gets a related collection, reloading it from the context first when it has been marked as invalid.</summary>
      private EntityCollection<TEntity> GetTrackedCollection<TEntity>(string relationshipName, string targetRoleName, ref bool isInvalid, Expression<Func<Employee, object>> selector)
         where TEntity : class
      {
         // The cast reaches the explicitly implemented relationship manager; every navigation
         // property in this class reads and writes its related data through it, keyed by the
         // qualified relationship name and the target role.
         RelationshipManager relationships = ((IEntityWithRelationships)this).RelationshipManager;
         EntityCollection<TEntity> collection = relationships.GetRelatedCollection<TEntity>(relationshipName, targetRoleName);
         // While a reload is running, LoadProperty can read navigation properties on this entity
         // again; returning straight away here keeps those reads from re-entering the reload path
         // and starting a nested load.
         if (_isReloadingEntityCollection)
            return collection;
         // isInvalid is passed by ref, so clearing it below writes back into the calling
         // property's own field, for example _isPayslipsInvalid when Payslips is read.
         if (isInvalid)
         {
            // Only an already-loaded collection is refreshed, because an unloaded one holds no
            // stale entries and will read current data whenever it is first loaded.
            if (collection.IsLoaded)
            {
               // The context is the ObjectContext this entity is attached to; the reload goes
               // through it rather than through the collection.
               ObjectContext context = ((IEntityWithContext)this).Context;
               _isReloadingEntityCollection = true;
               // MergeOption.OverwriteChanges makes the loaded store values replace the in-memory
               // values of the related entities, so unsaved local edits to them are discarded; the
               // selector names the property to load, e.g. e => e.Payslips.
               context.LoadProperty(this, selector, MergeOption.OverwriteChanges);
               _isReloadingEntityCollection = false;
               // The flag is cleared only after the load returns, so each invalidation causes at
               // most one reload on the next read.
               isInvalid = false;
               // The collection is fetched from the relationship manager again after the load
               // instead of returning the reference obtained before it.
               return relationships.GetRelatedCollection<TEntity>(relationshipName, targetRoleName);
            }
            // Not loaded: the flag is cleared without touching the context, and the unchanged
            // collection is returned below.
            isInvalid = false;
         }
         return collection;
      }

      /// <summary>
      /// XmlIgnore and SoapIgnore keep this collection out of XML and SOAP serialization,
      /// DataMember keeps it in data-contract serialization, and the EDM attribute binds it to the
      /// model relationship and role.
      /// </summary>
      [XmlIgnore]
      [SoapIgnore]
      [DataMember]
      [EdmRelationshipNavigationProperty("BrightPayModel", "EmployeeEmployeeNationalInsuranceTableSummary", "EmployeeNationalInsuranceTableSummary")]
      public EntityCollection<EmployeeNationalInsuranceTableSummary> NationalInsuranceTableSummaries
      {
         get
         {
            // The relationship name is the model namespace joined to the relationship name in the
            // attribute, and the role is the attribute's third argument; the two strings must
            // match it for the lookup to succeed.
            return GetTrackedCollection<EmployeeNationalInsuranceTableSummary>("BrightPayModel.EmployeeEmployeeNationalInsuranceTableSummary", "EmployeeNationalInsuranceTableSummary", ref _isNationalInsuranceTableSummariesInvalid, e => e.NationalInsuranceTableSummaries);
         }
         set
         {
            // A null value is ignored and leaves the existing collection in place; a non-null one
            // is attached as the related collection for this relationship.
            if (value != null)
               ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection("BrightPayModel.EmployeeEmployeeNationalInsuranceTableSummary", "EmployeeNationalInsuranceTableSummary", value);
         }
      }

      [XmlIgnore]
      [SoapIgnore]
      [DataMember]
      [EdmRelationshipNavigationProperty("BrightPayModel", "EmployeePaternityLeave", "PaternityLeave")]
      public EntityCollection<PaternityLeave> PaternityLeaves
      {
         get
         {
            // Same reload-on-invalid path as above, driven by this collection's own flag, so
            // invalidating paternity leaves does not reload any other collection.
            return GetTrackedCollection<PaternityLeave>("BrightPayModel.EmployeePaternityLeave", "PaternityLeave", ref _isPaternityLeavesInvalid, e => e.PaternityLeaves);
         }
         set
         {
            if (value != null)
               ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection("BrightPayModel.EmployeePaternityLeave", "PaternityLeave", value);
         }
      }

      [XmlIgnore]
      [SoapIgnore]
      [DataMember]
      [EdmRelationshipNavigationProperty("BrightPayModel", "EmployeePaternityLeaveForAdoption", "PaternityLeaveForAdoption")]
      public EntityCollection<PaternityLeaveForAdoption> PaternityLeavesForAdoption
      {
         get
         {
            return GetTrackedCollection<PaternityLeaveForAdoption>("BrightPayModel.EmployeePaternityLeaveForAdoption", "PaternityLeaveForAdoption", ref _isPaternityLeavesForAdoptionInvalid, e => e.PaternityLeavesForAdoption);
         }
         set
         {
            if (value != null)
               ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection("BrightPayModel.EmployeePaternityLeaveForAdoption", "PaternityLeaveForAdoption", value);
         }
      }

      [XmlIgnore]
      [SoapIgnore]
      [DataMember]
      [EdmRelationshipNavigationProperty("BrightPayModel", "EmployeePastPayslip", "PastPayslip")]
      public EntityCollection<PastPayslip> PastPayslips
      {
         get
         {
            // Past payslips use their own relationship and flag, separate from the Payslips
            // collection further down.
            return GetTrackedCollection<PastPayslip>("BrightPayModel.EmployeePastPayslip", "PastPayslip", ref _isPastPayslipsInvalid, e => e.PastPayslips);
         }
         set
         {
            if (value != null)
               ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection("BrightPayModel.EmployeePastPayslip", "PastPayslip", value);
         }
      }

      [XmlIgnore]
      [SoapIgnore]
      [DataMember]
      [EdmRelationshipNavigationProperty("BrightPayModel", "EmployeeReportEmployeeAssociation", "ReportEmployeeAssociation")]
      public EntityCollection<ReportEmployeeAssociation> ReportEmployeeAssociations
      {
         get
         {
            // The collection holds the association entities themselves, not the reports they link
            // to.
            return GetTrackedCollection<ReportEmployeeAssociation>("BrightPayModel.EmployeeReportEmployeeAssociation", "ReportEmployeeAssociation", ref _isReportEmployeeAssociationsInvalid, e => e.ReportEmployeeAssociations);
         }
         set
         {
            if (value != null)
               ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection("BrightPayModel.EmployeeReportEmployeeAssociation", "ReportEmployeeAssociation", value);
         }
      }

      [XmlIgnore]
      [SoapIgnore]
      [DataMember]
      [EdmRelationshipNavigationProperty("BrightPayModel", "EmployeesPayslips", "Payslips")]
      public EntityCollection<Payslip> Payslips
      {
         get
         {
            // Here the relationship and role names follow the plural pattern EmployeesPayslips and
            // Payslips, unlike the singular roles of most other collections, and must stay in step
            // with the model.
            return GetTrackedCollection<Payslip>("BrightPayModel.EmployeesPayslips", "Payslips", ref _isPayslipsInvalid, e => e.Payslips);
         }
         set
         {
            if (value != null)
               ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection("BrightPayModel.EmployeesPayslips", "Payslips", value);
         }
      }

      [XmlIgnore]
      [SoapIgnore]
      [DataMember]
      [EdmRelationshipNavigationProperty("BrightPayModel", "PeriodTypesEmployees", "PeriodTypes")]
      public PeriodType PeriodType
      {
         get
         {
            // Value is the single related PeriodType, or null when no period type is related or
            // the reference has not been loaded.
            return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PeriodType>("BrightPayModel.PeriodTypesEmployees", "PeriodTypes").Value;
         }
         // Assigning Value changes the relationship itself through the relationship manager;
         // assigning null removes the link to the current period type.
         set
         {
            ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PeriodType>("BrightPayModel.PeriodTypesEmployees", "PeriodTypes").Value = value;
         }
      }

      /// <summary>
      /// Browsable(false) hides this from property grids; it exposes the same relationship as
      /// PeriodType, but as the EntityReference object used to load or inspect the link rather than
      /// the related entity.
      /// </summary>
      [Browsable(false)]
      [DataMember]
      public EntityReference<PeriodType> PeriodTypeReference
      {
         get
         {
            // This uses the same relationship and role strings as PeriodType, so both properties
            // always see the same link.
            return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PeriodType>("BrightPayModel.PeriodTypesEmployees", "PeriodTypes");
         }
         set
         {
            // As with the collections, a null value is ignored and only a non-null reference is
            // attached.
            if (value != null)
               ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference("BrightPayModel.PeriodTypesEmployees", "PeriodTypes", value);
         }
      }

      [XmlIgnore]
      [SoapIgnore]
      [DataMember]
      [EdmRelationshipNavigationProperty("BrightPayModel", "EmployeesPhoneNumbers", "PhoneNumbers")]
      public EntityCollection<PhoneNumber> PhoneNumbers
      {
         get
         {
            // Phone numbers also use the plural naming pattern for relationship and role, matching
            // the EDM attribute above.
            return GetTrackedCollection<PhoneNumber>("BrightPayModel.EmployeesPhoneNumbers", "PhoneNumbers", ref _isPhoneNumbersInvalid, e => e.PhoneNumbers);
         }
         set
         {
            if (value != null)
               ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection("BrightPayModel.EmployeesPhoneNumbers", "PhoneNumbers", value);
         }
      }

      [XmlIgnore]
      [SoapIgnore]
      [DataMember]
      [EdmRelationshipNavigationProperty("BrightPayModel", "EmployeeSickLeave", "SickLeave")]
      public EntityCollection<SickLeave> SickLeaves
      {
         get
         {
            // Sick leaves reload independently through _isSickLeavesInvalid.
            return GetTrackedCollection<SickLeave>("BrightPayModel.EmployeeSickLeave", "SickLeave", ref _isSickLeavesInvalid, e => e.SickLeaves);
         }
         set
         {
            if (value != null)
               ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection("BrightPayModel.EmployeeSickLeave", "SickLeave", value);
         }
      }

      [XmlIgnore]
      [SoapIgnore]
      [DataMember]
      [EdmRelationshipNavigationProperty("BrightPayModel", "EmployeeStartingNationalInsuranceTableSummary", "StartingNationalInsuranceTableSummary")]
      public EntityCollection<StartingNationalInsuranceTableSummary> StartingNationalInsuranceTableSummaries
      {
         get
         {
            // Starting summaries have their own relationship and invalid flag, separate from
            // NationalInsuranceTableSummaries.
            return GetTrackedCollection<StartingNationalInsuranceTableSummary>("BrightPayModel.EmployeeStartingNationalInsuranceTableSummary", "StartingNationalInsuranceTableSummary", ref _isStartingNationalInsuranceTableSummariesInvalid, e => e.StartingNationalInsuranceTableSummaries);
         }
         set
         {
            if (value != null)
               ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection("BrightPayModel.EmployeeStartingNationalInsuranceTableSummary", "StartingNationalInsuranceTableSummary", value);
         }
      }

      [XmlIgnore]
      [SoapIgnore]
      [DataMember]
      [EdmRelationshipNavigationProperty("BrightPayModel", "EmployeeDailyRate", "DailyRate")]
      public EntityCollection<DailyRate> DailyRates
      {
         get
         {
            // Daily rates and hourly rates are separate relationships, each with its own flag, so
            // invalidating one rate list leaves the other untouched.
            return GetTrackedCollection<DailyRate>("BrightPayModel.EmployeeDailyRate", "DailyRate", ref _isDailyRatesInvalid, e => e.DailyRates);
         }
         set
         {
            if (value != null)
               ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection("BrightPayModel.EmployeeDailyRate", "DailyRate", value);
         }
      }

      [XmlIgnore]
      [SoapIgnore]
      [DataMember]
      [EdmRelationshipNavigationProperty("BrightPayModel", "EmployeeHourlyRate", "HourlyRate")]
      public EntityCollection<HourlyRate> HourlyRates
      {
         get
         {
            return GetTrackedCollection<HourlyRate>("BrightPayModel.EmployeeHourlyRate", "HourlyRate", ref _isHourlyRatesInvalid, e => e.HourlyRates);
         }
         set
         {
            if (value != null)
               ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection("BrightPayModel.EmployeeHourlyRate", "HourlyRate", value);
         }
      }

      [XmlIgnore]
      [SoapIgnore]
      [DataMember]
      [EdmRelationshipNavigationProperty("BrightPayModel", "EmployeeEmployeePeriodTypeAssociation", "EmployeePeriodTypeAssociation")]
      public EntityCollection<EmployeePeriodTypeAssociation> PeriodTypeAssociations
      {
         get
         {
            // The role name here is EmployeePeriodTypeAssociation, not the property name
            // PeriodTypeAssociations; the selector still names the property, since LoadProperty
            // resolves it through the expression.
            return GetTrackedCollection<EmployeePeriodTypeAssociation>("BrightPayModel.EmployeeEmployeePeriodTypeAssociation", "EmployeePeriodTypeAssociation", ref _isPeriodTypeAssociationsInvalid, e => e.PeriodTypeAssociations);
         }
         set
         {
            if (value != null)
               ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection("BrightPayModel.EmployeeEmployeePeriodTypeAssociation", "EmployeePeriodTypeAssociation", value);
         }
      }
   }
}
