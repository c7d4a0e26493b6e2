using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Text.RegularExpressions;
using Belvovan.IE.Workings;
using Belvovan.Utilities.Importing;

namespace Belvovan.IE.BrightPay.Data
{

	public partial class Employee : IEntityWithContext, IEntityWithDepartmentAssociations, IEntityWithHourlyRate, IEntityWithDailyRate, IOnAdding, IOnSaving, IOnReverting, IUpdateableImportable, IBankPayee
	{

		#region *_Cleaners ##################

		private void FixAddress()
		{
			//NOTE: The following implementation must be synchronised with the Cloud.

			if (Country == Country.IRL && County == null)
			{
				Regex irelandRegex = new Regex(@"^((republic\s+of|rep\s+of|rep\.\s+of)\s+)?ireland$", RegexOptions.IgnoreCase);
				// The county alternatives are built from every County enum name in lower case.
				// Matching ignores case, and Enum.Parse below also ignores case, so "Co. Cork"
				// gives County.Cork.
				Regex countyRegex = new Regex(@"^((county|co\.|co)\s+)?(?<county>" + String.Join("|", Enum.GetValues(typeof(County)).Cast<County>().Select(e => e.ToString().ToLower())) + ")$", RegexOptions.IgnoreCase);
				// Lines are checked from 4 down to 2, and the first match wins. A match on line 4
				// leaves the other lines as they are.
				if (!String.IsNullOrWhiteSpace(AddressLine4))
				{
					Match m = countyRegex.Match(AddressLine4.Trim());
					if (m.Success)
						County = (County)Enum.Parse(typeof(County), m.Groups["county"].Value, true);
				}
				if (County == null && !String.IsNullOrWhiteSpace(AddressLine3))
				{
					Match m = countyRegex.Match(AddressLine3.Trim());
					if (m.Success)
					{
						County = (County)Enum.Parse(typeof(County), m.Groups["county"].Value, true);
						// Once line 3 holds the county, line 4 moves up into line 3 unless it only
						// says Ireland, in which case it is dropped.
						AddressLine3 = AddressLine4 != null && irelandRegex.IsMatch(AddressLine4) ? null : AddressLine4;
						AddressLine4 = null;
					}
				}
				if (County == null && !String.IsNullOrWhiteSpace(AddressLine2))
				{
					Match m = countyRegex.Match(AddressLine2.Trim());
					if (m.Success)
					{
						County = (County)Enum.Parse(typeof(County), m.Groups["county"].Value, true);
						// Use the next non-empty value for line 2 when not the last one.
						AddressLine2 = AddressLine3 != null && irelandRegex.IsMatch(AddressLine3) ? null : AddressLine3;
						// If line 3 was empty or only said Ireland, line 4 is tried for line 2
						// instead.
						if (AddressLine2 == null)
							AddressLine2 = AddressLine4 != null && irelandRegex.IsMatch(AddressLine4) ? null : AddressLine4;
						// Line 4 is copied into line 3 even when line 2 already took it, so the
						// same text can end up on both lines.
						AddressLine3 = AddressLine4 != null && irelandRegex.IsMatch(AddressLine4) ? null : AddressLine4;
						AddressLine4 = null;
					}
				}
				// Try to guess the county from the Dublin postal code.
				if (County == null)
				{
					// Only a "dublin" plus digits line, such as "Dublin 15", counts here. Plain
					// "Dublin" is not matched by this check.
					Regex dublinRegex = new Regex(@"^dublin\s+[0-9]+$", RegexOptions.IgnoreCase);
					if ((!String.IsNullOrWhiteSpace(AddressLine4) && dublinRegex.IsMatch(AddressLine4)) || (!String.IsNullOrWhiteSpace(AddressLine3) && dublinRegex.IsMatch(AddressLine3)) || (!String.IsNullOrWhiteSpace(AddressLine2) && dublinRegex.IsMatch(AddressLine2)))
						County = Belvovan.IE.BrightPay.Data.County.Dublin;
				}
			}
			else if (Country != Country.IRL)
				County = null;
		}

		/// <summary>Removes " T" or " X" or " Z" from a current Tax number.</summary>
		private void FixPpsNumber()
		{
			PpsNumber = FixPpsNumber(PpsNumber);
		}

		/// <summary>Removes " T" or " X" or " Z" from a current Tax number.</summary>
		private static string FixPpsNumber(string ppsNumber)
		{
			// A 9-character value whose last character is T, X or Z drops that last character; any
			// other length or suffix, and null, come back unchanged.
			if (ppsNumber != null && ppsNumber.Length == 9 && (ppsNumber[8] == 'T' || ppsNumber[8] == 'X' || ppsNumber[8] == 'Z'))
				return ppsNumber.Substring(0, 8);
			return ppsNumber;
		}

		#endregion ###############################

		#region *_Converters #################

		public void SetEmploymentId(Entities context, string employmentId)
		{
			SetEmploymentId(context.Local<Employee>(), employmentId);
		}

		public void SetEmploymentId(IEnumerable<Employee> allEmployees, string employmentId)
		{
			// The current employee is left out, so renumbering an existing record does not clash
			// with its own id. Null ids from other employees still add to the count.
			List<string> existingEmploymentIds = allEmployees.Where(e => e != this).Select(e => e.EmploymentId).ToList();
			if (String.IsNullOrWhiteSpace(employmentId))
			{
				if (existingEmploymentIds.Count == 0)
				{
					EmploymentStatus = EmploymentStatus.OnlyEmploymentInYear;
					EmploymentId = "1";
				}
				else
				{
					// The first id tried is the count of other employees plus one, e.g. 3 others
					// gives "4". If "4" is taken, the loop keeps adding 1 until a free id is
					// found, and the status becomes Other.
					uint requestedEmploymentIdNumber = (uint)(existingEmploymentIds.Count + 1);
					string requestedEmploymentId = requestedEmploymentIdNumber.ToString();
					if (existingEmploymentIds.Any(e => e == requestedEmploymentId))
					{
						EmploymentStatus = EmploymentStatus.Other;
						do
						{
							requestedEmploymentId = (++requestedEmploymentIdNumber).ToString();
						} while (existingEmploymentIds.Any(e => e == requestedEmploymentId));
					}
					else
						EmploymentStatus = EmploymentStatus.AdditionalEmploymentInYear;
					EmploymentId = requestedEmploymentId;
				}
			}
			else
			{
				if (employmentId == "1")
				{
					// An explicit "1" is the only employment when no other employee exists.
					// Otherwise it is marked Other, even if it may clash with an existing "1".
					EmploymentStatus = existingEmploymentIds.Count == 0 ? EmploymentStatus.OnlyEmploymentInYear : EmploymentStatus.Other;
					EmploymentId = "1";
				}
				else
				{
					uint fixedNumber;
					if (UInt32.TryParse(employmentId, out fixedNumber))
					{
						// A numeric id counts as an additional employment only when it equals the
						// other-employee count plus one. Non-numeric ids always give Other.
						EmploymentStatus = fixedNumber == existingEmploymentIds.Count + 1 ? EmploymentStatus.AdditionalEmploymentInYear : EmploymentStatus.Other;
						EmploymentId = employmentId;
					}
					else
					{
						EmploymentStatus = EmploymentStatus.Other;
						EmploymentId = employmentId;
					}
				}
			}
		}

		#endregion ###########################

		#region CUD methods #############################################################

		void IOnAdding.OnAdding(Entities entities, System.Data.Entity.Core.Objects.ObjectStateEntry entry)
		{
			//NOTE: This method must be the same as Belvovan.BrightPay.Cloud.Data.Employee.OnAdding(Entities)

			if (AnnualLeaveEntitlementCalculationMethod == default(AnnualLeaveEntitlementCalculationMethod))
				AnnualLeaveEntitlementCalculationMethod = entities.Employer.AnnualLeaveEntitlementCalculationMethod;

			// Zero is treated like null, so a record created with a zero PeriodTypeId still gets
			// the employer default.
			if (PeriodTypeId == null || PeriodTypeId == 0)
				PeriodTypeId = entities.Employer.PeriodTypeId;

			if (PaymentCalculationMethod == default(PaymentCalculationMethod))
				PaymentCalculationMethod = entities.Employer.PaymentCalculationMethod;

			if (PaymentMethod == default(PaymentMethod))
				PaymentMethod = entities.Employer.PaymentMethod;

			if (Gender == default(Gender))
			{
				bool? isMale = null;
				// Any failure in the name lookup is ignored. An unknown result falls back to Male.
				try { isMale = GenderDb.IsMale(Name); } catch { }
				if (isMale == null)
					isMale = true;
				Gender = isMale.Value ? Gender.Male : Gender.Female;
			}

			if (PeriodTypeId == null || PeriodTypeId == 0)
				PeriodTypeId = entities.Employer.PeriodTypeId;

			if (AnnualLeaveEntitlementCalculationMethod == default(AnnualLeaveEntitlementCalculationMethod))
				AnnualLeaveEntitlementCalculationMethod = entities.Employer.AnnualLeaveEntitlementCalculationMethod;

			if (PaymentCalculationMethod == default(PaymentCalculationMethod))
				PaymentCalculationMethod = entities.Employer.PaymentCalculationMethod;

			if (PaymentMethod == default(PaymentMethod))
				PaymentMethod = entities.Employer.PaymentMethod;

			// Clear a leave date that precedes the start of the payroll calendar.
			if (LeaveDate != null && LeaveDate < Constants.StartOfPayrollCalendar)
				LeaveDate = null;

			// Detached entities stop here, before any rate, credit or payslip work. That work
			// reads PeriodType and the attached payslips.
			if (EntityState == System.Data.Entity.EntityState.Detached)
				return;

			// Set period or annual rate in case they have not been set.
			// Calculate period from annual.
			if (PeriodRate == null && AnnualRate != null)
				PeriodRate = (AnnualRate.Value / ((decimal)PeriodType.PeriodTypeBasis.GetNumberInYear() / PeriodType.Length)).RoundToNearestPenny();
			// Calculate annual from period.
			else if (AnnualRate == null && PeriodRate != null)
				AnnualRate = (PeriodRate.Value * ((decimal)PeriodType.PeriodTypeBasis.GetNumberInYear() / PeriodType.Length)).RoundToNearestPenny();
			// Set both to zero as no rate is available.
			else if (AnnualRate == null && PeriodRate == null)
				AnnualRate = PeriodRate = 0.00M;

			// These run after the rates are set, so the PAYE and USC defaults see the final rate
			// values.
			Calculator.FixPayeCreditAndCutOffPoint(this);
			Calculator.FixUscCutOffPoints(this);

			#region Assert payslip details

			AssertPayslips();

			#endregion

			// The birthday's date in the tax year is invalidated so the employer recalculates that
			// day.
			if (DateOfBirth != null)
				entities.Employer?.InvalidateDay(Constants.GetDateInTaxYear(DateOfBirth.Value), true);
		}

		void IOnSaving.OnSaving(Entities entities, System.Data.Entity.Core.Objects.ObjectStateEntry entry)
		{
			//NOTE: This method must be the same as Belvovan.BrightPay.Cloud.Data.Employee.OnSaving(Entities, bool)

			List<string> modifiedPropertyNames = entry.GetModifiedProperties().ToList();
			#region Assert payslip details

			// A change to start date, leave date or period type can change which payslips should
			// exist. Payslips are therefore checked again before the starter and leaver flags are
			// updated.
			if (modifiedPropertyNames.Contains("StartDate") || modifiedPropertyNames.Contains("LeaveDate") || modifiedPropertyNames.Contains("PeriodTypeId"))
				AssertPayslips();

			#endregion
			#region Record is starter

			if (modifiedPropertyNames.Contains("StartDate"))
			{
				if (StartDate != null)
					Payslips.FirstOrDefault(e => e.Period.StartDate <= StartDate.Value && e.Period.EndDate >= StartDate.Value)?.UpdateIsStarter();
				else
				{
					// ToList takes a snapshot, because UpdateIsStarter may change the IsStarter
					// flag being filtered on.
					foreach (Payslip payslip in Payslips.Where(e => e.IsStarter).ToList())
						payslip.UpdateIsStarter();
				}
			}

			#endregion
			#region Record is leaver

			if (modifiedPropertyNames.Contains("LeaveDate"))
			{
				if (LeaveDate != null)
					Payslips.FirstOrDefault(e => e.Period.StartDate <= LeaveDate.Value && e.Period.EndDate >= LeaveDate.Value)?.UpdateIsLeaver();
				else
				{
					foreach (Payslip payslip in Payslips.Where(e => e.IsLeaver).ToList())
						payslip.UpdateIsLeaver();
				}
			}

			#endregion

			// Get editable payslip, if present.
			Payslip payslipToCalculate = GetOpenPayslip();
			// When there is an editable payslip...
			if (payslipToCalculate != null)
			{
				#region Recalculate payslip
				// ...when modified...
				if ((payslipToCalculate.EntityState == System.Data.Entity.EntityState.Modified
					// ...with Annual/Period, Adjustment, Additions, Deductions properties...
					&& Context.ObjectStateManager.GetObjectStateEntry(payslipToCalculate).GetModifiedProperties().Any(e => OnSavingPayslipCalculationTriggerPropertyNames.Contains(e)))
					// or EncryptedPpsNumber updated (as it may modify IsEarlyStatePension property)
					|| modifiedPropertyNames.Contains("EncryptedPpsNumber")
					// or DateOfBirth updated (as it may modify IsEarlyStatePension property)
					|| modifiedPropertyNames.Contains("DateOfBirth")
					// or IsEarlyStatePension updated (as it modifies period allowed days)
					|| modifiedPropertyNames.Contains("IsEarlyStatePension")
					// or StartDate updated (as it may modify IsStarter property)
					|| modifiedPropertyNames.Contains("StartDate")
					// or LeaveDate updated (as it may modify IsLeaver property)
					|| modifiedPropertyNames.Contains("LeaveDate")
					// or IsExcludedFromUscConcessionInWeek53 updated
					|| modifiedPropertyNames.Contains("IsExcludedFromUscConcessionInWeek53")
					// or Previous Employment details updated
					|| modifiedPropertyNames.Any(e => e.StartsWith("PreviousEmployment"))
					// or Starting SSP position updated
					|| modifiedPropertyNames.Any(e => e.StartsWith("Starting")))
				{
					// A change to the starting SSP figures only needs the SSP part recalculated.
					// Any other trigger runs the full calculation.
					if (modifiedPropertyNames.Contains("StartingCumulativeSspAllowedDays") || modifiedPropertyNames.Contains("StartingCumulativeSsp"))
					{
						payslipToCalculate.CalculatePreCumulativeSspAllowedDays();
						payslipToCalculate.CalculateSsp();
					}
					else
						payslipToCalculate.Calculate();
				}

				// The PPS number, employment id and reference take part in matching retrieved RPN
				// and AEPN records, so the match status is checked again.
				if (modifiedPropertyNames.Contains("EncryptedPpsNumber") || modifiedPropertyNames.Contains("EmploymentId") || modifiedPropertyNames.Contains("Reference"))
				{
					payslipToCalculate.CheckRpnRetrievedOrMatchedStatus();
					payslipToCalculate.CheckAepnRetrievedOrMatchedStatus(false, false);
				}
				#endregion

			}

			// Update payslip when day that was changed has Payslip children.
			if (modifiedPropertyNames.Contains("IsMondayWorked") || modifiedPropertyNames.Contains("IsTuesdayWorked") || modifiedPropertyNames.Contains("IsWednesdayWorked") || modifiedPropertyNames.Contains("IsThursdayWorked") || modifiedPropertyNames.Contains("IsFridayWorked") || modifiedPropertyNames.Contains("IsSaturdayWorked") || modifiedPropertyNames.Contains("IsSundayWorked"))
				OnWorkingDaysChanged(true);

			if (modifiedPropertyNames.Contains("DateOfBirth"))
			{
				// The original date may be null, so the type check guards the cast. Both the old
				// and the new birthday are invalidated.
				if (entry.OriginalValues["DateOfBirth"] is DateTime)
					entities.Employer?.InvalidateDay(Constants.GetDateInTaxYear((DateTime)entry.OriginalValues["DateOfBirth"]), true);
				if (DateOfBirth != null)
					entities.Employer?.InvalidateDay(Constants.GetDateInTaxYear(DateOfBirth.Value), true);
			}

			// Reset the Id used in nodes so that it is recalculated on the next use.
			if (modifiedPropertyNames.Contains("EncryptedPpsNumber") || modifiedPropertyNames.Contains("EmploymentId") || modifiedPropertyNames.Contains("WorksNumber") || modifiedPropertyNames.Contains("Reference") || modifiedPropertyNames.Contains("Name") || modifiedPropertyNames.Contains("Surname") || modifiedPropertyNames.Contains("StartDate"))
				_lineItemIdSuffix = null;
		}

		/// <summary>
		/// Copies the tax, PRSI, rate, previous-employment and CSO settings from a payslip onto the
		/// employee. Department associations are replaced rather than merged.
		/// </summary>
		public void CopyPayslipSettings(Payslip payslip)
		{
			CalculationBasis = payslip.CalculationBasis;
			PayeStatus = payslip.PayeStatus;
			HasPayeMarginalRateRelief = payslip.HasPayeMarginalRateRelief;
			PeriodPayeCredit = payslip.PeriodPayeCredit;
			AnnualPayeCredit = payslip.AnnualPayeCredit;
			PeriodPayeCutOffPoint = payslip.PeriodPayeCutOffPoint;
			AnnualPayeCutOffPoint = payslip.AnnualPayeCutOffPoint;
			UscStatus = payslip.UscStatus;
			PeriodUscCutOffPoint1 = payslip.PeriodUscCutOffPoint1;
			PeriodUscCutOffPoint2 = payslip.PeriodUscCutOffPoint2;
			PeriodUscCutOffPoint3 = payslip.PeriodUscCutOffPoint3;
			AnnualUscCutOffPoint1 = payslip.AnnualUscCutOffPoint1;
			AnnualUscCutOffPoint2 = payslip.AnnualUscCutOffPoint2;
			AnnualUscCutOffPoint3 = payslip.AnnualUscCutOffPoint3;
			PrsiStatus = payslip.PrsiStatus;
			PrsiType = payslip.PrsiType;
			AscCalculationMethod = payslip.AscCalculationMethod;
			HourlyRate = payslip.HourlyRate;
			DailyRate = payslip.DailyRate;

			foreach (EmployeeDepartmentAssociation association in DepartmentAssociations.ToList())
				Context.DeleteObject(association);
			foreach (PayslipDepartmentAssociation associatedDepartment in payslip.DepartmentAssociations)
			{
				// The new object is not stored in a variable. Setting Employee to this is what
				// attaches it to the employee.
				EmployeeDepartmentAssociation newAssociateDepartment = new EmployeeDepartmentAssociation(true) { Department = associatedDepartment.Department, IsPrimary = associatedDepartment.IsPrimary, Weighting = associatedDepartment.Weighting, Employee = this, IsUpdating = false };
			}

			PreviousEmploymentPayeablePay = payslip.PreviousEmploymentPayeablePay;
			PreviousEmploymentPaye = payslip.PreviousEmploymentPaye;
			PreviousEmploymentUscablePay = payslip.PreviousEmploymentUscablePay;
			PreviousEmploymentUsc = payslip.PreviousEmploymentUsc;
			PreviousEmploymentAscablePay = payslip.PreviousEmploymentAscablePay;
			PreviousEmploymentAsc = payslip.PreviousEmploymentAsc;
			PreviousEmploymentEmergencyWeeks = payslip.PreviousEmploymentEmergencyWeeks;
			PreviousEmploymentSspAllowedDays = payslip.PreviousEmploymentSspAllowedDays;

			CsoJobType = payslip.CsoJobType;
			CsoRole = payslip.CsoRole;
			CsoHoursPerWeek = payslip.CsoHoursPerWeek;
			CsoIsMinimumWage = payslip.CsoIsMinimumWage;
			CsoIsExcluded = payslip.CsoIsExcluded;
		}

		#endregion ######################################################################

		/// <summary>Gets the starting period type to use for the first payslip after import.</summary>
		/// <returns>Returns a value if one is available or null.</returns>
		internal PeriodType GetStartingPeriodType()
		{
			if (PeriodType != null)
				return PeriodType;

			if (!PeriodTypeAssociations.Any())
				return null;
			// With no own period type, the association with the lowest Order is used.
			return PeriodTypeAssociations.OrderBy(e => e.Order).First().PeriodType;
		}

		/// <summary>Gets the current period type to use for the first editable payslip even when closed payslips are present for another period type.</summary>
		/// <returns>Returns a value if one is available or null.</returns>
		public PeriodType GetCurrentPeriodType()
		{
			if (PeriodType != null)
				return PeriodType;

			// Attempt to get the period type from the last Open payslip.
			Payslip openPayslip = GetOpenPayslip();
			// A detached open payslip is skipped, because its PeriodType navigation may not be
			// usable.
			if (openPayslip != null && openPayslip.EntityState != System.Data.Entity.EntityState.Detached)
				return openPayslip.PeriodType;
			// or attempt to get the period type from the last Closed payslip.
			if (HasOnlyClosedPayslips)
			{
				Payslip lastPayslip = GetMostRecentlyClosedPayslip();
				if (lastPayslip != null && lastPayslip.EntityState != System.Data.Entity.EntityState.Detached)
					return lastPayslip.PeriodType;
			}

			// Go through the period type associations until one where there is no closed payslip covering the entire period range is found.
			foreach (EmployeePeriodTypeAssociation association in PeriodTypeAssociations.OrderBy(e => e.Order))
			{
				// An association counts as finished when a closed payslip exists for its last
				// period number (ToNumber). The first association not finished is returned.
				if (!Payslips.Any(e => !e.IsOpen && e.Period.Type == association.PeriodType && e.Period.Number == association.ToNumber))
					return association.PeriodType;
			}
			return null;
		}

		/// <summary>Gets the ending period type to use for the last payslip even when closed payslips are present for another period type.</summary>
		/// <returns>Returns a value if one is available or null.</returns>
		internal PeriodType GetEndingPeriodType()
		{
			// Get the period type from the last Closed payslip.
			Payslip lastPayslip = GetMostRecentlyClosedPayslip();
			// If there is no closed payslip use the default latest editable payslip instead.
			if (lastPayslip == null)
				return GetCurrentPeriodType();
			// A closed payslip always takes priority over the current period type.
			return lastPayslip.PeriodType;
		}

		/// <summary>Determines if the Employee has any weeks that will take the year past 52.</summary>
		/// <returns>True if Employee has any years that go past 52 weeks; otherwise false.</returns>
		public bool HasWeek53()
		{
			if (this.PeriodType != null)
			{
				// Only weekly-based period types can have a week 53.
				return this.PeriodType.PeriodTypeBasis == PeriodTypeBasis.Weekly
					? this.PeriodType.Periods.Any(e => e.IsWeek53())
					: false;
			}
			else if (PeriodTypeAssociations.Any())
			{
				// When there are only associations, fixed period type ids with their final period
				// numbers (1 with 53, 2 with 54, 3 with 56) mark a year that runs past 52 weeks.
				// Only id 1 also checks the weekly basis.
				return PeriodTypeAssociations.Any(e => (e.PeriodType.PeriodTypeBasis == PeriodTypeBasis.Weekly && e.PeriodTypeId == 1 && e.ToNumber == 53) || (e.PeriodTypeId == 2 && e.ToNumber == 54) || (e.PeriodTypeId == 3 && e.ToNumber == 56));
			}
			else
				return false;
		}

	}
}
