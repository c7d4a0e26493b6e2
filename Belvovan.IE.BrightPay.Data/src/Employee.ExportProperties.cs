/*
 * Supplies the Employee entity's import hooks and the catalogue of columns for exporting
 * employees. During import, Validate removes StartDate and LeaveDate actions whose values fail the
 * employee's date checks. GetOverridingUpdateInfo sends writes to properties settable through
 * IPayslipOrEmployee to the open payslip instead of the employee, and OnImportCancelled deletes
 * the employee. GetExportProperties builds the export column list. Many of its columns read the
 * most recently closed payslip and fall back to the employee's own value when there is none, using
 * the private helpers that follow.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Data.SqlClient;
using Belvovan.BrightPay.Cloud.Common;
using Belvovan.BrightPay.Cloud.Data;
using Belvovan.Utilities;
using Belvovan.Utilities.Exporting;
using Belvovan.Utilities.Importing;
using Belvovan.IE.Workings;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// A strongly-typed employee entity.
    /// </summary>
    public partial class Employee : INotifyAfterAdded, INotifyAfterDeleted, IEmployee, IPayslipOrEmployee
    {
        #region IUpdateableImportable Members

        void IUpdateableImportable.Validate(List<ImportAction> actions)
        {
            // Only the first action named exactly "StartDate" is checked, using an ordinal,
            // case-sensitive match. Removing it from the list means the import never applies that
            // start date, while every other action still goes through.
            ImportAction startDate = actions.FirstOrDefault(e => String.Equals(e.PropertyName, "StartDate"));
            // The cast assumes Value is a DateTime or null. Any other boxed type throws
            // InvalidCastException here.
            if (startDate != null && IsStartDateInvalid((DateTime?)startDate.Value))
                actions.Remove(startDate);

            ImportAction leaveDate = actions.FirstOrDefault(e => String.Equals(e.PropertyName, "LeaveDate"));
            // Same check for the first "LeaveDate" action, with the same cast. A rejected leave
            // date is dropped silently rather than failing the whole import.
            if (leaveDate != null && IsLeaveDateInvalid((DateTime?)leaveDate.Value))
                actions.Remove(leaveDate);
        }


        /// <summary>
        /// Returns the object and property that should receive an imported value in place of this
        /// employee, or null when the employee itself should be written. A redirect happens only
        /// when both conditions hold: the property can be set through the shared interface, and an
        /// open payslip exists.
        /// </summary>
        Tuple<object, System.Reflection.PropertyInfo> IUpdateableImportable.GetOverridingUpdateInfo(String propertyName)
        {
            //If we can set the prop on the payslip interface, set it on the latest open payslip
            IEnumerable<System.Reflection.PropertyInfo> props = new Type[] { typeof(IPayslipOrEmployee) }.Concat(typeof(IPayslipOrEmployee).GetInterfaces())
                .SelectMany(i => i.GetProperties());
            // The candidates are properties declared on IPayslipOrEmployee plus every interface it
            // inherits. The name match ignores case, so "annualrate" finds AnnualRate. A property
            // exposed only with a getter fails the GetSetMethod test and is not redirected.
            if (props.FirstOrDefault(e => String.Equals(e.Name, propertyName, StringComparison.OrdinalIgnoreCase))?.GetSetMethod() != null)
            {
                Payslip payslip = this.GetOpenPayslip();
                // With no open payslip the method returns null, even for a settable shared
                // property.
                if (payslip != null)
                {
                    // The property is looked up again on the concrete Payslip type, with the same
                    // case-insensitive match. That way the returned PropertyInfo can be invoked on
                    // the payslip instance.
                    return new Tuple<object, System.Reflection.PropertyInfo>(payslip, typeof(Payslip).GetProperty(propertyName,
                        System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase));
                }
            }
            return null;
        }

        #endregion

        #region IImportable Members

        void IImportable.OnImportCancelled()
        {
            // A cancelled import removes the employee created or touched by it through Delete.
            Delete();
        }

        #endregion

        #region Public Static Methods

        /// <summary>
        /// Gets a list of all exportable properties.
        /// </summary>
        /// <returns>A list of all exportable properties.</returns>
        public static List<ExportProperty> GetExportProperties()
        {
            // The list keeps the order of the Add calls below. Each lambda casts its argument to
            // Employee, so passing any other object throws InvalidCastException.
            List<ExportProperty> properties = new List<ExportProperty>();
            properties.Add(new ExportProperty("Name", true));
            properties.Add(new ExportProperty("Surname", true));
            properties.Add(new ExportProperty("WorksNumber", "Works Number", true));
            properties.Add(new ExportProperty("PpsNumber", "PPS Number", true));
			properties.Add(new ExportProperty("EmploymentId", "Employment ID", true));
			properties.Add(new ExportProperty("Title", true));
            properties.Add(new ExportProperty("MiddleName", "Middle Name"));
            // ExportStaticField entries are given an enum type, and they set IsExportedByDefault
            // through an initializer instead of a constructor argument.
            properties.Add(new ExportStaticField("Gender", "Gender", typeof(Gender)) { IsExportedByDefault = true });
            properties.Add(new ExportProperty("DateOfBirth", "Date of Birth", true));
            properties.Add(new ExportProperty("Nationality", "Nationality"));
            properties.Add(new ExportProperty("PassportNumber", "Passport Number"));
            properties.Add(new ExportProperty("AddressLine1", "Address Line 1", true));
            properties.Add(new ExportProperty("AddressLine2", "Address Line 2", true));
            properties.Add(new ExportProperty("AddressLine3", "Address Line 3", true));
            properties.Add(new ExportStaticField("County", "County", typeof(County)) { IsExportedByDefault = true });
            properties.Add(new ExportProperty("Eircode", "Eircode", true));
            properties.Add(new ExportStaticField("Country", "Country", typeof(Country)));

            properties.Add(new ExportProperty("PrimaryPhoneNumberValue", "Phone Number", true));
            properties.Add(new ExportProperty("PrimaryEmailAddressValue", "Email Address", true));
			// Department comes from GetMostRecentPrimaryDepartmentName, which prefers the closed
			// payslip's department associations.
			properties.Add(new ExportEvaluation("Department", true, x => ((Employee)x).GetMostRecentPrimaryDepartmentName()));
			properties.Add(new ExportEvaluation("Directorship", "Directorship", x => ((Employee)x).Directorship.GetDescription()));
            // Pattern used by most evaluated columns: take the value from the most recently closed
            // payslip, and only if there is none take the employee's current value. So a setting
            // changed on the employee after the last closed period does not show until another
            // payslip closes. Each such lambda calls GetMostRecentlyClosedPayslip again.
            properties.Add(new ExportEvaluation("CalculationBasis", "Calculation Basis", true, x => (((Employee)x).GetMostRecentlyClosedPayslip()?.CalculationBasis ?? ((Employee)x).CalculationBasis).GetDescription()));
			properties.Add(new ExportEvaluation("HasPayeExclusionOrder", "Has PAYE Exclusion Order", x => (((Employee)x).GetMostRecentlyClosedPayslip()?.HasPayeExclusionOrder ?? ((Employee)x).HasPayeExclusionOrder)));
            properties.Add(new ExportEvaluation("HasA1Certificate", "Has A1 Certificate", x => (((Employee)x).GetMostRecentlyClosedPayslip()?.HasA1Certificate ?? ((Employee)x).HasA1Certificate)));
            properties.Add(new ExportEvaluation("AnnualPayeCredit", "Annual Tax Credit", x => (((Employee)x).GetMostRecentlyClosedPayslip()?.AnnualPayeCredit ?? ((Employee)x).AnnualPayeCredit)));
            properties.Add(new ExportEvaluation("AnnualPayeCutOffPoint", "Annual Tax Cut-Off Point", x => (((Employee)x).GetMostRecentlyClosedPayslip()?.AnnualPayeCutOffPoint ?? ((Employee)x).AnnualPayeCutOffPoint)));
            properties.Add(new ExportEvaluation("IsExemptFromUsc", "Is Exempt From USC", x => (((Employee)x).GetMostRecentlyClosedPayslip()?.IsExemptFromUsc ?? ((Employee)x).IsExemptFromUsc)));
            properties.Add(new ExportEvaluation("AnnualUscCutOffPoint1", "Annual USC Cut-Off Point 1", x => (((Employee)x).GetMostRecentlyClosedPayslip()?.AnnualUscCutOffPoint1 ?? ((Employee)x).AnnualUscCutOffPoint1)));
            properties.Add(new ExportEvaluation("AnnualUscCutOffPoint2", "Annual USC Cut-Off Point 2", x => (((Employee)x).GetMostRecentlyClosedPayslip()?.AnnualUscCutOffPoint2 ?? ((Employee)x).AnnualUscCutOffPoint2)));
            properties.Add(new ExportEvaluation("AnnualUscCutOffPoint3", "Annual USC Cut-Off Point 3", x => (((Employee)x).GetMostRecentlyClosedPayslip()?.AnnualUscCutOffPoint3 ?? ((Employee)x).AnnualUscCutOffPoint3)));
            // The PRSI class is the one-letter class name worked out by GetMostRecentPrsiClassName
            // below.
            properties.Add(new ExportEvaluation("PrsiClassId", "PRSI Class", x => ((Employee)x).GetMostRecentPrsiClassName()));
            properties.Add(new ExportEvaluation("IsExemptFromPrsi", "Is Exempt From PRSI", x => (((Employee)x).GetMostRecentlyClosedPayslip()?.IsExemptFromPrsi ?? ((Employee)x).IsExemptFromPrsi)));
			properties.Add(new ExportEvaluation("PrsiStatus", "PRSI Exemption Reason", x => (((Employee)x).GetMostRecentlyClosedPayslip()?.PrsiStatus ?? ((Employee)x).PrsiStatus)));
			properties.Add(new ExportEvaluation("AnnualLpt", "Total LPT to be deducted", x => (((Employee)x).GetMostRecentlyClosedPayslip()?.AnnualLpt ?? ((Employee)x).AnnualLpt)));
			// Replace removes every "Use " in the description, not only a leading one. For
			// example, a description "Use Table" would export as "Table".
			properties.Add(new ExportEvaluation("AscCalculationMethod", "ASC Calculation Method", x => ((((Employee)x).GetMostRecentlyClosedPayslip()?.AscCalculationMethod ?? ((Employee)x).AscCalculationMethod).GetDescription()).Replace("Use ", "")));
			// These two flags are read from the employee only and written as "Yes" or "No" rather
			// than as booleans.
			properties.Add(new ExportEvaluation("IsEarlyStatePension", "Is in Receipt of Early State Pension", x => (((Employee)x).IsEarlyStatePension) ? "Yes" : "No"));
			properties.Add(new ExportEvaluation("IsShadowPayroll", "Shadow Payroll", x => (((Employee)x).IsShadowPayroll) ? "Yes" : "No"));

			properties.Add(new ExportStaticField("AnnualLeaveEntitlementCalculationMethod", "Annual Leave Entitlement Calculation Method", typeof(AnnualLeaveEntitlementCalculationMethod)));
            // StartDate and LeaveDate appear further down as plain properties. They are the same
            // values that Validate can strip from an import.
            properties.Add(new ExportProperty("Export_LeaveYearStartDate", "Leave Year Start Date"));
            properties.Add(new ExportProperty("IsAnnualLeaveCarriedOver", "Is Annual Leave Carried Over From Previous Year"));
            properties.Add(new ExportProperty("NumberOfAnnualLeaveDaysFromPreviousYear", "Number of Annual Leave Days Carried Over From Previous Year"));
            properties.Add(new ExportProperty("NumberOfAnnualLeaveDaysInYear", "Number of Annual Leave Days in Year"));
            properties.Add(new ExportProperty("NumberOfAnnualLeaveDaysInMonth", "Number of Annual Leave Days in Month"));
            properties.Add(new ExportProperty("NumberOfHoursInDay", "Number of Hours in Working Day"));
            properties.Add(new ExportProperty("IsMondayWorked", "Is Monday a Typical Working Day"));
            properties.Add(new ExportProperty("IsTuesdayWorked", "Is Tuesday a Typical Working Day"));
            properties.Add(new ExportProperty("IsWednesdayWorked", "Is Wednesday a Typical Working Day"));
            properties.Add(new ExportProperty("IsThursdayWorked", "Is Thursday a Typical Working Day"));
            properties.Add(new ExportProperty("IsFridayWorked", "Is Friday a Typical Working Day"));
            properties.Add(new ExportProperty("IsSaturdayWorked", "Is Saturday a Typical Working Day"));
            properties.Add(new ExportProperty("IsSundayWorked", "Is Sunday a Typical Working Day"));
            properties.Add(new ExportProperty("StartDate", "Start Date"));
            properties.Add(new ExportProperty("LeaveDate", "Leave Date"));
            properties.Add(new ExportProperty("IsDeceased", "Is Deceased"));
			// The exported value is the period type id, then replaced through OverridingValues.
			// The keys are written as long (1L) because GetMostRecentPeriodTypeId returns long. In
			// a Dictionary<object, object> a boxed int 1 does not equal a boxed long 1, so int
			// keys would never match. Ids absent from this map, such as 4 or 6, get no replacement
			// text here.
			properties.Add(new ExportEvaluation("PeriodTypeId", "Payment Frequency", true, x => ((Employee)x).GetMostRecentPeriodTypeId())
			{
				OverridingValues = new Dictionary<object, object>
				{
					{1L, "Weekly"},
					{2L, "Fortnightly"},
					{3L, "4-Weekly"},
					{5L, "Monthly"},
					{7L, "Quarterly"}
				}
			});
			// AnnualRate is taken straight from the employee. PeriodRate below goes through
			// GetMostRecentPeriodRate, and the daily and hourly rates prefer the closed payslip.
			properties.Add(new ExportProperty("AnnualRate", "Annual Pay Rate"));
			properties.Add(new ExportEvaluation("PeriodRate", "Period Pay Rate", x => (((Employee)x).GetMostRecentPeriodRate())));
			properties.Add(new ExportEvaluation("DailyRate", "Daily Pay Rate", x => (((Employee)x).GetMostRecentlyClosedPayslip()?.DailyRate ?? ((Employee)x).DailyRate)));
			properties.Add(new ExportEvaluation("HourlyRate", "Hourly Pay Rate", x => (((Employee)x).GetMostRecentlyClosedPayslip()?.HourlyRate ?? ((Employee)x).HourlyRate)));

			properties.Add(new ExportProperty("PaymentMethod", "Payment Method"));
            properties.Add(new ExportProperty("PaymentBankName", "Payment Bank Name"));
            properties.Add(new ExportProperty("PaymentBankBranch", "Payment Bank Branch"));
            properties.Add(new ExportProperty("PaymentBankSortCode", "Payment Bank Sort Code"));
            properties.Add(new ExportProperty("PaymentBankAccountName", "Payment Bank Account Name"));
            properties.Add(new ExportProperty("PaymentBankAccountNumber", "Payment Bank Account Number"));
            properties.Add(new ExportProperty("PaymentBankReference", "Payment Bank Reference"));
            properties.Add(new ExportProperty("PaymentIban", "Payment IBAN"));
            properties.Add(new ExportProperty("PaymentBic", "Payment BIC"));
            properties.Add(new ExportProperty("JobTitle", "Job Title"));
            properties.Add(new ExportProperty("DocumentPassword", "Document Password"));
            properties.Add(new ExportProperty("StartingSalary", "Starting Salary"));
            properties.Add(new ExportProperty("NextReviewDate", "Next Review Date"));
            properties.Add(new ExportProperty("MedicalInformation", "Medical Information"));
            properties.Add(new ExportProperty("Notes", "Notes"));
			// The previous-employment figures are exported straight from the employee with no
			// payslip fallback.
			properties.Add(new ExportProperty("PreviousEmploymentPayeablePay", "Previous Employment Taxable Pay"));
			properties.Add(new ExportProperty("PreviousEmploymentPaye", "Previous Employment Tax"));
			properties.Add(new ExportProperty("PreviousEmploymentUscablePay", "Previous Employment USC-able Pay"));
			properties.Add(new ExportProperty("PreviousEmploymentUsc", "Previous Employment USC"));
			properties.Add(new ExportProperty("PreviousEmploymentAscablePay", "Previous Employment ASC-able Pay"));
			properties.Add(new ExportProperty("PreviousEmploymentAsc", "Previous Employment ASC"));


			// The "to date" columns export the closed payslip's cumulative totals, or the
			// employee's starting cumulative figures when no payslip has closed. "F02" formats
			// with two decimals in the current culture, so 1234.5 becomes "1234.50".
			properties.Add(new ExportEvaluation("StartingCumulativePayeablePay", "Taxable Pay to Date", x => (((Employee)x).GetMostRecentlyClosedPayslip()?.CumulativePayeablePay ?? ((Employee)x).StartingCumulativePayeablePay).ToString("F02")));
            properties.Add(new ExportEvaluation("StartingCumulativePaye", "Tax to Date", x => (((Employee)x).GetMostRecentlyClosedPayslip()?.CumulativePaye ?? ((Employee)x).StartingCumulativePaye).ToString("F02")));
            properties.Add(new ExportEvaluation("StartingCumulativeUscablePay", "USC-able Pay to Date", x => (((Employee)x).GetMostRecentlyClosedPayslip()?.CumulativeUscablePay ?? ((Employee)x).StartingCumulativeUscablePay).ToString("F02")));
            properties.Add(new ExportEvaluation("StartingCumulativeUsc", "USC to Date", x => (((Employee)x).GetMostRecentlyClosedPayslip()?.CumulativeUsc ?? ((Employee)x).StartingCumulativeUsc).ToString("F02")));
            properties.Add(new ExportEvaluation("StartingCumulativeAscablePay", "ASC-able Pay to Date", x => (((Employee)x).GetMostRecentlyClosedPayslip()?.CumulativeAscablePay ?? ((Employee)x).StartingCumulativeAscablePay).ToString("F02")));
            properties.Add(new ExportEvaluation("StartingCumulativeAsc", "ASC to Date", x => (((Employee)x).GetMostRecentlyClosedPayslip()?.CumulativeAsc ?? ((Employee)x).StartingCumulativeAsc).ToString("F02")));
            properties.Add(new ExportEvaluation("StartingCumulativeLpt", "LPT to Date", x => (((Employee)x).GetMostRecentlyClosedPayslip()?.CumulativeLpt ?? ((Employee)x).StartingCumulativeLpt).ToString("F02")));
            properties.Add(new ExportEvaluation("StartingCumulativeEmployeePrsiablePay", "Employee PRSI-able Pay to Date", x => (((Employee)x).GetMostRecentlyClosedPayslip()?.CumulativeEmployeePrsiablePay ?? ((Employee)x).StartingCumulativeEmployeePrsiablePay).ToString("F02")));
            properties.Add(new ExportEvaluation("StartingCumulativeEmployeePrsi", "Employee PRSI to Date", x => (((Employee)x).GetMostRecentlyClosedPayslip()?.CumulativeEmployeePrsi ?? ((Employee)x).StartingCumulativeEmployeePrsi).ToString("F02")));
            properties.Add(new ExportEvaluation("StartingCumulativeEmployerPrsiablePay", "Employer PRSI-able Pay to Date", x => (((Employee)x).GetMostRecentlyClosedPayslip()?.CumulativeEmployerPrsiablePay ?? ((Employee)x).StartingCumulativeEmployerPrsiablePay).ToString("F02")));
            properties.Add(new ExportEvaluation("StartingCumulativeEmployerPrsi", "Employer PRSI to Date", x => (((Employee)x).GetMostRecentlyClosedPayslip()?.CumulativeEmployerPrsi ?? ((Employee)x).StartingCumulativeEmployerPrsi).ToString("F02")));
            properties.Add(new ExportEvaluation("StartingCumulativePensionablePay", "Pension-able Pay to Date", x => (((Employee)x).GetMostRecentlyClosedPayslip()?.CumulativePensionablePay ?? ((Employee)x).StartingCumulativePensionablePay).ToString("F02")));
            properties.Add(new ExportEvaluation("StartingCumulativeEmployeePension", "Employee Pension to Date", x => (((Employee)x).GetMostRecentlyClosedPayslip()?.CumulativeEmployeePension ?? ((Employee)x).StartingCumulativeEmployeePension).ToString("F02")));
            // The employer pension column adds the payslip's additional voluntary pension to its
            // employer pension, for example 100 + 25 = "125.00". With no closed payslip, both ?.
            // operands are null, so the sum is null and the ?? falls back to the starting figure.
            properties.Add(new ExportEvaluation("StartingCumulativeEmployerPension", "Employer Pension to Date", x => ((((Employee)x).GetMostRecentlyClosedPayslip()?.CumulativeEmployerPension + ((Employee)x).GetMostRecentlyClosedPayslip()?.CumulativeEmployeeAdditionalVoluntaryPension)
                                                                                                                      ?? ((Employee)x).StartingCumulativeEmployerPension).ToString("F02")));
            // Plain "F" uses the current culture's default number of decimal digits instead of a
            // fixed two.
            properties.Add(new ExportEvaluation("StartingCumulativeSspAllowedDays", "SSP Days to Date", x => (((Employee)x).GetMostRecentlyClosedPayslip()?.CumulativeSspAllowedDays ?? ((Employee)x).StartingCumulativeSspAllowedDays).ToString("F")));
            properties.Add(new ExportEvaluation("StartingCumulativeSsp", "SSP to Date", x => (((Employee)x).GetMostRecentlyClosedPayslip()?.CumulativeSsp ?? ((Employee)x).StartingCumulativeSsp).ToString("F02")));
            properties.Add(new ExportEvaluation("StartingCumulativeNotionalPay", "Notional Pay to Date", x => (((Employee)x).GetMostRecentlyClosedPayslip()?.CumulativeNotionalPay ?? ((Employee)x).StartingCumulativeNotionalPay).ToString("F02")));
			return properties;
        }

        /// <summary>
        /// Orders the associations by IsPrimary descending, so a primary one comes first. If none
        /// is primary, the first association in collection order is used, because OrderByDescending
        /// is stable. When a closed payslip exists, only its associations are consulted: if it has
        /// none the result is null, even when the employee has associations.
        /// </summary>
        private string GetMostRecentPrimaryDepartmentName()
        {
	        Payslip payslip = this.GetMostRecentlyClosedPayslip();
            if (payslip != null)
                return payslip.DepartmentAssociations.Count > 0 ? payslip.DepartmentAssociations.OrderByDescending(e2 => e2.IsPrimary).First().Department.Name : null;
	        return this.DepartmentAssociations.Count > 0 ? DepartmentAssociations.OrderByDescending(e2 => e2.IsPrimary).First().Department.Name : null;
		}

	    /// <summary>
	    /// Resolves the period type in priority order. The employee's own PeriodType comes first,
	    /// then the most recently closed payslip's, then GetCurrentPeriodType.
	    /// </summary>
	    public PeriodType GetMostRecentPeriodType()
	    {
		    if (this.PeriodType != null)
			    return this.PeriodType;
		    Payslip payslip = this.GetMostRecentlyClosedPayslip();
		    // A payslip the context no longer tracks (Detached) is skipped, and resolution moves
		    // on to GetCurrentPeriodType.
		    if (payslip != null && payslip.EntityState != EntityState.Detached)
			    return ((IPayslipOrEmployee)payslip).PeriodType;
		    return this.GetCurrentPeriodType();
		}

		public long GetMostRecentPeriodTypeId()
		{
			PeriodType periodType = this.GetMostRecentPeriodType();
			// When no period type can be resolved the id defaults to 1. The export's
			// OverridingValues map shows that id as "Weekly".
			if (periodType == null)
				return 1L;
			return periodType.Id;
		}

        /// <summary>
        /// Returns a PRSI class name taken from the closed payslip when there is one, and from the
        /// employee's PrsiType otherwise.
        /// </summary>
        private string GetMostRecentPrsiClassName()
	    {
		    Payslip payslip = this.GetMostRecentlyClosedPayslip();
		    if (payslip == null)
			    return this.PrsiType.ToClassName();
		    // Keeps only the first character of the payslip's subclass name, so "A1" becomes "A".
		    // An empty name throws ArgumentOutOfRangeException from Substring.
		    return payslip.EmployeePrsiSubclassName.Substring(0, 1);
		}

		#endregion
	}
}
