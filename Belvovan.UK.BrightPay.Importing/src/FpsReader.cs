using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Belvovan.UK.BrightPay.Data
{
	/// <summary>
	/// Reads the employees of an RTI Full Payment Submission (FPS) file with their year-to-date
	/// figures. Elements are matched by local name, so the FPS may stand alone or inside its
	/// GovTalk envelope, with or without the HMRC namespace.
	/// </summary>
	public static class FpsReader
	{
		public static List<FpsEmployee> Read(string filePath)
		{
			var employees = new List<FpsEmployee>();
			XDocument xdoc = XDocument.Load(filePath);

			foreach (var employee in xdoc.Descendants().Where(e => e.Name.LocalName == "Employee"))
			{
				var details = Child(employee, "EmployeeDetails");
				var employment = Child(employee, "Employment");
				var figures = Child(employment, "FiguresToDate");
				var payment = Child(employment, "Payment");
				var niLetters = Child(employment, "NIlettersAndValues");
				var taxCode = Child(payment, "TaxCode");

				var name = Child(details, "Name");
				var forenames = name?.Elements().Where(e => e.Name.LocalName == "Fore").Select(e => e.Value).ToList();
				var address = Child(details, "Address");
				var lines = address?.Elements().Where(e => e.Name.LocalName == "Line").Select(e => e.Value).ToList();

				var fpsEmployee = new FpsEmployee
				{
					Title = Value(name, "Ttl"),
					Name = forenames?.FirstOrDefault(),
					MiddleName = forenames?.Skip(1).FirstOrDefault(),
					Surname = Value(name, "Sur"),
					Gender = Value(details, "Gender") == "F" ? Gender.Female : Gender.Male,
					AddressLines = lines ?? new List<string>(),
					PostCode = Value(address, "UKPostcode"),
					PayFrequency = Value(payment, "PayFreq"),
					Nino = Value(details, "NINO"),
					PayId = Value(employment, "PayId"),
					TaxablePay = Decimal(figures, "TaxablePay"),
					Tax = Decimal(figures, "TotalTax"),
					StudentLoan = Decimal(figures, "StudentLoansTD"),
					PostgraduateLoan = Decimal(figures, "PostgradLoansTD"),
					EePension = Decimal(figures, "EmpeePenContribnsPaidYTD"),
					SMPYTD = Decimal(figures, "SMPYTD"),
					SPPYTD = Decimal(figures, "SPPYTD"),
					SAPYTD = Decimal(figures, "SAPYTD"),
					SHPPYTD = Decimal(figures, "ShPPYTD"),
					SPBPYTD = Decimal(figures, "SPBPYTD"),
					SNCPYTD = Decimal(figures, "SNCPYTD"),
					TaxCode = taxCode?.Value,
					// A week 1/month 1 code is sent with BasisNonCumulative="yes".
					IsWeek1 = string.Equals((string)taxCode?.Attribute("BasisNonCumulative"), "yes", StringComparison.OrdinalIgnoreCase),
					WeekNumber = (int)Decimal(payment, "WeekNo"),
					MonthNumber = (int)Decimal(payment, "MonthNo"),
					GrossEarningsNIC = Decimal(niLetters, "GrossEarningsForNICsYTD"),
					AtLELYTD = Decimal(niLetters, "AtLELYTD"),
					LELtoPTYTD = Decimal(niLetters, "LELtoPTYTD"),
					PTtoUELYTD = Decimal(niLetters, "PTtoUELYTD"),
					TotalNicYtd = Decimal(niLetters, "TotalEmpNICYTD"),
					EeNicYtd = Decimal(niLetters, "EmpeeContribnsYTD")
				};

				var birthDate = Value(details, "BirthDate");
				if (birthDate != null)
					fpsEmployee.BirthDate = DateTime.Parse(birthDate, CultureInfo.InvariantCulture);

				NationalInsuranceTable niLetter;
				if (Enum.TryParse(Value(niLetters, "NIletter"), out niLetter))
					fpsEmployee.NiLetter = niLetter;

				employees.Add(fpsEmployee);
			}

			return employees;
		}

		private static XElement Child(XElement parent, string localName)
		{
			return parent?.Elements().FirstOrDefault(e => e.Name.LocalName == localName);
		}

		private static string Value(XElement parent, string localName)
		{
			return Child(parent, localName)?.Value;
		}

		/// <summary>
		/// An absent element reads as 0.
		/// </summary>
		private static decimal Decimal(XElement parent, string localName)
		{
			var value = Value(parent, localName);
			return value == null ? 0m : decimal.Parse(value, CultureInfo.InvariantCulture);
		}

		public class FpsEmployee
		{
			public string Title;
			public string Name;
			public string MiddleName;
			public string Surname;
			public Gender Gender;
			public List<string> AddressLines;
			public string PostCode;
			public string PayFrequency;
			public string Nino;
			public DateTime? BirthDate;
			public string PayId;
			public decimal TaxablePay;
			public decimal Tax;
			public string TaxCode;
			public bool IsWeek1;
			public int WeekNumber;
			public int MonthNumber;
			public NationalInsuranceTable NiLetter;
			public decimal GrossEarningsNIC;
			public decimal AtLELYTD;
			public decimal LELtoPTYTD;
			public decimal PTtoUELYTD;
			public decimal EeNicYtd;
			public decimal TotalNicYtd;
			public decimal EePension;
			public decimal StudentLoan;
			public decimal PostgraduateLoan;
			public decimal SMPYTD;
			public decimal SPPYTD;
			public decimal SAPYTD;
			public decimal SHPPYTD;
			public decimal SNCPYTD;
			public decimal SPBPYTD;

			public override string ToString()
			{
				return $"{Name} {Surname} ({Nino})";
			}

			/// <summary>
			/// Adds the employees to the data file with their details and year-to-date figures. One with no name, or whose
			/// National Insurance number an employee of the file already has, is not imported.
			/// </summary>
			public static void Import(Entities entities, List<FpsEmployee> fpsEmployees, out int importCount, out int selectedCount)
			{
				selectedCount = fpsEmployees.Count;
				importCount = 0;
				var niNumbers = entities.Employees.ToList().Select(e => e.NationalInsuranceNumber).Where(e => e != null).ToList();
				foreach (var fpsEmployee in fpsEmployees)
				{
					if (string.IsNullOrEmpty(fpsEmployee.Name) || string.IsNullOrEmpty(fpsEmployee.Surname) || niNumbers.Contains(fpsEmployee.Nino))
					{
						continue;
					}

					var employee = fpsEmployee.ToEmployee(true);
					entities.Employees.AddObject(employee);
					niNumbers.Add(employee.NationalInsuranceNumber);
					importCount++;
				}

				entities.SaveChanges();
			}

			/// <summary>
			/// The employee with the details the FPS gives, and its year-to-date figures as the starting figures if asked.
			/// </summary>
			public Employee ToEmployee(bool isYearToDateIncluded)
			{
				var employee = new Employee
				{
					Title = Title,
					Name = Name,
					MiddleName = MiddleName,
					Surname = Surname,
					Gender = Gender,
					DateOfBirth = BirthDate,
					AddressLine1 = AddressLines.ElementAtOrDefault(0),
					AddressLine2 = AddressLines.ElementAtOrDefault(1),
					AddressLine3 = AddressLines.ElementAtOrDefault(2),
					AddressLine4 = AddressLines.ElementAtOrDefault(3),
					PostCode = PostCode,
					NationalInsuranceNumber = Nino,
					FpsPayrollId = PayId,
					PeriodTypeId = PeriodTypeIds.TryGetValue(PayFrequency ?? "", out var periodTypeId) ? periodTypeId : (long?)null,
					IsPeriodOneBasis = IsWeek1,
					TaxCode = TaxCode,
					NationalInsuranceTable = NiLetter
				};
				if (isYearToDateIncluded)
				{
					employee.StartingCumulativeGrossPay = TaxablePay;
					employee.StartingCumulativeTaxablePay = TaxablePay;
					employee.StartingCumulativeTax = Tax;
					employee.StartingCumulativeStudentLoanDeduction = StudentLoan;
					employee.StartingCumulativePostgraduateLoanDeduction = PostgraduateLoan;
					employee.StartingCumulativeEmployeePension = EePension;
					employee.StartingCumulativeStatutoryMaternityPay = SMPYTD;
					employee.StartingCumulativeStatutoryAdoptionPay = SAPYTD;
					employee.StartingCumulativeStatutoryPaternityPay = SPPYTD;
					employee.StartingCumulativeStatutorySharedParentalPay = SHPPYTD;
					employee.StartingCumulativeStatutoryParentalBereavementPay = SPBPYTD;
					employee.StartingCumulativeStatutoryNeonatalCarePay = SNCPYTD;
					employee.StartingNationalInsuranceTableSummaries.Add(new StartingNationalInsuranceTableSummary
					{
						NationalInsuranceTable = NiLetter,
						NicablePay = GrossEarningsNIC,
						EarningsToLel = AtLELYTD,
						EarningsFromLelToPt = LELtoPTYTD,
						EarningsFromPtToUel = PTtoUELYTD,
						TotalNIContribution = TotalNicYtd + EeNicYtd,
						EmployeeNIContribution = EeNicYtd
					});
				}

				employee.OnImportFromExternalSource();
				return employee;
			}

			/// <summary>
			/// The period types of the FPS pay frequencies (W1 weekly ... MA annually).
			/// </summary>
			private static readonly Dictionary<string, long> PeriodTypeIds = new Dictionary<string, long> { { "W1", 1 }, { "W2", 2 }, { "W4", 3 }, { "M1", 5 }, { "M3", 7 }, { "MA", 20 } };
		}
	}
}
