/*
 * Builds the JSON request body for a payroll submission from a list of payslips, storing it in
 * RequestJson and optionally flagging the owning submission as Populating and then Idle. A
 * deletion submission writes only the line item IDs of earlier accepted submissions from the same
 * payroll run. Any other submission first builds one PsrPayslipAssociation per payslip with a
 * generated or overridden line item ID, then writes one JSON object per association. Per-payslip
 * settings can override line item IDs, previous IDs and start or leave dates. Money totals are
 * summed over the payslip and its pre-paid payslips, and some are also stored on the association.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Objects.DataClasses;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Belvovan.IE.Workings;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data
{
	public partial class Psr : IRosSubmissionSource, IOnSaving
	{
		/// <summary>
		/// Settings are optional per payslip, and a missing dictionary or entry falls back to
		/// automatic handling. isForceCorrection makes every generated line item ID unique and
		/// makes previousLineItemID point at the last accepted line. If an exception is thrown, the
		/// submission status is left as Populating because nothing resets it.
		/// </summary>
		public async Task Populate(List<Payslip> payslips, RosSubmission submission, Dictionary<Payslip, PsrPayslipAssociationSettings> settingsDictionary, bool isForceCorrection = false)
		{
			if (submission != null)
				submission.Status = RosSubmissionStatus.Populating;

			// Associations are rebuilt on every call, so repeated calls do not add duplicates; in
			// deletion mode they remain empty.
			this.PayslipAssociations.Clear();

			if (this.IsDeletion)
			{
				// Json output
				using (StringWriter sw = new StringWriter())
				{
					using (JsonTextWriter writer = new JsonTextWriter(sw))
					{
						await writer.WriteStartObjectAsync();

						await writer.WriteStartArrayAsync("lineItemIDsToDelete");

						foreach (var payslip in payslips)
						{
							// Picks the most recently sent association for this payslip, whether
							// or not it was accepted, so it can be checked before its line is
							// deleted.
							var lastSentAssociation = payslip.PsrAssociations.Where(e => e.DateSent.HasValue).OrderByDescending(e => e.DateSent).FirstOrDefault();

							// A payslip is skipped unless its latest send was accepted, came from
							// a non-manual submission and has the same payroll run reference,
							// compared case-sensitively. Skipped payslips add nothing, so the
							// array can end up empty.
							if (lastSentAssociation == null || !lastSentAssociation.DateAccepted.HasValue || lastSentAssociation.Psr.IsManual || !string.Equals(lastSentAssociation.Psr.PayrollRunReference, this.PayrollRunReference, StringComparison.Ordinal))
								continue;

							await writer.WriteStartObjectAsync();
							await writer.WritePropertyNameAndValueAsync("lineItem", lastSentAssociation.LineItemId);
							await writer.WriteEndObjectAsync();
						}

						await writer.WriteEndArrayAsync();
						await writer.WriteEndObjectAsync();
					}

					// The whole JSON text replaces any earlier RequestJson.
					this.RequestJson = sw.ToString();
				}
			}
			else
			{
				foreach (var payslip in payslips)
				{
					if (this.IsManual)
					{
						// Manual submissions get a fixed indicator instead of a generated ID, and
						// the previous-ID logic below is skipped for them.
						this.PayslipAssociations.Add(new PsrPayslipAssociation() { Payslip = payslip, LineItemId = NotApplicableIndicator });
					}
					else
					{
						PsrPayslipAssociationSettings setting = null;
						// setting stays null when the dictionary is null or has no entry for this
						// payslip.
						settingsDictionary?.TryGetValue(payslip, out setting);

						string aLineItemId;

						// An override is used only when handling is not Auto and the overriding ID
						// is non-empty; otherwise the ID is generated.
						if (setting == null || setting.LineItemIdHandling == PsrPayslipAssociationFieldHandling.Auto || string.IsNullOrEmpty(setting.OverridingLineItemId))
						{
							// Needs to conform to the regex ^([a-zA-Z0-9_\-]{1,50})$
							aLineItemId = string.Format("{0}{1}-{2}", payslip.Period.Type.ShortName, payslip.Period.Number, payslip.Employee.LineItemIdSuffix).RemoveMatchingPattern("[^A-Za-z0-9_\\-]").UpToLength(50);

							// A timestamp suffix makes the ID unique when the payslip demands it,
							// when a correction is forced or pending, or when the generated ID
							// equals a forced previous ID, which would otherwise reference itself.
							// Truncating to 34 characters leaves room for "-yyyyMMdd-HHmmss": 34 +
							// 1 + 15 = 50, keeping the 50-character limit.
							if (payslip.IsForceUniqueLineItemIdOnPsr || isForceCorrection || payslip.PsrStatus == PsrStatus.CorrectionNotSent || (setting?.PreviousLineItemIdHandling == PsrPayslipAssociationFieldHandling.ForceInclude && string.Equals(setting.OverridingPreviousLineItemId, aLineItemId, StringComparison.OrdinalIgnoreCase)))
								aLineItemId = aLineItemId.UpToLength(34) + $"-{this.Period.Context.GetVirtualCurrentDateTime():yyyyMMdd-HHmmss}";
						}
						else
							aLineItemId = setting.OverridingLineItemId;

						// Overriding IDs are used exactly as given, without the cleanup or
						// truncation applied to generated ones.
						this.PayslipAssociations.Add(new PsrPayslipAssociation() { Payslip = payslip, LineItemId = aLineItemId });
					}
				}

				// Json output
				using (StringWriter sw = new StringWriter())
				{
					using (JsonTextWriter writer = new JsonTextWriter(sw))
					{
						// This format applies to DateTime values written directly, such as
						// dateOfBirth, startDate and leaveDate.
						writer.DateFormatString = "yyyy-MM-dd";
						await writer.WriteStartObjectAsync();

						await writer.WriteStartArrayAsync("payslips");

						foreach (var aPsrPayslipAssociation in this.PayslipAssociations)
						{
							var payslip = aPsrPayslipAssociation.Payslip;
							// All monetary and week totals below are summed across this list, so a
							// payslip that covers pre-paid periods reports their combined figures.
							var cumulativePayslips = payslip.GetThisAndPrePaidPayslips().ToList();
							var employee = payslip.Employee;
							PsrPayslipAssociationSettings setting = null;
							settingsDictionary?.TryGetValue(payslip, out setting);

							await writer.WriteStartObjectAsync();
							await writer.WritePropertyNameAndValueAsync("lineItemID", aPsrPayslipAssociation.LineItemId);
							if (!this.IsManual)
							{
								// This branch applies only when an explicit setting exists.
								// ForceInclude with a non-empty override writes that ID. Any
								// handling other than Auto or ForceInclude writes nothing.
								// ForceInclude with an empty override falls through to the
								// automatic branch.
								if (setting != null && setting.PreviousLineItemIdHandling != PsrPayslipAssociationFieldHandling.Auto && (setting.PreviousLineItemIdHandling != PsrPayslipAssociationFieldHandling.ForceInclude || !string.IsNullOrEmpty(setting.OverridingPreviousLineItemId)))
								{
									if (setting.PreviousLineItemIdHandling == PsrPayslipAssociationFieldHandling.ForceInclude)
										await writer.WritePropertyNameAndValueAsync("previousLineItemID", setting.OverridingPreviousLineItemId);
								}
								else if (isForceCorrection || payslip.PsrStatus == PsrStatus.CorrectionNotSent)
								{
									// The automatic previous ID is the most recently sent line
									// that was also accepted. It is omitted if that line came from
									// a manual or deletion submission.
									var previousSentAssociation = payslip.PsrAssociations.Where(e => e.DateSent.HasValue && e.DateAccepted.HasValue).OrderByDescending(e => e.DateSent).FirstOrDefault();

									if (previousSentAssociation != null && !previousSentAssociation.Psr.IsManual && !previousSentAssociation.Psr.IsDeletion)
										await writer.WritePropertyNameAndValueAsync("previousLineItemID", previousSentAssociation.LineItemId);
								}
							}

							// The employeeID object is written only when a PPS number exists;
							// employmentID is added inside it only when present.
							if (!string.IsNullOrEmpty(employee.PpsNumber))
							{
								await writer.WriteStartObjectAsync("employeeID");
								await writer.WritePropertyNameAndValueAsync("employeePpsn", employee.PpsNumber);
								if (!string.IsNullOrEmpty(employee.EmploymentId))
									await writer.WritePropertyNameAndValueAsync("employmentID", employee.EmploymentId);

								await writer.WriteEndObjectAsync();
							}

							// "An identifier allocated and controlled by the employer or their recogonised body/representative. This can only be Alpha-Numeric"
							// These identifiers apparently have a maximum length of 30. Revenue's own software truncates if longer.
							if (!string.IsNullOrEmpty(employee.Reference))
								await writer.WritePropertyNameAndValueAsync("employerReference", employee.Reference);
							else
								await writer.WritePropertyNameAndValueAsync("employerReference", employee.Guid);

							// Names are written as stored, with no trimming or check for empty
							// values.
							await writer.WriteStartObjectAsync("name");
							await writer.WritePropertyNameAndValueAsync("firstName", employee.Name);
							await writer.WritePropertyNameAndValueAsync("familyName", employee.Surname);
							await writer.WriteEndObjectAsync();

							// The address object is always written, and countryCode always goes
							// inside it even when no lines, county or eircode exist.
							await writer.WriteStartObjectAsync("address");
							// Only supply an address when one has actually been input
							if (!string.IsNullOrEmpty(employee.AddressLine1) ||
							    !string.IsNullOrEmpty(employee.AddressLine2) ||
							    !string.IsNullOrEmpty(employee.AddressLine3))
							{
								// Blank lines are skipped, so populated lines are sent in their
								// original order without empty entries.
								await writer.WriteStartArrayAsync("addressLines");
								if (!string.IsNullOrEmpty(employee.AddressLine1))
								{
									await writer.WriteStartObjectAsync();
									await writer.WritePropertyNameAndValueAsync("addressLine", employee.AddressLine1);
									await writer.WriteEndObjectAsync();
								}

								if (!string.IsNullOrEmpty(employee.AddressLine2))
								{
									await writer.WriteStartObjectAsync();
									await writer.WritePropertyNameAndValueAsync("addressLine", employee.AddressLine2);
									await writer.WriteEndObjectAsync();
								}

								if (!string.IsNullOrEmpty(employee.AddressLine3))
								{
									await writer.WriteStartObjectAsync();
									await writer.WritePropertyNameAndValueAsync("addressLine", employee.AddressLine3);
									await writer.WriteEndObjectAsync();
								}

								await writer.WriteEndArrayAsync();
							}

							if (employee.County != null)
							{
								// The county enum member name is sent in upper case.
								await writer.WritePropertyNameAndValueAsync("county", employee.County.Value.ToString().ToUpper());
							}

							if (!string.IsNullOrEmpty(employee.Eircode))
							{
								await writer.WritePropertyNameAndValueAsync("eircode", employee.Eircode);
							}

							// The country enum member name is sent unchanged.
							await writer.WritePropertyNameAndValueAsync("countryCode", employee.Country.ToString());
							await writer.WriteEndObjectAsync();

							if (employee.DateOfBirth != null)
								await writer.WritePropertyNameAndValueAsync("dateOfBirth", employee.DateOfBirth.Value);

							// In automatic mode, startDate is sent only on a starter payslip;
							// ForceInclude sends it whenever the employee has a start date. Any
							// other handling omits it.
							if ((setting == null || setting.StartDateHandling == PsrPayslipAssociationFieldHandling.Auto) && payslip.IsStarter && employee.StartDate.HasValue)
								await writer.WritePropertyNameAndValueAsync("startDate", employee.StartDate.Value);
							else if (setting != null && setting.StartDateHandling == PsrPayslipAssociationFieldHandling.ForceInclude && employee.StartDate.HasValue)
								await writer.WritePropertyNameAndValueAsync("startDate", employee.StartDate.Value);

							// In automatic mode, leaveDate is sent on the leaving payslip and on
							// later ones; ForceInclude sends it whenever a leave date exists.
							if ((setting == null || setting.LeaveDateHandling == PsrPayslipAssociationFieldHandling.Auto) && (payslip.IsLeaver || payslip.IsAfterLeaving) && employee.LeaveDate.HasValue)
								await writer.WritePropertyNameAndValueAsync("leaveDate", employee.LeaveDate.Value);
							else if (setting != null && setting.LeaveDateHandling == PsrPayslipAssociationFieldHandling.ForceInclude && employee.LeaveDate.HasValue)
								await writer.WritePropertyNameAndValueAsync("leaveDate", employee.LeaveDate.Value);

							// Any directorship other than None or Proprietary is reported as
							// NON_PROPRIETARY.
							if (employee.Directorship != Directorship.None)
								await writer.WritePropertyNameAndValueAsync("director", employee.Directorship != Directorship.Proprietary ? "NON_PROPRIETARY" : "PROPRIETARY");

							if (employee.IsShadowPayroll)
								await writer.WritePropertyNameAndValueAsync("shadowPayroll", true);

							// Maps period type IDs 1, 2, 3 and 5 to named frequencies; every other
							// ID, including 4, becomes OTHER.
							await writer.WritePropertyNameAndValueAsync("payFrequency", this.Period.Type.Id switch
							{
								1 => "WEEKLY",
								2 => "FORTNIGHTLY",
								3 => "FOUR_WEEKLY",
								5 => "MONTHLY",
								_ => "OTHER"
							});

							// pay period is the highest period number among the payslips covered
							await writer.WritePropertyNameAndValueAsync("payPeriod", cumulativePayslips.Max(e => e.Period.Number));

							// only show number of pay period if weekly
							if (this.Period.Type.PeriodTypeBasis == PeriodTypeBasis.Weekly)
								await writer.WritePropertyNameAndValueAsync("numberOfPayPeriods", this.Period.Type.Periods.Max(e => e.Number));

							// An ignored RPN status, or an RPN marked as no-RPN, leaves rpn null.
							// That omits rpnNumber and makes the exclusionOrder flag be written
							// below.
							var rpn = payslip.RpnStatus != RpnStatus.Ignored ? payslip.GetRpn() : null;
							if (rpn is { IsNoRpn: true })
								rpn = null;

							if (rpn != null)
								await writer.WritePropertyNameAndValueAsync("rpnNumber", rpn.Number);

							// tax credits is cumulative value of credits, we need to cumulate these for irregularly paid employees
							decimal cumulativeTaxCredit, cumulativeTaxCutOff;

							// Emergency basis sends zero credits. The period cut-off times the
							// number of periods in the year gives an annual figure, which is
							// scaled by the ratio for the last covered relative period number and
							// rounded down to the penny. A non-positive cut-off sends zero.
							if (payslip.CalculationBasis == CalculationBasis.Emergency)
							{
								cumulativeTaxCredit = 0.0m;
								var tempCutOffPoint = Calculator.GetEmergencyPeriodPayeCutOffPoint(payslip) * payslip.Period.Type.NumberInYear;
								if (tempCutOffPoint > 0.0m)
								{
									var emergencyTaxCreditCalculationRatio = Calculator.GetCumulativeCalculationRatio(payslip.Period.PayrollPeriodType, cumulativePayslips.Last().RelativePeriodNumber);
									cumulativeTaxCutOff = (tempCutOffPoint * emergencyTaxCreditCalculationRatio).RoundDownPenny();
								}
								else
								{
									cumulativeTaxCutOff = 0.0m;
								}
							}
							else if (payslip.CalculationBasis == CalculationBasis.Cumulative)
							{
								// Cumulative basis scales the annual credit and cut-off by the
								// ratio for the last covered period number, rounding each down to
								// the penny.
								var cumulativeTaxCreditCalculationRatio = Calculator.GetCumulativeCalculationRatio(payslip.Period.PayrollPeriodType, cumulativePayslips.Last().PeriodNumber);
								cumulativeTaxCredit = (payslip.AnnualPayeCredit * cumulativeTaxCreditCalculationRatio).RoundDownPenny();
								cumulativeTaxCutOff = (payslip.AnnualPayeCutOffPoint * cumulativeTaxCreditCalculationRatio).RoundDownPenny();
							}
							else
							{
								// Any other basis, such as week 1, sends the single-period credit
								// and cut-off unchanged.
								cumulativeTaxCredit = payslip.PeriodPayeCredit;
								cumulativeTaxCutOff = payslip.PeriodPayeCutOffPoint;
							}

							await writer.WritePropertyNameAndValueAsync("taxCredits", cumulativeTaxCredit);

							await writer.WriteStartArrayAsync("taxRates");
							// The loop runs once, writing a single rate entry with index 1 that
							// carries the cut-off computed above.
							for (int i = 1; i <= 1; i++)
							{
								await writer.WriteStartObjectAsync();
								await writer.WritePropertyNameAndValueAsync("index", i);
								await writer.WritePropertyNameAndValueAsync("rateCutOff", cumulativeTaxCutOff);
								await writer.WriteEndObjectAsync();
							}

							await writer.WriteEndArrayAsync();

							// Any basis other than Cumulative or WeekOne is reported as EMERGENCY.
							await writer.WritePropertyNameAndValueAsync("incomeTaxCalculationBasis", payslip.CalculationBasis switch
							{
								CalculationBasis.Cumulative => "CUMULATIVE",
								CalculationBasis.WeekOne => "WEEK_1",
								_ => "EMERGENCY"
							});

							// This is true only when every covered payslip has an exclusion order;
							// a single payslip without one makes it false.
							var anyExclusionOrders = cumulativePayslips.All(e => e.HasPayeExclusionOrder);
							// The flag is written as the text of the boolean when an exclusion
							// applies or when there is no RPN; otherwise it is omitted.
							if (anyExclusionOrders || rpn == null)
								await writer.WritePropertyNameAndValueAsync("exclusionOrder", anyExclusionOrders.ToString());

							// payDate passes through the environment conversion rather than the
							// writer's date format, and it requires PayDate to have a value.
							await writer.WritePropertyNameAndValueAsync("payDate", RosSubmission.ConvertDateForEnvironment(payslip.PayDate.Value));

							await writer.WritePropertyNameAndValueAsync(
								"grossPay",
								cumulativePayslips.Sum(e => e.GrossPayForPsr));

							// These cumulative tax totals are allowed for, but not honoured by Revenue if they don't match the initial cumulative figures
							// Hence they are unused although would be convenient for correction submissions.
							await writer.WritePropertyNameAndValueAsync("payForIncomeTax",
								anyExclusionOrders ? 0.0m : cumulativePayslips.Sum(e => e.PayeablePay)
							);
							// The assignment stores the PAYE total on the association at the same
							// time as writing it; USC and PRSI are recorded the same way further
							// down.
							await writer.WritePropertyNameAndValueAsync("incomeTaxPaid", aPsrPayslipAssociation.Paye = cumulativePayslips.Sum(e => e.Paye));

							// For PRSI exempt PayeClasses
							if (cumulativePayslips.Any(e => e.PrsiStatus == PrsiStatus.Ordinary))
							{
								// One Ordinary payslip among the covered ones is enough to report
								// the PRSI-able pay of all of them as non-exempt.
								await writer.WritePropertyNameAndValueAsync("payForEmployeePRSI", cumulativePayslips.Sum(e => e.EmployeePrsiablePay));
								await writer.WritePropertyNameAndValueAsync("payForEmployerPRSI", cumulativePayslips.Sum(e => e.EmployerPrsiablePay));
								// set false instead of nulling so we can forcefully set starter date in correction submits
								await writer.WritePropertyNameAndValueAsync("prsiExempt", false);
							}
							else
							{
								// When none is Ordinary, pay is reported as zero and the exemption
								// reason comes from the current payslip's status only; any
								// unlisted status becomes OTHER.
								await writer.WritePropertyNameAndValueAsync("payForEmployeePRSI", 0.0m);
								await writer.WritePropertyNameAndValueAsync("payForEmployerPRSI", 0.0m);
								await writer.WritePropertyNameAndValueAsync("prsiExempt", true);

								if (payslip.PrsiStatus == PrsiStatus.A1PortableDocument)
									await writer.WritePropertyNameAndValueAsync("prsiExemptionReason", "A_1_PORTABLE_DOCUMENT");
								else if (payslip.PrsiStatus == PrsiStatus.CertificateOfCoverage)
									await writer.WritePropertyNameAndValueAsync("prsiExemptionReason", "CERTIFICATE_OF_COVERAGE");
								else if (payslip.PrsiStatus == PrsiStatus.PostedWorkerOtherNotification)
									await writer.WritePropertyNameAndValueAsync("prsiExemptionReason", "POSTED_WORKER_OTHER_NOTIFICATION");
								else if (payslip.PrsiStatus == PrsiStatus.FamilyMember)
									await writer.WritePropertyNameAndValueAsync("prsiExemptionReason", "FAMILY_MEMBER");
								else if (payslip.PrsiStatus == PrsiStatus.Under16)
									await writer.WritePropertyNameAndValueAsync("prsiExemptionReason", "UNDER_16");
								else if (payslip.PrsiStatus == PrsiStatus.SocialWelfareScheme)
									await writer.WritePropertyNameAndValueAsync("prsiExemptionReason", "SOCIAL_WELFARE_SCHEME");
								else
									await writer.WritePropertyNameAndValueAsync("prsiExemptionReason", "OTHER");
							}

							// Each distinct subclass name gets one entry with its summed weeks.
							// For example, two payslips of one subclass with 1 week each and one
							// payslip of another subclass give entries of 2 and 1.
							await writer.WriteStartArrayAsync("prsiClassDetails");
							// Send over insurable weeks per distinct prsiClass
							foreach (var prsiSubclass in cumulativePayslips.Select(e => e.EmployeePrsiSubclassName).Distinct())
							{
								await writer.WriteStartObjectAsync();
								await writer.WritePropertyNameAndValueAsync("prsiClass", prsiSubclass);
								await writer.WritePropertyNameAndValueAsync("insurableWeeks", cumulativePayslips.Where(e => e.EmployeePrsiSubclassName == prsiSubclass).Sum(e => e.InsurableWeeks));
								await writer.WriteEndObjectAsync();
							}

							await writer.WriteEndArrayAsync();

							// PRSI paid follows the same Ordinary test as the PRSI pay above; when
							// it fails, the association's PRSI total is zero and no PRSI paid is
							// written.
							if (cumulativePayslips.Any(e => e.PrsiStatus == PrsiStatus.Ordinary))
							{
								await writer.WritePropertyNameAndValueAsync("employeePRSIPaid", cumulativePayslips.Sum(e => e.EmployeePrsi));
								await writer.WritePropertyNameAndValueAsync("employerPRSIPaid", cumulativePayslips.Sum(e => e.EmployerPrsi));
								aPsrPayslipAssociation.Prsi = cumulativePayslips.Sum(e => e.EmployeePrsi + e.EmployerPrsi);
							}
							else
							{
								aPsrPayslipAssociation.Prsi = 0.0m;
							}

							// USC pay is zeroed under an exclusion order, and uscStatus is EXEMPT
							// only when every covered payslip is exempt.
							await writer.WritePropertyNameAndValueAsync("payForUSC", !anyExclusionOrders ? cumulativePayslips.Sum(e => e.UscablePay) : 0.0m);
							await writer.WritePropertyNameAndValueAsync("uscStatus", cumulativePayslips.All(e => e.IsExemptFromUsc) ? "EXEMPT" : "ORDINARY");
							await writer.WritePropertyNameAndValueAsync("uscPaid", aPsrPayslipAssociation.Usc = cumulativePayslips.Sum(e => e.Usc));
							// LPT is always stored on the association but written only when
							// non-zero.
							aPsrPayslipAssociation.Lpt = cumulativePayslips.Sum(e => e.Lpt);
							if (aPsrPayslipAssociation.Lpt != 0.0m)
								await writer.WritePropertyNameAndValueAsync("lptDeducted", aPsrPayslipAssociation.Lpt);
							var grossMedicalInsurance = cumulativePayslips.Sum(e => e.NotionalPayOfMedicalInsurance);
							if (grossMedicalInsurance != 0.0m)
								await writer.WritePropertyNameAndValueAsync("grossMedicalInsurance", grossMedicalInsurance);

							var shareBasedRemuneration = cumulativePayslips.Sum(e => e.NotionalPayOfShareBasedRemuneration);
							if (shareBasedRemuneration != 0.0m)
								await writer.WritePropertyNameAndValueAsync("shareBasedRemuneration", shareBasedRemuneration);

							// Other taxable benefits are all notional pay minus the share-based
							// portion, which is reported separately above.
							var otherTaxableBenefits = cumulativePayslips.Sum(e => e.NotionalPay - e.NotionalPayOfShareBasedRemuneration);

							if (otherTaxableBenefits != 0.0m)
								await writer.WritePropertyNameAndValueAsync("taxableBenefits", otherTaxableBenefits);

							// Lump-sum additions are split by whether PAYE was deducted, and each
							// total is rounded to the nearest penny before its zero test.
							var taxableLumpSum = (cumulativePayslips.SelectMany(f => f.Additions.Where(e => e.SpecialType == AdditionSpecialType.LumpSum && e.IsPayeDeducted)).Sum(e => e.Amount)).RoundToNearestPenny();

							if (taxableLumpSum != 0.0m)
								await writer.WritePropertyNameAndValueAsync("taxableLumpSum", taxableLumpSum);

							var nonTaxableLumpSum = (cumulativePayslips.SelectMany(f => f.Additions.Where(e => e.SpecialType == AdditionSpecialType.LumpSum && !e.IsPayeDeducted)).Sum(e => e.Amount)).RoundToNearestPenny();

							if (nonTaxableLumpSum != 0.0m)
								await writer.WritePropertyNameAndValueAsync("nonTaxableLumpSum", nonTaxableLumpSum);

							// Tracing numbers come only from RBS scheme deductions; blank ones are
							// dropped and duplicates are sent once.
							var anyRbsTracingNumbers = cumulativePayslips.SelectMany(e => e.PensionSchemeDeductions.Where(f => f.PensionScheme.PensionSchemeType == PensionSchemeType.Rbs)).Select(e => e.PensionTracingNumber).Where(e => !string.IsNullOrEmpty(e)).Distinct().ToList();

							if (anyRbsTracingNumbers.Count > 0)
							{
								await writer.WriteStartArrayAsync("pensionTracingNumbers");

								foreach (var aTracingNumber in anyRbsTracingNumbers)
								{
									await writer.WriteStartObjectAsync();
									await writer.WritePropertyNameAndValueAsync("pensionTracingNumber", aTracingNumber);
									await writer.WriteEndObjectAsync();
								}

								await writer.WriteEndArrayAsync();
							}

							var rbsContributions = cumulativePayslips.SelectMany(e => e.PensionSchemeDeductions).Where(e => e.PensionScheme.PensionSchemeType == PensionSchemeType.Rbs).ToList();
							// CWPS or NECI deductions cause the RBS totals to be written even
							// without RBS scheme deductions, and their pension amounts are added
							// into the RBS figures.
							if (rbsContributions.Count > 0 || cumulativePayslips.Any(e => e.CwpsDeductions.Any()) || cumulativePayslips.Any(e => e.NeciDeductions.Any()))
							{
								await writer.WritePropertyNameAndValueAsync("employerRBS", rbsContributions.Sum(e => e.EmployerContributionAmount) + cumulativePayslips.Sum(e => e.CwpsEmployerPensionBenefit + e.NeciEmployerPension));
								await writer.WritePropertyNameAndValueAsync("employeeRBS", rbsContributions.Sum(e => e.TotalEmployeeContributionAmount) + cumulativePayslips.Sum(e => e.CwpsEmployeePensionBenefit + e.NeciEmployeePension));
							}

							// PRSA, RAC and PEPP totals are each written only when the covered
							// payslips contain deductions of that scheme type; RAC reports the
							// employee side only.
							var privatePensions = cumulativePayslips.SelectMany(e => e.PensionSchemeDeductions).Where(e => e.PensionScheme.PensionSchemeType == PensionSchemeType.Prsa).ToList();
							if (privatePensions.Count > 0)
							{
								await writer.WritePropertyNameAndValueAsync("employerPRSA", privatePensions.Sum(e => e.EmployerContributionAmount));
								await writer.WritePropertyNameAndValueAsync("employeePRSA", privatePensions.Sum(e => e.TotalEmployeeContributionAmount));
							}

							var racContributions = cumulativePayslips.SelectMany(e => e.PensionSchemeDeductions).Where(e => e.PensionScheme.PensionSchemeType == PensionSchemeType.Rac).ToList();
							if (racContributions.Count > 0)
							{
								await writer.WritePropertyNameAndValueAsync("employeeRAC", racContributions.Sum(e => e.TotalEmployeeContributionAmount));
							}
							
							var peppContributions = cumulativePayslips.SelectMany(e => e.PensionSchemeDeductions).Where(e => e.PensionScheme.PensionSchemeType == PensionSchemeType.Pepp).ToList();
							if (peppContributions.Count > 0)
							{
								await writer.WritePropertyNameAndValueAsync("employerPEPP", peppContributions.Sum(e => e.EmployerContributionAmount));
								await writer.WritePropertyNameAndValueAsync("employeePEPP", peppContributions.Sum(e => e.TotalEmployeeContributionAmount));
							}

							// ASC is written when any covered payslip uses an ASC method, summing
							// ASC over all covered payslips.
							if (cumulativePayslips.Any(e => e.AscCalculationMethod != AscCalculationMethod.NotApplicable))
								await writer.WritePropertyNameAndValueAsync("employeeASC", cumulativePayslips.Sum(e => e.Asc));
							
							await writer.WriteEndObjectAsync();
						}

						await writer.WriteEndArrayAsync();
						await writer.WriteEndObjectAsync();
					}

					this.RequestJson = sw.ToString();
				}
			}

			// Update status
			if (submission != null)
				submission.Status = RosSubmissionStatus.Idle;
		}
	}
}
