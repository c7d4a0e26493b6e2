/*
 * Reads an end-of-year return XML document in a GovTalk envelope and builds one Employer plus one
 * Employee per P14 or P14Amended record, returned together as a pair. Every value is read through
 * GetP35Field, which evaluates an XPath relative to a chosen node and either returns null for
 * optional fields or throws for required ones. Header fields are read from the root element and
 * return data from the IRenvelope body. Employees are built in document order, and each new Guid
 * call is passed the Guids already assigned.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;

namespace Belvovan.UK.BrightPay.Data {
	public static class ImportUtility {
		/// <summary>
		/// Imports from P35 XML file.
		/// </summary>
		public static KeyValuePair<Employer, List<Employee>> ImportFromP35XmlFile(Stream stream) {

			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			doc.Load(stream);

			System.Xml.XmlNamespaceManager nsmgr = new System.Xml.XmlNamespaceManager(doc.NameTable);
			nsmgr.AddNamespace("m", "http://www.govtalk.gov.uk/CM/envelope");
			// The e prefix is bound to one year-specific namespace, so a document using another
			// namespace matches no e: path, and the body lookup below then throws.
			nsmgr.AddNamespace("e", "http://www.govtalk.gov.uk/taxation/EOY/12-13/1");

			System.Xml.XmlElement docElement = doc.DocumentElement;

			if (docElement == null) {
				throw new Exception();
			}

			// Both the document element and Body/IRenvelope must exist; otherwise a plain
			// Exception with no message is thrown.
			System.Xml.XmlNode bodyEndOfYearReturn = docElement.SelectSingleNode("m:Body/e:IRenvelope", nsmgr);

			if (bodyEndOfYearReturn == null) {
				throw new Exception();
			}

			// Tax office number, tax office reference and employer name are required, so a missing
			// one throws from GetP35Field; local-name() accepts either the P35 or the P35Amended
			// element.
			Employer employer = new Employer() {
				HmrcSenderId = GetP35Field(docElement, "m:Header/m:SenderDetails/m:IDAuthentication/m:SenderID", nsmgr, true),
				HmrcPassword = GetP35Field(docElement, "m:Header/m:SenderDetails/m:IDAuthentication/m:Authentication/m:Value", nsmgr, true),
				EmployerPayeOfficeNumber = GetP35Field(docElement, "m:GovTalkDetails/m:Keys/m:Key[@Type='TaxOfficeNumber']", nsmgr),
				EmployerPayeReferenceNumber = GetP35Field(docElement, "m:GovTalkDetails/m:Keys/m:Key[@Type='TaxOfficeReference']", nsmgr),
				Name = GetP35Field(bodyEndOfYearReturn, "e:EndOfYearReturn/*[local-name()='P35' or local-name()='P35Amended']/e:EmployerDetails/e:EmployerName", nsmgr),
				EmployerContractedOutNumber = GetP35Field(bodyEndOfYearReturn, "e:EndOfYearReturn/*[local-name()='P35' or local-name()='P35Amended']/e:EmployerDetails/e:ECON", nsmgr, true)
			};

			List<Employee> employees = new List<Employee>();

			foreach (System.Xml.XmlNode endOfYearReturnP14 in bodyEndOfYearReturn.SelectNodes("e:EndOfYearReturn/*[local-name()='P14' or local-name()='P14Amended']", nsmgr)) {

				string postCode = GetP35Field(endOfYearReturnP14, "e:Address/e:PostCode", nsmgr, true);

				long? nationalInsuranceTableId = null;

				// Only the Tab attribute of the last NICs element is used.
				string nationalInsuranceTableName = GetP35Field(endOfYearReturnP14, "e:NICs[last()]/@Tab", nsmgr, true);

				if (!string.IsNullOrEmpty(nationalInsuranceTableName)) {
					// The table letter is treated as the name of a public static field on
					// NationalInsuranceTableId; a name with no such field leaves the id null,
					// which falls back to 1 below.
					System.Reflection.FieldInfo nationalInsuranceTableField = typeof(NationalInsuranceTableId).GetField(nationalInsuranceTableName, BindingFlags.Static | BindingFlags.Public);

					if (nationalInsuranceTableField != null) {
						// Unboxing to long requires the field to be declared as long, otherwise
						// this throws.
						nationalInsuranceTableId = (long)nationalInsuranceTableField.GetValue(null);
					}
				}

				DateTime? dateOfBirth = null;

				string dateOfBirthIso = GetP35Field(endOfYearReturnP14, "e:DOB", nsmgr, true);

				try {
					// A missing or malformed date makes ParseExact throw, which is swallowed so
					// DateOfBirth stays null; for example "1980-02-30" fails.
					dateOfBirth = DateTime.ParseExact(dateOfBirthIso, "yyyy-MM-dd", System.Globalization.DateTimeFormatInfo.CurrentInfo);
				} catch { }

				// Forename and surname are required. Any Sex text other than exactly "male" gives
				// 2. An absent StLoan counts as "0", any positive amount sets the flag, and
				// non-numeric text throws. The postcode is upper-cased, but the country is derived
				// from the text as read.
				Employee employee = new Employee() {
					Guid = Employee.NewGuid(employees.Select((e) => { return e.Guid; }).ToArray()),
					StarterDeclarationId = 0,
					SecondedStatusId = 1,
					HoursWorkedStatusId = 3,
					Title = GetP35Field(endOfYearReturnP14, "e:Name/e:Ttl", nsmgr, true),
					Name = GetP35Field(endOfYearReturnP14, "e:Name/e:Fore[1]", nsmgr),
					MiddleName = GetP35Field(endOfYearReturnP14, "e:Name/e:Fore[2]", nsmgr, true),
					Surname = GetP35Field(endOfYearReturnP14, "e:Name/e:Sur", nsmgr),
					AddressLine1 = GetP35Field(endOfYearReturnP14, "e:Address/e:Line[1]", nsmgr, true),
					AddressLine2 = GetP35Field(endOfYearReturnP14, "e:Address/e:Line[2]", nsmgr, true),
					AddressLine3 = GetP35Field(endOfYearReturnP14, "e:Address/e:Line[3]", nsmgr, true),
					AddressLine4 = GetP35Field(endOfYearReturnP14, "e:Address/e:Line[4]", nsmgr, true),
					PostCode = postCode != null ? postCode.ToUpper() : null,
					CountryId = Country.IdFromPostCode(postCode),
					DateOfBirth = dateOfBirth,
					GenderId = GetP35Field(endOfYearReturnP14, "e:Sex", nsmgr) == "male" ? 1 : 2,
					NationalInsuranceNumber = Employee.FormatNationalInsuranceNumber(GetP35Field(endOfYearReturnP14, "e:NINO", nsmgr, true)),
					WorksNumber = GetP35Field(endOfYearReturnP14, "e:WkNo", nsmgr, true),
					NationalInsuranceTableId = nationalInsuranceTableId ?? 1,
					TaxCode = Constants.Tax.UpgradeTaxCode(GetP35Field(endOfYearReturnP14, "e:PayAndTax/e:ThisEmp/e:Code", nsmgr, true)),
					IsStudentLoanDeductable = decimal.Parse(GetP35Field(endOfYearReturnP14, "e:PayAndTax/e:ThisEmp/e:StLoan", nsmgr, true) ?? "0") > 0,
					IsPeriodOneBasis = false,
				};

				// Undiscern the National Insurance Table.
				Employee.UndiscernNationalInsuranceTable(employee);

				employees.Add(employee);
			}

			return new KeyValuePair<Employer, List<Employee>>(employer, employees);
		}

		/// <summary>
		/// Gets a field from the specified P35 XML file using a particular XPath expression.
		/// </summary>
		/// <param name="xmlNode">The XML node.</param>
		/// <param name="xpath">The XPath expression.</param>
		/// <param name="nsmgr">The namespace manager.</param>
		/// <param name="isNullAllowed">if set to <c>true</c> [is null allowed].</param>
		/// <returns>
		/// The field if it exists and allows nulls.
		/// </returns>
		/// <exception cref="Exception">Required value missing at '{xpath}'.</exception>
		private static string GetP35Field(System.Xml.XmlNode xmlNode, string xpath, System.Xml.XmlNamespaceManager nsmgr, bool isNullAllowed = false) {

			// Only the first node matching the expression is used.
			System.Xml.XmlNode resultNode = xmlNode.SelectSingleNode(xpath, nsmgr);

			if (resultNode == null) {
				if (isNullAllowed) {
					return null;
				}

				throw new Exception(string.Format("Required value missing at '{0}'", xpath));
			}

			if (resultNode is System.Xml.XmlAttribute) {
				return ((System.Xml.XmlAttribute)resultNode).Value;
			}

			if (resultNode is System.Xml.XmlElement) {
				// InnerText joins the text of all descendants of the element.
				return ((System.Xml.XmlElement)resultNode).InnerText;
			}

			// Other node kinds, such as text nodes, yield null even when a value is required.
			return null;
		}
	}
}
