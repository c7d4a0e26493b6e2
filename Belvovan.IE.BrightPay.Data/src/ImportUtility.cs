using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using Belvovan.IE.Workings;
using Belvovan.Utilities;
using Belvovan.IE.BrightPay.Data;
using System.IO;
using Microsoft.Win32;
using System.Data.Entity.Core.Objects;
using System.IO.Compression;

namespace Belvovan.IE.BrightPay.Data
{
	public static class ImportUtility
	{
		/// <summary>
		/// Reads a code page 1252 certificate file: an employer record, then employee rows until a
		/// row whose first field starts with "TC_". Returns the employer (null if no employer row
		/// is read) and the employees.
		/// </summary>
		public static KeyValuePair<Employer, List<Employee>> ImportFromP2cFile(string FilePath)
		{
			Employer employer = null;
			bool p2cDataIsForPastPayrollYear = false;
			// Open file as text stream and iterate through lines
			using (StreamReader streamReader = new StreamReader(FilePath, Encoding.GetEncoding(1252)))
			{
				String line;
				// First record is Employer
				line = streamReader.ReadLine();
				streamReader.SkipBlankLines();
				using (CsvReader reader = new CsvReader(streamReader, 1, true))
				{
					foreach (string[] fields in reader.RowEnumerator)
					{
						int year = int.Parse(fields[0].Trim());
						// Data for a year before the payroll calendar start is flagged so that its
						// LPT is not imported.
						p2cDataIsForPastPayrollYear = year < Constants.StartOfPayrollCalendar.Year;
						employer = new Employer
						{
							Name = fields[2].Trim(),
							EmployerRegistrationNumber = fields[1].Trim()
						};
						// Only the first employer row is used.
						break;
					}
				}
				// Following record may be blank line
				line = streamReader.ReadLine();
				streamReader.SkipBlankLines();
				// Next record is Header, next is blank, next is first Employee
				List<Employee> employees = new List<Employee>();
				using (CsvReader reader = new CsvReader(streamReader, 0, true))
				{
					foreach (string[] fields in reader.RowEnumerator)
					{
						// A first field starting with "TC_" ends the employee rows; everything
						// after it is ignored.
						if (fields[0].StartsWith("TC_")) break;

						// These rates and cut-off points only decide whether the second and third
						// cut-off points are imported.
						decimal annualUscRate2 = StringToDecimal(fields[37]); // Join, ColIndex 37
						decimal annualUscCutOffPoint2 = StringToDecimal(fields[41]); // Join, ColIndex 41
						decimal annualUscRate3 = StringToDecimal(fields[45]); // Join, ColIndex 45
						decimal annualUscCutOffPoint3 = StringToDecimal(fields[49]); // Join, ColIndex 49

						// Build new Employee from data in p2c
						Employee employee = new Employee
						{
							Name = fields[2].Trim().ToNameCase().NullIfEmpty(), // Join, ColIndex 2
							Surname = fields[1].Trim().ToNameCase().NullIfEmpty(), // Join, ColIndex 1
							PpsNumber = fields[0].Trim().NullIfEmpty(), // ColIndex 0
							WorksNumber = fields[3].Trim().NullIfEmpty(), // ColIndex 3
							AddressLine1 = fields[4].Trim().ToNameCase().NullIfEmpty(), // Join, ColIndex 4
							AddressLine2 = fields[5].Trim().ToNameCase().NullIfEmpty(), // Join, ColIndex 5
							AddressLine3 = fields[6].Trim().ToNameCase().NullIfEmpty(), // Join, ColIndex 6
							CalculationBasis = fields[10] == "1" ? CalculationBasis.Cumulative : CalculationBasis.WeekOne, // Join, ColIndex 10
							PayeStatus = fields[13] == "Y" ? PayeStatus.ExclusionOrder : PayeStatus.Ordinary, // Join, ColIndex 13
							UscStatus = fields[34] == "Y" ? UscStatus.Exempt : UscStatus.Ordinary, // Join, ColIndex 34
							PreviousEmploymentPayeablePay = StringToDecimal(fields[11]), // Join, ColIndex 11
							PreviousEmploymentPaye = StringToDecimal(fields[12]), // Join, ColIndex 12
							AnnualPayeCredit = StringToDecimal(fields[14]), // Join, ColIndex 14
							AnnualPayeCutOffPoint = StringToDecimal(fields[18]), // Join, ColIndex 18
							PreviousEmploymentUscablePay = StringToDecimal(fields[35]), // Join, ColIndex 35
							PreviousEmploymentUsc = StringToDecimal(fields[36]), // Join, ColIndex 36
							AnnualUscCutOffPoint1 = StringToDecimal(fields[38]), // Join, ColIndex 38
							AnnualUscCutOffPoint2 = annualUscRate2 != 0.0m && !(annualUscCutOffPoint2 > 0.0m && annualUscRate3 == 0.0m) ? (decimal?)StringToDecimal(fields[42]) : null, // Join, ColIndex 42
							AnnualUscCutOffPoint3 =
									annualUscRate2 != 0.0m && !(annualUscCutOffPoint2 > 0.0m && annualUscRate3 == 0.0m) && !(annualUscRate3 > 0.0m && annualUscCutOffPoint3 == 0.0m) ? (decimal?)StringToDecimal(fields[46]) : null, // Join, ColIndex 46
							AnnualLpt = p2cDataIsForPastPayrollYear ? 0.0m : StringToDecimal(fields[54]), // Join, ColIndex 54
						};
						// Fields that are blank or unparseable become 0 through StringToDecimal,
						// and blank text fields become null.
						employees.Add(employee);
					}
				}
				streamReader.Close();
				return new KeyValuePair<Employer, List<Employee>>(employer, employees);
			}
		}

		private static decimal StringToDecimal(string text)
		{
			decimal amount;
			// Spaces are removed before parsing, so "1 500.00" reads as 1500; anything unparseable
			// gives 0 rather than an error.
			if (!decimal.TryParse(text.Replace(" ", string.Empty), out amount)) amount = 0.0m;
			return amount;
		}

	}
}
