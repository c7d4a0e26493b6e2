/*
 * Builds a WPF document of an employee's benefits, made of Sections and Tables. The constructor
 * loads the markup and fills the header paragraphs from the employee and employer. It then walks
 * the benefits whose TaxAccountingMethod is Paye, type by type, and turns each one into a lettered
 * section through AddBenefit. AddBenefit draws the heading through AddBenefitTitle, then one
 * single-row table per dictionary of label/value pairs through AddCell, then a total taken from
 * the benefit's payments. Values may arrive wrapped in P11DField, which AddCell unwraps before
 * formatting. All styling comes from named resources looked up with FindResource, so those keys
 * must exist or the lookup throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.Benefits;
using Belvovan.UK.Payroll._2016;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.UI.Employees
{
	public partial class PBIKDocument
	{
	    public PBIKDocument(Employee employee)
		{
			// InitializeComponent runs under a shared lock, so it never overlaps any other code
			// holding Locks.LoadComponentLock.
			lock (Locks.LoadComponentLock)
			{
				InitializeComponent();
			}

			// This must follow InitializeComponent, because the underscore-prefixed paragraphs
			// that AddHeader writes into are the named elements that loading the markup assigns.
			AddHeader(employee);

	        // ToList filters once, and each loop below filters this list again by Type. Sections
	        // therefore come out grouped by type in the order of the loops, not in the employee's
	        // benefit order. A type with several benefits yields one section per benefit, and
	        // benefits not using Paye are left out entirely.
	        var benefits = employee.Benefits.Where(e => e.TaxAccountingMethod == BenefitTaxAccountingMethod.Paye)
	                               .ToList();

            foreach (var item in benefits.Where(e => e.Type == BenefitType.AssetsTransferred))
            {
                var details = new AssetsTransferred(item);
                // Each dictionary becomes one table row whose keys are the cell labels. Keys must
                // be unique within a dictionary, since the collection initializer calls Add, which
                // throws on a duplicate. A label ending in a line break and a space takes two
                // lines, matching the two-line "Amount made good" label in the same row.
                AddBenefit(item, "A", "Assets transferred", new Dictionary<string, object>
			    {
                     {"Description of asset\r\n ", details.Description},
                     {"Cost/Market value\r\n ", details.Value},
                     {"Amount made good or\r\nfrom which tax deducted", details.EmployeeContribution},
                     {"Cash equivalent\r\n ", new P11DField(details.CashEquivalent){Indicator = "13", IsClass1A = true}}
			    });
            }

            foreach (var item in benefits.Where(e => e.Type == BenefitType.PaymentsOnBehalf))
            {
                var details = new PaymentsOnBehalf(item);
                // Two entries, so AddBenefit gives this row the 3:1 column split: a wide
                // description cell and a narrow amount cell.
                AddBenefit(item, "B", "Payments made on behalf of employee", new Dictionary<string, object>
			    {
			        {"Description of payment", details.Description},
			        {"Amount", new P11DField(details.CashEquivalent){Indicator = "15"}}
			    });
            }

            foreach (var item in benefits.Where(e => e.Type == BenefitType.UnborneTax))
            {
                var details = new UnborneTax(item);
                // This shares the letter and title of the payments-on-behalf section above. Only
                // the fixed description text differs.
                AddBenefit(item, "B", "Payments made on behalf of employee", new Dictionary<string, object>
			    {
			        {"Description of payment", "Tax on notional payments made during the year not borne by employee within 90 days of 5 April 2016"},
			        {"Amount", new P11DField(details.CashEquivalent){Indicator = "15"}}
			    });
            }

            foreach (var item in benefits.Where(e => e.Type == BenefitType.Vouchers))
            {
                var details = new Vouchers(item);
                AddBenefit(item, "C", "Vouchers and credit cards", new Dictionary<string, object>
			    {
                     {"Description\r\n ", "Value of vouchers and payments made using credit cards or tokens"},
                     {"Gross amount\r\n ", details.Value},
                     {"Amount made good or\r\nfrom which tax deducted", details.EmployeeContribution},
                     {"Cash equivalent\r\n ", new P11DField(details.CashEquivalent){Indicator = "12"}}
			    });
            }

            foreach (var item in benefits.Where(e => e.Type == BenefitType.Accommodation))
            {
                var details = new Accommodation(item);
                // With two entries, the long fixed description gets three quarters of the row
                // width.
                AddBenefit(item, "D", "Living accommodation", new Dictionary<string, object>
			    {
			        {"Description", "Cash equivalent of accommodation provided for employee, or his/her family or household"},
			        {"Cash equivalent", new P11DField(details.CashEquivalent){Indicator = "14", IsClass1A = true}}
			    });
            }

            foreach (var item in benefits.Where(e => e.Type == BenefitType.MileageAllowance))
            {
                var details = new MileageAllowance(item);
                AddBenefit(item, "E", "Mileage allowance and passenger payments", new Dictionary<string, object>
			    {
			        {"Description", "Amount of car and mileage allowances paid to employee for business travel in employee’s own vehicle, and passenger payments, in excess of maximum exempt amounts"},
			        {"Taxable amount", new P11DField(details.CashEquivalent){Indicator = "12"}}
			    });
            }

            foreach (var item in benefits.Where(e => e.Type == BenefitType.Car))
            {
                // An empty CO2 value shows a fixed text rather than N/A. An empty engine size
                // passes null, and so does a false reinstated flag, and both print N/A. Non-empty
                // CO2 and engine values get their unit appended after a space.
                var details = new Car(item);
                // Five dictionaries of three entries each give five three-column rows. A date is
                // shown only if it falls from StartOfPayrollCalendar up to, but not including,
                // StartOfFollowingPayrollCalendar. Otherwise null is passed and AddCell prints
                // N/A. For example, a car available since before the calendar start shows N/A for
                // its from-date. A missing date also fails both comparisons and gives N/A.
                AddBenefit(item, "F", "Cars and car fuel", new Dictionary<string, object>
			    {
			        {"Make and model", details.MakeAndModel},
			        {"List price", details.ListPrice},
			        {"Dates car was available from", details.FromDate >= Constants.StartOfPayrollCalendar && details.FromDate < Constants.StartOfFollowingPayrollCalendar ? details.FromDate : null}
			    },
                new Dictionary<string, object>
			    {
			        {"Date first registered", details.DateFirstRegistered},
			        {"Accessories", details.AccessoriesPrice},
			        {"Dates car was available to", details.ToDate >= Constants.StartOfPayrollCalendar && details.ToDate < Constants.StartOfFollowingPayrollCalendar ? details.ToDate : null}
			    },
                new Dictionary<string, object>
			    {
			        {"Approved CO2 emissions figure for cars registered on or after 1 January 1998", !string.IsNullOrEmpty(details.Co2Emissions) ? details.Co2Emissions + " g/km" : "No C02 figure"},
			        {"Capital contributions employee made towards the cost of car or accessories", details.EmployeeCapitalContribution},
			        {"Date free fuel was withdrawn\r\n ", details.DateFreeFuelWithdrawn >= Constants.StartOfPayrollCalendar && details.DateFreeFuelWithdrawn < Constants.StartOfFollowingPayrollCalendar ? details.DateFreeFuelWithdrawn : null},
			    },
                new Dictionary<string, object>
			    {
			        {"Engine size", !string.IsNullOrEmpty(details.EngineSize) ? details.EngineSize + " cc" : null},
			        {"Amount paid by employee for private use", details.EmployeePrivateContribution},
			        {"Free fuel reinstated in year?", details.IsFreeFuelReinstated ? "Yes" : null},
			    },
                new Dictionary<string, object>
			    {
			        {"Type of fuel or power used", details.PowerType},
			        {"Cash equivalent of car", new P11DField(details.CashEquivalent){Indicator = "9", IsClass1A = true}},
			        {"Cash equivalent of fuel for car", new P11DField(details.CashEquivalentOfFuel){Indicator = "10", IsClass1A = true}},
			    });
            }

            foreach (var item in benefits.Where(e => e.Type == BenefitType.Van))
            {
                var details = new Vans(item);
                // Two two-entry dictionaries, so each row gets the 3:1 split. The first row holds
                // the van figure and the second holds the fuel figure.
                AddBenefit(item, "G", "Vans and van fuel", new Dictionary<string, object>
			    {
			        {"Description", string.Format("Total cash equivalent of all vans made available in {0}", "2016/17")},
			        {"Cash equivalent", new P11DField(details.CashEquivalent){Indicator = "9", IsClass1A = true}}
			    }, new Dictionary<string, object>
                {
                    {"Description", string.Format("Total cash equivalent of fuel for all vans made available in {0}", "2016/17")},
                    {"Cash equivalent", new P11DField(details.CashEquivalentOfFuel){Indicator = "10", IsClass1A = true}}
                });
            }

            foreach (var item in benefits.Where(e => e.Type == BenefitType.Loan))
            {
                // The third row's blank " " entry keeps its count at three. With only two entries,
                // AddBenefit would switch that row to the 3:1 two-column layout, and it would not
                // line up with the two rows above.
                var details = new Loan(item);
                // The outstanding-amount labels are built from the calendar bounds. They use the
                // day before StartOfPayrollCalendar and the day before
                // StartOfFollowingPayrollCalendar, each formatted as day, full month name and year
                // in the current culture. A joint-borrower count that is empty or "0" passes null
                // and prints N/A. The from and to dates use the same in-calendar test as the car
                // dates.
                AddBenefit(item, "H", "Interest-free and low interest loans", new Dictionary<string, object>
			    {
                     {"Number of joint borrowers\r\n ", !string.IsNullOrEmpty(details.NumberOfJointBorrowers) && details.NumberOfJointBorrowers != "0" ? details.NumberOfJointBorrowers : null},
			         {string.Format("Amount outstanding at {0} or at date loan was made if later", Constants.StartOfPayrollCalendar.AddDays(-1).ToString("d MMMM yyyy")), details.BalanceAtStartOfYear},
			         {string.Format("Total amount of interest paid by the borrower in {0}", "2016/17"), details.TotalInterest}
			    },
                new Dictionary<string, object>
			    {
			         {string.Format("Date loan was made in {0} if applicable", "2016/17"), details.FromDate >= Constants.StartOfPayrollCalendar && details.FromDate < Constants.StartOfFollowingPayrollCalendar ? details.FromDate : null},
			         {string.Format("Amount outstanding at {0} or at date loan was discharged if earlier", Constants.StartOfFollowingPayrollCalendar.AddDays(-1).ToString("d MMMM yyyy")), details.BalanceAtEndOfYear},
			         {"Maximum amount outstanding at any time in the year", details.MaximumBalance}
			    },
                new Dictionary<string, object>
			    {
			        {string.Format("Date loan was discharged in {0} if applicable", "2016/17"), details.ToDate >= Constants.StartOfPayrollCalendar && details.ToDate < Constants.StartOfFollowingPayrollCalendar ? details.ToDate : null},
			        {"Cash equivalent of loans after deducting any interest paid by the borrower", new P11DField(details.CashEquivalent){Indicator = "15", IsClass1A = true}},
			        {" ", " "}
			    });
            }

            foreach (var item in benefits.Where(e => e.Type == BenefitType.Medical))
            {
                var details = new Medical(item);
                AddBenefit(item, "I", "Private medical treatment or insurance", new Dictionary<string, object>
			    {
                    {"Description\r\n ", "Private medical treatment or insurance"},
			        {"Cost to employer\r\n ", details.Value},
			        {"Amount made good or\r\nfrom which tax deducted", details.EmployeeContribution},
			        {"Cash equivalent\r\n ", new P11DField(details.CashEquivalent){Indicator = "11", IsClass1A = true}}
			    });
            }

            foreach (var item in benefits.Where(e => e.Type == BenefitType.QualifyingRelocationExpenses))
            {
                var details = new QualifyingRelocationExpenses(item);
                AddBenefit(item, "J", "Qualifying relocation expenses payments and benefits", new Dictionary<string, object>
			    {
					{"Description", "Excess over £8,000 of all qualifying relocation expenses payments and benefits for each move" },
			        {"Amount", new P11DField(details.CashEquivalent){Indicator = "15", IsClass1A = true}},
			    });
            }

            foreach (var item in benefits.Where(e => e.Type == BenefitType.Services))
            {
                var details = new Data.Benefits.Services(item);
                AddBenefit(item, "K", "Services supplied", new Dictionary<string, object>
			    {
                    {"Description\r\n ", "Services supplied"},
			        {"Cost to employer\r\n ", details.Value},
			        {"Amount made good or\r\nfrom which tax deducted", details.EmployeeContribution},
			        {"Cash equivalent\r\n ", new P11DField(details.CashEquivalent){Indicator = "15", IsClass1A = true}}
			    });
            }

            foreach (var item in benefits.Where(e => e.Type == BenefitType.AssetsAtEmployeeDisposal))
            {
                var details = new AssetsAtEmployeeDisposal(item);
                AddBenefit(item, "L", "Assets placed at the employee’s disposal", new Dictionary<string, object>
			    {
                     {"Description\r\n ", details.Description},
                     {"Cost to employer\r\n ", details.Value},
                     {"Amount made good or\r\nfrom which tax deducted", details.EmployeeContribution},
                     {"Cash equivalent\r\n ", new P11DField(details.CashEquivalent){Indicator = "13", IsClass1A = true}}
			    });
            }

            foreach (var item in benefits.Where(e => e.Type == BenefitType.OtherItemsClass1A))
            {
                var details = new OtherClass1AItems(item);
                AddBenefit(item, "M", "Other items", new Dictionary<string, object>
                {
                     {"Description\r\n ", details.Description},
                     {"Cost to employer\r\n ", details.Value},
                     {"Amount made good or\r\nfrom which tax deducted", details.EmployeeContribution},
                     {"Cash equivalent\r\n ", new P11DField(details.CashEquivalent){Indicator = "15", IsClass1A = true}}
			    });
            }

            // This builds the same rows as the loop above under the same letter. It differs only
            // in the details type and in IsClass1A on the cash-equivalent field.
            foreach (var item in benefits.Where(e => e.Type == BenefitType.OtherItemsNonClass1A))
            {
                var details = new OtherNonClass1AItems(item);
                AddBenefit(item, "M", "Other items", new Dictionary<string, object>
                {
                     {"Description\r\n ", details.Description},
                     {"Cost to employer\r\n ", details.Value},
                     {"Amount made good or\r\nfrom which tax deducted", details.EmployeeContribution},
                     {"Cash equivalent\r\n ", new P11DField(details.CashEquivalent){Indicator = "15"}}
			    });
            }

            // Also filed under letter M with a fixed description. The two entries give this row
            // the 3:1 layout.
            foreach (var item in benefits.Where(e => e.Type == BenefitType.DirectorsTax))
            {
                var details = new DirectorTax(item);
                AddBenefit(item, "M", "Other items", new Dictionary<string, object>
			    {
					{"Description ", "Income Tax paid but not deducted from director’s remuneration"},
			        {"Tax paid", new P11DField(details.CashEquivalent){Indicator = "15"}}
			    });
            }

            // The expense sections under letter N all use the same four labels and the same
            // indicator on the last field. Only the description and the source of the details
            // vary.
            foreach (var item in benefits.Where(e => e.Type == BenefitType.TravellingAndSubsistence))
            {
                var details = new TravellingAndSubsistence(item);
                AddBenefit(item, "N", "Expenses payments made to, or on behalf of, the employee", new Dictionary<string, object>
                {
                     {"Description\r\n ", "Travelling and subsistence payments"},
                     {"Cost to employer\r\n ", details.Value},
                     {"Amount made good or\r\nfrom which tax deducted", details.EmployeeContribution},
                     {"Taxable payment\r\n ", new P11DField(details.CashEquivalent){Indicator = "16"}},
			    });
            }

            foreach (var item in benefits.Where(e => e.Type == BenefitType.Entertainment))
            {
                var details = new Entertainment(item);
                AddBenefit(item, "N", "Expenses payments made to, or on behalf of, the employee", new Dictionary<string, object>
                {
                     {"Description\r\n ", "Entertainment"},
                     {"Cost to employer\r\n ", details.Value},
                     {"Amount made good or\r\nfrom which tax deducted", details.EmployeeContribution},
                     {"Taxable payment\r\n ", new P11DField(details.CashEquivalent){Indicator = "16"}},
			    });
            }

            foreach (var item in benefits.Where(e => e.Type == BenefitType.BusinessTravelAllowance))
            {
                var details = new BusinessTravelAllowance(item);
                AddBenefit(item, "N", "Expenses payments made to, or on behalf of, the employee", new Dictionary<string, object>
                {
                     {"Description\r\n ", "General expenses allowance for business travel"},
                     {"Cost to employer\r\n ", details.Value},
                     {"Amount made good or\r\nfrom which tax deducted", details.EmployeeContribution},
                     {"Taxable payment\r\n ", new P11DField(details.CashEquivalent){Indicator = "16"}},
			    });
            }

            foreach (var item in benefits.Where(e => e.Type == BenefitType.HomeTelephone))
            {
                var details = new HomeTelephone(item);
                AddBenefit(item, "N", "Expenses payments made to, or on behalf of, the employee", new Dictionary<string, object>
                {
                     {"Description\r\n ", "Payments for use of home telephone"},
                     {"Cost to employer\r\n ", details.Value},
                     {"Amount made good or\r\nfrom which tax deducted", details.EmployeeContribution},
                     {"Taxable payment\r\n ", new P11DField(details.CashEquivalent){Indicator = "16"}},
			    });
            }

            foreach (var item in benefits.Where(e => e.Type == BenefitType.MobilePhone))
            {
                var details = new HomeTelephone(item);
                AddBenefit(item, "N", "Expenses payments made to, or on behalf of, the employee", new Dictionary<string, object>
                {
                     {"Description\r\n ", "Non-qualifying relocation expenses"},
                     {"Cost to employer\r\n ", details.Value},
                     {"Amount made good or\r\nfrom which tax deducted", details.EmployeeContribution},
                     {"Taxable payment\r\n ", new P11DField(details.CashEquivalent){Indicator = "16"}},
			    });
            }

            foreach (var item in benefits.Where(e => e.Type == BenefitType.OtherExpenses))
            {
                var details = new OtherExpenses(item);
                AddBenefit(item, "N", "Expenses payments made to, or on behalf of, the employee", new Dictionary<string, object>
                {
                     {"Description\r\n ", details.Description},
                     {"Cost to employer\r\n ", details.Value},
                     {"Amount made good or\r\nfrom which tax deducted", details.EmployeeContribution},
                     {"Taxable payment\r\n ", new P11DField(details.CashEquivalent){Indicator = "16"}},
			    });
            }
	    }
        /// <summary>
        /// Appends text to the header paragraphs that the markup defines. Optional text fields fall
        /// back to an en dash when null or empty, so no header cell is left blank.
        /// </summary>
        void AddHeader(Employee employee)
        {
            _employerNameParagraph.Inlines.Add(employee.Context.Employer.Name);
            _employerPayeReferenceParagraph.Inlines.Add(employee.Context.Employer.FullPayeReference);
            _surnameParagraph.Inlines.Add(employee.Surname);
            // The middle name is added after a single space only when present. Concatenating null
            // adds nothing, so a missing middle name leaves just the first name.
            _nameParagraph.Inlines.Add(employee.Name + (!string.IsNullOrEmpty(employee.MiddleName) ? " " + employee.MiddleName : null));
            _worksNumberParagraph.Inlines.Add(!string.IsNullOrEmpty(employee.WorksNumber) ? employee.WorksNumber : "–");
            var department = employee.GetMostRecentPrimaryDepartmentName();
            _departmentParagraph.Inlines.Add(!string.IsNullOrEmpty(department) ? department : "–");
            // Always prints Yes or No, never the dash, because the flag is a plain boolean.
            _directorParagraph.Inlines.Add(employee.ActualIsDirectorDuringYear ? "Yes" : "No");
            _ninoParagraph.Inlines.Add(!string.IsNullOrEmpty(employee.NationalInsuranceNumber) ? employee.NationalInsuranceNumber : "–");
            // The '/' in this custom format is replaced by the current culture's date separator. A
            // missing date of birth shows the dash.
            _dateOfBirthParagraph.Inlines.Add(employee.DateOfBirth.HasValue ? employee.DateOfBirth.Value.ToString("dd/MM/yyyy") : "–");
            _genderParagraph.Inlines.Add(employee.GenderName);
        }
		/// <summary>
		/// Appends one section for a benefit: the heading first, then one table per fields
		/// dictionary in the order given. If a benefit is passed, a right-aligned total follows.
		/// Each dictionary becomes a table with a single row, in which the first cell is
		/// left-aligned and the rest right-aligned.
		/// </summary>
		void AddBenefit(Benefit benefit, string letter, string title, params Dictionary<string, object>[] fields)
		{
            var section = new Section{Style = (Style)FindResource("BenefitSection")};
            // The section is added to the document before it is filled, so sections appear in the
            // order AddBenefit is called.
            Blocks.Add(section);
            AddBenefitTitle(section, letter, title);

		    foreach (var field in fields)
		    {
                var table = new Table();
                section.Blocks.Add(table);

		        // Exactly two entries get a 3:1 star split, so the first cell takes three quarters
		        // of the width and the second one quarter. Any other count, such as the three or
		        // four used by most sections, gets one TableColumn per entry with no width set. An
		        // empty dictionary would get no columns and an empty row.
		        if (field.Count == 2)
		        {
		            table.Columns.Add(new TableColumn {Width = new GridLength(3, GridUnitType.Star)});
                    table.Columns.Add(new TableColumn {Width = new GridLength(1, GridUnitType.Star)});
		        }
		        else
		        {
                    for (var i = 0; i < field.Count; i++)
                        table.Columns.Add(new TableColumn());
		        }

		        var tableRowGroup = new TableRowGroup();
                table.RowGroups.Add(tableRowGroup);

                var tableRow = new TableRow();
                tableRowGroup.Rows.Add(tableRow);

                // index counts cells so that only the first one, at index 0, is left-aligned. With
                // four entries, the description cell sits left and the other three sit right.
                // Cells follow the order in which Keys yields the entries.
                var index = 0;
                foreach (var key in field.Keys)
			    {
			        AddCell(tableRow, key, field[key], index > 0);
                    index++;
			    }
		    }

            // The total comes from the benefit's payments, not from the dictionaries. It counts
            // only payments whose payslip is not open. With no such payments, Sum returns 0 and
            // the value reads £0.00.
            if (benefit != null)
            {
                var value = benefit.Payments.Where(e => !e.Payslip.IsOpen).Sum(e => e.Amount);
			    var label = new Paragraph {Style = (Style)FindResource("BenefitRightAlignedLabelParagraph")};
                // The label and value go into the document's Blocks, not into the section, so they
                // sit after the section as separate blocks.
                Blocks.Add(label);
                label.Inlines.Add(string.Format("Total cash equivalent on which tax was paid in {0} year: ", "2016/17"));
                // FontSize and LineHeight are set locally, and a local value takes precedence over
                // the same property set by the style.
                var valueParagraph = new Paragraph {FontSize = 28, LineHeight = 32, Style = (Style)FindResource("BenefitRightAlignedValueParagraph")};
                Blocks.Add(valueParagraph);
                // N02 gives group separators and two decimals. For example, 1234.5 prints as
                // £1,234.50 under a culture that uses comma grouping.
                valueParagraph.Inlines.Add(new Run("£" + value.ToString("N02")));
		    }
		}
        /// <summary>
        /// Draws the section heading as a one-row, two-column table: a fixed 32-unit column for the
        /// letter and an auto-width column for the title. It is added to the section before any
        /// field tables, so it stays at the top.
        /// </summary>
        void AddBenefitTitle(Section section, string letter, string title)
        {
            var titleTable = new Table {Style = (Style)FindResource("BenefitTitleTable")};
            section.Blocks.Add(titleTable);
            titleTable.Columns.Add(new TableColumn {Width = new GridLength(32)});
            titleTable.Columns.Add(new TableColumn {Width = GridLength.Auto});

            var titleTableRowGroup = new TableRowGroup();
            titleTable.RowGroups.Add(titleTableRowGroup);

            var titleTableRow = new TableRow();
            titleTableRowGroup.Rows.Add(titleTableRow);
            var letterCell = new TableCell {Style = (Style)FindResource("BenefitLetterCell")};
            titleTableRow.Cells.Add(letterCell);
            var letterParagraph = new Paragraph {Style = (Style)FindResource("BenefitLetterParagraph")};
            letterCell.Blocks.Add(letterParagraph);
            letterParagraph.Inlines.Add(letter);
            var titleCell = new TableCell {Style = (Style)FindResource("BenefitTitleCell")};
            titleTableRow.Cells.Add(titleCell);
            var titleParagraph = new Paragraph {Style = (Style)FindResource("BenefitTitleParagraph")};
            titleCell.Blocks.Add(titleParagraph);
            titleParagraph.Inlines.Add(title);
        }
		/// <summary>
		/// Adds one cell holding a label paragraph above a value paragraph. isRightAligned picks
		/// the right-aligned or plain style for both paragraphs together.
		/// </summary>
		void AddCell(TableRow row, string label, object value, bool isRightAligned)
		{
		    var cell = new TableCell();
		    row.Cells.Add(cell);

            var labelParagraph = new Paragraph { Style = isRightAligned ? (Style)FindResource("BenefitRightAlignedLabelParagraph") : (Style)FindResource("BenefitLabelParagraph") };
            cell.Blocks.Add(labelParagraph);
			labelParagraph.Inlines.Add(label);

            var valueParagraph = new Paragraph { Style = isRightAligned ? (Style)FindResource("BenefitRightAlignedValueParagraph") : (Style)FindResource("BenefitValueParagraph") };
            cell.Blocks.Add(valueParagraph);
            // A P11DField is unwrapped to its Value. Indicator and IsClass1A are not read here, so
            // a wrapped value prints like any other value.
            if (value is P11DField)
            {
                var field = (P11DField)value;
                value = field.Value;
            }
            string text;
		    // Formats by runtime type. Null prints N/A, including a null nullable date, which
		    // boxes to null, and a P11DField wrapping null. A decimal gets a £ sign and two
		    // decimals, so 8.5m becomes £8.50. A DateTime, including a boxed non-null nullable
		    // date, prints as dd/MM/yyyy. Anything else, such as strings, uses ToString, so an int
		    // or double gets no £ sign.
		    if (value == null)
                text = "N/A";
            else if (value is decimal)
                text = "£" + ((decimal) value).ToString("N02");
            else if (value is DateTime)
                text = ((DateTime) value).ToString("dd/MM/yyyy");
		    else
                text = value.ToString();

            valueParagraph.Inlines.Add(text);
		}

        /// <summary>
        /// Pairs a cell value with an indicator string and an IsClass1A flag, both set through
        /// object initialisers in the constructor above. It is nested and private to this class.
        /// </summary>
        class P11DField
        {
            public P11DField(object value)
            {
                Value = value;
            }

            public string Indicator { get; set; }
            public bool IsClass1A { get; set; }
            public object Value { get; set; }
        }
	}
}
