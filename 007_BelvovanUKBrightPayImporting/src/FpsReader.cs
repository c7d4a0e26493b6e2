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

				var fpsEmployee = new FpsEmployee
				{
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
		}
	}
}
