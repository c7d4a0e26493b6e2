/*
 * Loads an XML payroll file into memory and exposes each employee as an FpsData record for
 * foreach. The constructor calls ReadFps at once. ReadFps walks the Employee elements under the
 * root, copies each one's details, address, year-to-date figures, payment and NI values into a new
 * FpsData, and appends it to the shared _fpsList. Enumeration reuses the nested FpsData type as a
 * cursor whose MoveNext indexes into that same list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Globalization;

namespace Belvovan.Utilities
{
	public sealed partial class FpsReaderOld : IEnumerable, IDisposable
	{
		private string _filePath;
		/// <summary>
		/// Filled by ReadFps in document order; every cursor created by GetEnumerator reads it by
		/// position.
		/// </summary>
		private List<IFpsXml> _fpsList;
		
		public FpsReaderOld (string fileName)
		{
			_filePath = fileName;
			ReadFps (_filePath);
		}
		
		/// <summary>
		/// Each call returns a new cursor that starts before the first record, so separate foreach
		/// loops over one reader keep separate positions.
		/// </summary>
		public FpsData GetEnumerator()
		{
			return new FpsData (this);
		}
		
		IEnumerator IEnumerable.GetEnumerator ()
		{
			return GetEnumerator ();
		}
		
		public void ReadFps(string fileName)
		{
			// Replaces any earlier list, so a second call drops the records read before; cursors
			// look up _fpsList on each MoveNext and so see the new list.
			_fpsList = new List<IFpsXml>();
			// A fresh FpsData instance is filled for every Employee in turn, so a field that is
			// absent for one employee keeps its default value.
			var xmldata = new FpsData(this);
			XDocument xdoc = XDocument.Load(fileName);

            // Only Employee elements that are direct children of the root are taken.
            var items = from q in xdoc.Root.Elements("Employee")
				select q;
			
			foreach (var j in items) {
				xmldata = new FpsData(this);
                var tt = j.Element ("EmployeeDetails");
				
                if (tt.Element ("NINO") != null)
                    xmldata.Nino = tt.Element ("NINO").Value;
				
				// Name, Address, Employment, FiguresToDate, Payment and NIlettersAndValues are
				// used without a null check, so each must be present for every employee; their
				// child elements are optional.
				var ss = tt.Element ("Name");
				if (ss.Element ("Ttl") != null)
                    xmldata.Title = ss.Element ("Ttl").Value;
				if (ss.Element ("Fore") != null)
                    xmldata.FirstName = ss.Element ("Fore").Value;
				if (ss.Element ("Sur") != null)
                    xmldata.LastName = ss.Element ("Sur").Value;
				
				// Collects every Line under any Address descendant, in document order; the query
				// is lazy, so each ElementAt below runs it again from the start.
				var x =
						from address_xml in tt.Descendants ("Address")
			        					.Elements ("Line")
						select new d<string> ((string)address_xml);
	
				
				xmldata.AddressLine1 = x.FirstOrDefault ().address;
				// ElementAt throws when there are fewer lines than the index, and the empty catch
				// then leaves that field null; with two lines, AddreesLine3 and AddressLine4 stay
				// unset.
				try{
					if(x.ElementAt(1).address!=null)
						xmldata.AddressLine2 = x.ElementAt(1).address;
				}catch(Exception ex){}
				try{
				if (x.ElementAt (2).address != null)
					xmldata.AddreesLine3 = x.ElementAt (2).address;
				}catch(Exception ex){}
				try{
				if (x.ElementAt (3).address != null)
					xmldata.AddressLine4 = x.ElementAt (3).address;
				}catch(Exception ex){}
				
				// ForeignCountry is read only from a direct Address child of EmployeeDetails.
				var n = tt.Element ("Address");
				if (n.Element ("ForeignCountry") != null)
					xmldata.ForeignCountry = n.Element ("ForeignCountry").Value;
				
				
				
				// DateTime.Parse uses the current culture, unlike the decimal fields below.
				if (tt.Element ("BirthDate") != null)
					xmldata.BirthDate = DateTime.Parse(tt.Element ("BirthDate").Value);
				if (tt.Element ("Gender") != null)
					xmldata.Gender = tt.Element ("Gender").Value;
				if (tt.Element ("PassportNumber") != null)
					xmldata.Passport = tt.Element ("PassportNumber").Value;
				
				var em = j.Element ("Employment");
				if (em.Element ("PayId") != null)
					xmldata.PayId = em.Element ("PayId").Value;
				
				var figure = em.Element ("FiguresToDate");
				if (figure.Element ("TaxablePay") != null)
					xmldata.TaxablePay = decimal.Parse(figure.Element ("TaxablePay").Value, CultureInfo.InvariantCulture);
				if (figure.Element ("TotalTax") != null)
					xmldata.Tax = decimal.Parse(figure.Element ("TotalTax").Value, CultureInfo.InvariantCulture);
				if (figure.Element ("StudentLoansTD") != null)
					xmldata.SudentLoan = decimal.Parse(figure.Element ("StudentLoansTD").Value, CultureInfo.InvariantCulture);
				if (figure.Element ("EmpeePenContribnsNotPaidYTD") != null)
					xmldata.EePensionNotPaid = decimal.Parse(figure.Element ("EmpeePenContribnsNotPaidYTD").Value, CultureInfo.InvariantCulture);
				
				var payment = em.Element ("Payment");
				if (payment.Element ("PayFreq") != null)
					xmldata.PayFrequency = payment.Element ("PayFreq").Value;
				if (payment.Element ("HoursWorked") != null)
					xmldata.HoursWorked = payment.Element ("HoursWorked").Value;
				if (payment.Element ("TaxCode") != null)
					xmldata.TaxCode = payment.Element ("TaxCode").Value;
				
				var niLetters = em.Element ("NIlettersAndValues");
				if (niLetters.Element ("NIletter") != null)
					xmldata.NiLetter = niLetters.Element ("NIletter").Value;
				if (niLetters.Element ("GrossEarningsForNICsYTD") != null)
					xmldata.GrossEarningsNIC = decimal.Parse(niLetters.Element ("GrossEarningsForNICsYTD").Value, CultureInfo.InvariantCulture);
				if (niLetters.Element ("AtLELYTD") != null)
					xmldata.AtLELYTD = decimal.Parse(niLetters.Element ("AtLELYTD").Value, CultureInfo.InvariantCulture);
				if (niLetters.Element ("LELtoPTYTD") != null)
					xmldata.LELtoPTYTD = decimal.Parse(niLetters.Element ("LELtoPTYTD").Value, CultureInfo.InvariantCulture);
				if (niLetters.Element ("PTtoUAPYTD") != null)
					xmldata.PTtoUAPYTD = decimal.Parse(niLetters.Element ("PTtoUAPYTD").Value, CultureInfo.InvariantCulture);
				if (niLetters.Element ("UAPtoUELYTD") != null)
					xmldata.UAPtoUELYTD = decimal.Parse(niLetters.Element ("UAPtoUELYTD").Value, CultureInfo.InvariantCulture);
				if (niLetters.Element ("TotalEmpNICYTD") != null)
					xmldata.TotalNicYtd = decimal.Parse(niLetters.Element ("TotalEmpNICYTD").Value, CultureInfo.InvariantCulture);
				if (niLetters.Element ("EmpeeContribnsYTD") != null)
					xmldata.EeNicYtd = decimal.Parse(niLetters.Element ("EmpeeContribnsYTD").Value, CultureInfo.InvariantCulture);
				
				_fpsList.Add (xmldata);
            	
				
            }
		}
		
		public void Dispose()
		{
		}
		
		
		 /// <summary>
		 /// Serves two roles: as a record it carries one employee's fields, and as an enumerator it
		 /// walks the owning reader's _fpsList. GetEnumerator returns the instance itself, so
		 /// enumerating a record moves that record's own cursor.
		 /// </summary>
		 public class FpsData : IEnumerable, IFpsXml, IEnumerator
		{
        
       		public string Nino;
       		public string Title;
            public string FirstName;
            public string LastName;
            public string AddressLine1;
            public string AddressLine2;
            public string AddreesLine3;
            public string AddressLine4;
            public string ForeignCountry;
            public DateTime BirthDate;
            public string Gender;
            public string Passport;
            public string PayId;
            public decimal TaxablePay;
            public decimal Tax;
            public decimal SudentLoan;
            public decimal EePensionNotPaid;
            public string PayFrequency;
            public string HoursWorked;
            public string TaxCode;
            public string NiLetter;
            public decimal GrossEarningsNIC;
            public decimal AtLELYTD;
            public decimal LELtoPTYTD;
            public decimal PTtoUAPYTD;
            public decimal UAPtoUELYTD;
            public decimal TotalNicYtd;
            public decimal EeNicYtd;

			private FpsReaderOld _fpsReader;

			public FpsData (FpsReaderOld fpsReader)
			{
				_fpsReader = fpsReader;
			}
			
			public IEnumerator GetEnumerator()
			{
                return this;
			}
			/// <summary>
			/// Advances through the employees the reader read, and reports false after the last.
			/// </summary>
			public bool MoveNext()
			{
				// Position starts at -1, so the first call moves to index 0; with three records
				// the fourth call sets position to 3 and returns false, leaving Current at the
				// last record.
				position++;
				if (position >= _fpsReader._fpsList.Count)
					return false;
				Current = _fpsReader._fpsList[position];
				return true;
			}
			
			public void Reset()
			{
				// The next MoveNext then yields index 0 again.
				position = -1;
			}
			
			public object Current { get; private set; }
			
			private int position = -1;
		}
	}
}
