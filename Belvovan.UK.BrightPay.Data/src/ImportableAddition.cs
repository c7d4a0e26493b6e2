/*
 * Turns one imported row into zero or more Addition objects and describes the columns such a row
 * can carry. The row arrives in two forms: up to five numbered slots of typed properties, and the
 * raw ImportValues dictionary, whose GUID-shaped keys hold amounts for a specific addition type.
 * AddEquivalentAdditions makes one Addition for each nonzero GUID-keyed amount and one for each
 * nonzero numbered slot, giving every Addition a copy of the ordinary columns and this row's
 * import line number. GetImportProperties and GetCisImportProperties build the employee and
 * subcontractor column lists whose names match these properties and GUID keys. ImportValues must
 * be set before AddEquivalentAdditions is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Belvovan.Utilities.Importing;

#pragma warning disable 1591

namespace Belvovan.UK.BrightPay.Data
{
	public class ImportableAddition : IPostProcessImport
	{
		/// <summary>
		/// Slot 1 of five; each slot's property names equal the columns GetAdditionImportProperties
		/// builds for i = 1..5 with no prefix, such as Description1 and Amount1.
		/// </summary>
		public string Description1 { get; set; }
		public decimal? Amount1 { get; set; }
		public string Department1 { get; set; }
		/// <summary>
		/// The flags are nullable because ImportAddition copies one onto the Addition only when it
		/// has a value; a null flag leaves the Addition's own default in place.
		/// </summary>
		public Boolean? IsPayeDeducted1 { get; set; }
		public Boolean? IsNationalInsuranceDeducted1 { get; set; }
		public Boolean? IsEmployeePensionDeducted1 { get; set; }
		public Boolean? IsEmployerPensionDeducted1 { get; set; }
		public Boolean? IsCisDeductionDeducted1 { get; set; }
		public Boolean? IsContributesToMinimumWageGross1 { get; set; }
		public Boolean? IsNotional1 { get; set; }

		public string Description2 { get; set; }
		public decimal? Amount2 { get; set; }
		public string Department2 { get; set; }
		public Boolean? IsPayeDeducted2 { get; set; }
		public Boolean? IsNationalInsuranceDeducted2 { get; set; }
		public Boolean? IsEmployeePensionDeducted2 { get; set; }
		public Boolean? IsEmployerPensionDeducted2 { get; set; }
		public Boolean? IsCisDeductionDeducted2 { get; set; }
		public Boolean? IsContributesToMinimumWageGross2 { get; set; }
		public Boolean? IsNotional2 { get; set; }

		public string Description3 { get; set; }
		public decimal? Amount3 { get; set; }
		public string Department3 { get; set; }
		public Boolean? IsPayeDeducted3 { get; set; }
		public Boolean? IsNationalInsuranceDeducted3 { get; set; }
		public Boolean? IsEmployeePensionDeducted3 { get; set; }
		public Boolean? IsEmployerPensionDeducted3 { get; set; }
		public Boolean? IsCisDeductionDeducted3 { get; set; }
		public Boolean? IsContributesToMinimumWageGross3 { get; set; }
		public Boolean? IsNotional3 { get; set; }

		public string Description4 { get; set; }
		public decimal? Amount4 { get; set; }
		public string Department4 { get; set; }
		public Boolean? IsPayeDeducted4 { get; set; }
		public Boolean? IsNationalInsuranceDeducted4 { get; set; }
		public Boolean? IsEmployeePensionDeducted4 { get; set; }
		public Boolean? IsEmployerPensionDeducted4 { get; set; }
		public Boolean? IsCisDeductionDeducted4 { get; set; }
		public Boolean? IsContributesToMinimumWageGross4 { get; set; }
		public Boolean? IsNotional4 { get; set; }

		public string Description5 { get; set; }
		public decimal? Amount5 { get; set; }
		public string Department5 { get; set; }
		public Boolean? IsPayeDeducted5 { get; set; }
		public Boolean? IsNationalInsuranceDeducted5 { get; set; }
		public Boolean? IsEmployeePensionDeducted5 { get; set; }
		public Boolean? IsEmployerPensionDeducted5 { get; set; }
		public Boolean? IsCisDeductionDeducted5 { get; set; }
		public Boolean? IsContributesToMinimumWageGross5 { get; set; }
		public Boolean? IsNotional5 { get; set; }

		/// <summary>
		/// Implemented explicitly, so it is reached only through the interface;
		/// AddEquivalentAdditions and ImportAddition copy it onto every Addition they create.
		/// </summary>
		long IPostProcessImport.ImportLineNumber { get; set; }

		/// <summary>
		/// Raw values of the row keyed by column name; GUID-shaped keys carry per-type amounts, all
		/// other keys are ordinary columns copied onto each Addition.
		/// </summary>
		public Dictionary<String, Object> ImportValues { get; set; }
		/// <summary>
		/// Appends to list the GUID-keyed Additions first, then slots 1 to 5 in order, leaving out
		/// every entry whose amount is missing or zero.
		/// </summary>
		public void AddEquivalentAdditions(List<object> list)
		{
			var additions = new List<Addition>();

			// The pattern accepts 32 hex digits grouped 8-4-4-4-12 with optional hyphens and an
			// optional leading brace or parenthesis and trailing one, ignoring case, so
			// "{0f8fad5b-d9cb-469f-a165-70867728950e}" and the same digits without hyphens both
			// match.
			foreach (var item in ImportValues.Where(e => Regex.IsMatch(e.Key, "^[{(]?[0-9A-F]{8}[-]?(?:[0-9A-F]{4}[-]?){3}[0-9A-F]{12}[)}]?$", RegexOptions.IgnoreCase)))
			{
				// Only a decimal or a string gives an amount; any other value, null included,
				// stays 0 and is skipped below.
				decimal amount = default(decimal);
				if (item.Value is decimal)
					amount = (decimal)item.Value;
				else if (item.Value is String)
					decimal.TryParse(((String)item.Value), out amount);
				// TryParse uses the current culture and sets amount to 0 when it fails, so "12.50"
				// yields an Addition of 12.50 while "abc" or "" yields none.
				if (amount != 0)
				{
					// Copies every non-GUID column, then puts back only this item's key, so each
					// Addition carries exactly one GUID key: the one its amount came from.
					var importValues = ImportValues.Where(e => !Regex.IsMatch(e.Key, "^[{(]?[0-9A-F]{8}[-]?(?:[0-9A-F]{4}[-]?){3}[0-9A-F]{12}[)}]?$", RegexOptions.IgnoreCase)).ToDictionary(e => e.Key, e => e.Value);
					importValues[item.Key] = item.Value;

					var addition = new Addition { Amount = amount, ImportValues = importValues, };
					((IPostProcessImport)addition).ImportLineNumber = ((IPostProcessImport)this).ImportLineNumber;
					additions.Add(addition);
				}
			}

			// ImportAddition returns null for a slot with no amount or a zero amount; those nulls
			// are filtered out when the list is appended below.
			additions.AddRange(new[] {
				ImportAddition(this.Description1, this.Amount1, this.Department1,  this.IsPayeDeducted1, this.IsNationalInsuranceDeducted1, this.IsEmployeePensionDeducted1, this.IsEmployerPensionDeducted1, this.IsCisDeductionDeducted1, this.IsContributesToMinimumWageGross1, this.IsNotional1),
				ImportAddition(this.Description2, this.Amount2, this.Department2,  this.IsPayeDeducted2, this.IsNationalInsuranceDeducted2, this.IsEmployeePensionDeducted2, this.IsEmployerPensionDeducted2, this.IsCisDeductionDeducted2, this.IsContributesToMinimumWageGross2, this.IsNotional2),
				ImportAddition(this.Description3, this.Amount3, this.Department3,  this.IsPayeDeducted3, this.IsNationalInsuranceDeducted3, this.IsEmployeePensionDeducted3, this.IsEmployerPensionDeducted3, this.IsCisDeductionDeducted3, this.IsContributesToMinimumWageGross3, this.IsNotional3),
				ImportAddition(this.Description4, this.Amount4, this.Department4,  this.IsPayeDeducted4, this.IsNationalInsuranceDeducted4, this.IsEmployeePensionDeducted4, this.IsEmployerPensionDeducted4, this.IsCisDeductionDeducted4, this.IsContributesToMinimumWageGross4, this.IsNotional4),
				ImportAddition(this.Description5, this.Amount5, this.Department5,  this.IsPayeDeducted5, this.IsNationalInsuranceDeducted5, this.IsEmployeePensionDeducted5, this.IsEmployerPensionDeducted5, this.IsCisDeductionDeducted5, this.IsContributesToMinimumWageGross5, this.IsNotional5),
			});
			list.AddRange(additions.Where(e => e != null));
		}

		/// <summary>
		/// Builds one Addition from a numbered slot; unlike the GUID path, its ImportValues copy
		/// holds no GUID key at all.
		/// </summary>
		Addition ImportAddition(string description, decimal? amount, string department, Boolean? isPayeDeducted, Boolean? isNationalInsuranceDeducted, Boolean? isEmployeePensionDeducted, Boolean? isEmployerPensionDeducted, Boolean? isCisDeductionDeducted, Boolean? isContributesToMinimumWageGross, Boolean? isNotional)
		{
			// A zero amount counts the same as a missing one, so a slot with only a description or
			// flags produces nothing.
			if (!amount.HasValue || amount.Value == 0)
				return null;
			var addition = new Addition
			{
				Description = description,
				Amount = amount.Value,
				ImportValues = ImportValues.Where(e => !Regex.IsMatch(e.Key, "^[{(]?[0-9A-F]{8}[-]?(?:[0-9A-F]{4}[-]?){3}[0-9A-F]{12}[)}]?$", RegexOptions.IgnoreCase)).ToDictionary(e => e.Key, e => e.Value),
			};
			((IPostProcessImport)addition).ImportLineNumber = ((IPostProcessImport)this).ImportLineNumber;
			// Writing under "Department" overwrites any "Department" column copied from the row; a
			// null or empty slot department keeps the copied value.
			if (!String.IsNullOrEmpty(department))
				addition.ImportValues["Department"] = department;

			if (isPayeDeducted.HasValue)
				addition.IsPayeDeducted = isPayeDeducted.Value;
			if (isNationalInsuranceDeducted.HasValue)
				addition.IsNationalInsuranceDeducted = isNationalInsuranceDeducted.Value;
			if (isEmployeePensionDeducted.HasValue)
				addition.IsEmployeePensionDeducted = isEmployeePensionDeducted.Value;
			if (isEmployerPensionDeducted.HasValue)
				addition.IsEmployerPensionDeducted = isEmployerPensionDeducted.Value;
			if (isCisDeductionDeducted.HasValue)
				addition.IsCisDeductionDeducted = isCisDeductionDeducted.Value;
			if (isContributesToMinimumWageGross.HasValue)
				addition.IsContributesToMinimumWageGross = isContributesToMinimumWageGross.Value;
			if (isNotional.HasValue)
				addition.IsNotional = isNotional.Value;
			return addition;
		}

		/// <summary>
		/// Employee-matching columns come first, then five addition slots with no prefix, so the
		/// slot names line up with this class's properties.
		/// </summary>
		public static List<ImportProperty> GetImportProperties(Entities context)
		{
			var properties = new List<ImportProperty>();
			properties.AddRange(ImportableDynamicPayslipItem.GetEmployeeMatchingImportProperties());
			properties.AddRange(GetAdditionImportProperties(context, 5, null, false));
			return properties;
		}

		/// <summary>
		/// Same layout as GetImportProperties, but with subcontractor matching and the CIS-only
		/// flag column in place of the employee flags.
		/// </summary>
		public static List<ImportProperty> GetCisImportProperties(Entities context)
		{
			var properties = new List<ImportProperty>();
			properties.AddRange(ImportableDynamicPayslipItem.GetSubcontractorMatchingImportProperties());
			properties.AddRange(GetAdditionImportProperties(context, 5, null, true));
			return properties;
		}

		/// <summary>
		/// Builds column descriptions for count slots, each name led by propertyNamePrefix; a null
		/// prefix concatenates as empty, so prefix null and i = 2 gives "Amount2". With a null
		/// context no per-type columns are made.
		/// </summary>
		internal static IEnumerable<ImportProperty> GetAdditionImportProperties(Entities context, int count, string propertyNamePrefix, bool isCis)
		{
			var properties = new List<ImportProperty>();
			if (context != null)
			{
				// Each addition type available to the chosen group gets one column named by its
				// Guid in braces; AddEquivalentAdditions reads that column back through its GUID
				// pattern when the Guid text has the 8-4-4-4-12 hex form.
				if (!isCis)
					foreach (var item in context.AdditionTypes.Where(e => e.IsAvailableToEmployees))
						properties.Add(new ImportPostProcessValue(propertyNamePrefix + "{" + item.Guid + "}", "Addition using employer addition type", item.Name + " - Amount"));
				else
					foreach (var item in context.AdditionTypes.Where(e => e.IsAvailableToSubcontractors))
						properties.Add(new ImportPostProcessValue(propertyNamePrefix + "{" + item.Guid + "}", "Addition using contractor addition type", item.Name + " - Amount"));
			}
			// Every slot gets Description, Amount and Department columns; the flag columns depend
			// on isCis.
			for (int i = 1; i <= count; i++)
			{
				properties.AddRange(new[]
				{
					new ImportProperty(String.Format("{0}Description{1}", propertyNamePrefix, i), String.Format("Addition {0}", i), String.Format("Addition {0} - Description", i)),
					new ImportProperty(String.Format("{0}Amount{1}", propertyNamePrefix, i), String.Format("Addition {0}", i), String.Format("Addition {0} - Amount", i)),
					new ImportProperty(String.Format("{0}Department{1}", propertyNamePrefix, i), String.Format("Addition {0}", i), String.Format("Addition {0} - Department", i)),

				});
				// Employee imports get six flag columns but not IsCisDeductionDeducted, so that
				// property stays null and ImportAddition leaves the Addition's CIS flag untouched;
				// CIS imports get only that one flag.
				if (!isCis)
					properties.AddRange(new[]
					{
						new ImportProperty(String.Format("{0}IsPayeDeducted{1}", propertyNamePrefix, i), String.Format("Addition {0}", i), String.Format("Addition {0} - Is tax deductible", i)),
						new ImportProperty(String.Format("{0}IsNationalInsuranceDeducted{1}", propertyNamePrefix, i), String.Format("Addition {0}", i), String.Format("Addition {0} - Is NIC deductible", i)),
						new ImportProperty(String.Format("{0}IsEmployeePensionDeducted{1}", propertyNamePrefix, i), String.Format("Addition {0}", i), String.Format("Addition {0} - Is employee pension deductible", i)),
						new ImportProperty(String.Format("{0}IsEmployerPensionDeducted{1}", propertyNamePrefix, i), String.Format("Addition {0}", i), String.Format("Addition {0} - Is employer pension deductible", i)),
						new ImportProperty(String.Format("{0}IsContributesToMinimumWageGross{1}", propertyNamePrefix, i), String.Format("Addition {0}", i), String.Format("Addition {0} - Contributes to gross for minimum wage", i)),
						new ImportProperty(String.Format("{0}IsNotional{1}", propertyNamePrefix, i), String.Format("Addition {0}", i), String.Format("Addition {0} - Is notional", i)),
					});
				else
					properties.AddRange(new[]
					{
						new ImportProperty(String.Format("{0}IsCisDeductionDeducted{1}", propertyNamePrefix, i), String.Format("Addition {0}", i), String.Format("Addition {0} - Is CIS Deduction deductible", i)),
					});
			}
			return properties;
		}
	}
}
