/*
 * Builds a printable WPF flow document that lays out one employee's P11D benefits in lettered
 * boxes, under a header of employer and employee details. The constructor loads the XAML layout,
 * fills the header paragraphs, and then keeps only the benefits whose tax accounting method is
 * P11D. It then walks those benefits type by type in a fixed order, wrapping each one in its
 * type-specific class. For each benefit it passes a box letter, a title and one or more
 * label-to-value dictionaries to AddBenefit. AddBenefit turns each dictionary into a one-row
 * table, and AddCell formats every value, drawing P11DField values with a styled box-number
 * indicator. Every style is looked up by resource key, so the XAML resources must define each key
 * used here.
 */
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.Benefits;
using Belvovan.UK.Payroll._2016;
using Belvovan.Windows;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Belvovan.UK.BrightPay.UI.Employees
{
  public partial class P11DDocument : FlowDocument
  {
    /// <summary>
    /// Sections are appended in the order of the loops below, not in the order of
    /// employee.Benefits, so all benefits of one type sit together. Because benefits is a lazy LINQ
    /// query, each loop filters employee.Benefits again. A type with no matching benefits adds
    /// nothing. Loading the XAML is done under a shared lock object before any named paragraph is
    /// touched, because AddHeader writes into paragraphs that InitializeComponent creates.
    /// </summary>
    public P11DDocument(Employee employee)
    {
      // Generate the visuals for this form
      lock (Locks.LoadComponentLock)
        InitializeComponent();

      // Add the header
      AddHeader(employee);

      // Add the benefits
      IEnumerable<Benefit> benefits = employee.Benefits.Where(e => e.TaxAccountingMethod == BenefitTaxAccountingMethod.P11d);

      // Add assets transferred (class 1A)
      foreach (Benefit benefit in benefits.Where(e => e.Type == BenefitType.AssetsTransferred))
      {
        // Each wrapper takes the generic Benefit and exposes the values for that benefit type,
        // such as Description, Value, EmployeeContribution and CashEquivalent, which the
        // dictionary below reads.
        AssetsTransferred assetsTransferred = new AssetsTransferred(benefit);

        // Each dictionary key is the label printed above its value, so keys must be unique within
        // one dictionary; a repeated label would make the collection initializer throw. The
        // trailing "\r\n " turns single-line labels into two lines, matching the two-line "Amount
        // made good or" label, so the values in this four-column row start at the same height.
        AddBenefit(
          "A",
          "Assets transferred",
          new Dictionary<string, object>
            {
              { "Description of asset\r\n ", assetsTransferred.Description },
              { "Cost/Market value\r\n ", assetsTransferred.Value },
              { "Amount made good or\r\nfrom which tax deducted", assetsTransferred.EmployeeContribution },
              { "Cash equivalent\r\n ", new P11DField(assetsTransferred.CashEquivalent) { Indicator = "13", IsClass1A = true } }
            }
        );
      }

      // Add payments made on behalf of the employee (class 1)
      foreach (Benefit benefit in benefits.Where(e => e.Type == BenefitType.PaymentsOnBehalf))
      {
        // Payments on behalf of the employee supply only a description and a cash equivalent, so
        // this box has two fields.
        PaymentsOnBehalf paymentsMade = new PaymentsOnBehalf(benefit);

        // With exactly two fields, AddBenefit gives the description three quarters of the width
        // and the amount one quarter.
        AddBenefit(
          "B",
          "Payments made on behalf of employee",
          new Dictionary<string, object>
            {
              { "Description of payment", paymentsMade.Description },
              { "Amount", new P11DField(paymentsMade.CashEquivalent) { Indicator = "15" } }
            }
        );
      }

      // Add unborne tax (class 1)
      foreach (Benefit benefit in benefits.Where(e => e.Type == BenefitType.UnborneTax))
      {
        // Unborne tax reuses box B with a fixed description, and each such benefit gets its own
        // section rather than being merged with the payments above.
        UnborneTax unborneTax = new UnborneTax(benefit);

        // The description is literal text, so only the amount comes from the benefit.
        AddBenefit(
          "B",
          "Payments made on behalf of employee",
          new Dictionary<string, object>
            {
              { "Description of payment", "Tax on notional payments made during the year not borne by employee within 90 days of 5 April 2016" },
              { "Amount", new P11DField(unborneTax.CashEquivalent) { Indicator = "15" } }
            }
        );
      }

      // Add vouchers (class 1A)
      foreach (Benefit benefit in benefits.Where(e => e.Type == BenefitType.Vouchers))
      {
        // Vouchers use indicator "12" without the class 1A flag, so AddCell draws their indicator
        // with the ordinary IndicatorRun style.
        Vouchers vouchers = new Vouchers(benefit);

        AddBenefit(
          "C",
          "Vouchers and credit cards",
          new Dictionary<string, object>
            {
              { "Description\r\n ", "Value of vouchers and payments made using credit cards or tokens" },
              { "Gross amount\r\n ", vouchers.Value },
              { "Amount made good or\r\nfrom which tax deducted", vouchers.EmployeeContribution },
              { "Cash equivalent\r\n ", new P11DField(vouchers.CashEquivalent) { Indicator = "12" } }
            }
        );
      }

      // Add accommodation (class 1A)
      foreach (Benefit benefit in benefits.Where(e => e.Type == BenefitType.Accommodation))
      {
        // Accommodation shows only a fixed description and the cash equivalent, which is drawn
        // with the class 1A indicator style.
        Accommodation accommodation = new Accommodation(benefit);

        AddBenefit(
          "D",
          "Living accommodation",
          new Dictionary<string, object>
            {
              { "Description", "Cash equivalent of accommodation provided for employee, or his/her family or household" },
              { "Cash equivalent", new P11DField(accommodation.CashEquivalent) { Indicator = "14", IsClass1A = true } },
            }
        );
      }

      // Add mileage allowance (class 1)
      foreach (Benefit benefit in benefits.Where(e => e.Type == BenefitType.MileageAllowance))
      {
        // Mileage allowance shows a fixed description and the taxable amount with indicator "12".
        MileageAllowance mileageAllowance = new MileageAllowance(benefit);

        AddBenefit(
          "E",
          "Mileage allowance and passenger payments",
          new Dictionary<string, object>
            {
              { "Description", "Amount of car and mileage allowances paid to employee for business travel in employee’s own vehicle, and passenger payments, in excess of maximum exempt amounts" },
              { "Taxable amount", new P11DField(mileageAllowance.CashEquivalent) { Indicator = "12" } },
            }
        );
      }

      // Add cars and car fuel (class 1A)
      foreach (Benefit benefit in benefits.Where(e => e.Type == BenefitType.Car))
      {
        // A car is the only benefit spread over five dictionaries; each one becomes a separate
        // three-column table stacked inside the same section.
        Car car = new Car(benefit);

        // Each date is shown only when it falls in the half-open range from StartOfPayrollCalendar
        // up to, but not including, StartOfFollowingPayrollCalendar; otherwise null is passed and
        // AddCell prints "N/A". For example, a car available since before the year starts shows
        // "N/A" for "from". An empty CO2 figure prints the fixed "No C02 figure" text, an empty
        // engine size prints "N/A", and free fuel that was not reinstated also prints "N/A" rather
        // than "No".
        AddBenefit(
          "F",
          "Cars and car fuel",
          // First page
          new Dictionary<string, object>
            {
              { "Make and model", car.MakeAndModel },
              { "List price", car.ListPrice },
              { "Dates car was available from", (car.FromDate >= Constants.StartOfPayrollCalendar && car.FromDate < Constants.StartOfFollowingPayrollCalendar) ? car.FromDate : null }
            },
          // Second page
          new Dictionary<string, object>
            {
              { "Date first registered", car.DateFirstRegistered },
              { "Accessories", car.AccessoriesPrice },
              { "Dates car was available to", (car.ToDate >= Constants.StartOfPayrollCalendar && car.ToDate < Constants.StartOfFollowingPayrollCalendar) ? car.ToDate : null },
            },
          // Third page
          new Dictionary<string, object>
            {
              { "Approved CO2 emissions figure for cars registered on or after 1 January 1998", !string.IsNullOrEmpty(car.Co2Emissions) ? car.Co2Emissions + " g/km" : "No C02 figure" },
              { "Capital contributions employee made towards the cost of car or accessories", car.EmployeeCapitalContribution },
              { "Date free fuel was withdrawn\r\n ", (car.DateFreeFuelWithdrawn >= Constants.StartOfPayrollCalendar && car.DateFreeFuelWithdrawn < Constants.StartOfFollowingPayrollCalendar) ? car.DateFreeFuelWithdrawn : null}
            },
          // Fourth page
          new Dictionary<string, object>
            {
              { "Engine size", !string.IsNullOrEmpty(car.EngineSize) ? car.EngineSize + " cc" : null },
              { "Amount paid by employee for private use", car.EmployeePrivateContribution },
              { "Free fuel reinstated in year?", car.IsFreeFuelReinstated ? "Yes" : null }
            },
          // Fifth page
          new Dictionary<string, object>
            {
              { "Type of fuel or power used", car.PowerType },
              { "Cash equivalent of car", new P11DField(car.CashEquivalent) { Indicator = "9", IsClass1A = true } },
              { "Cash equivalent of fuel for car", new P11DField(car.CashEquivalentOfFuel) { Indicator = "10", IsClass1A = true } }
            }
        );
      }

      // Add vans and van fuel (class 1A)
      foreach (Benefit benefit in benefits.Where(e => e.Type == BenefitType.Van))
      {
        // Vans report one total cash equivalent for the vans and one for their fuel, each on its
        // own two-field page.
        Vans vans = new Vans(benefit);

        // Both dictionaries hold two fields, so each page uses the three-to-one column split, with
        // the van and fuel amounts sharing indicators "9" and "10" with cars.
        AddBenefit(
          "G",
          "Vans and van fuel",
          new Dictionary<string, object>
            {
              { "Description", string.Format("Total cash equivalent of all vans made available in {0}", "2016/17") },
              { "Cash equivalent", new P11DField(vans.CashEquivalent) { Indicator = "9", IsClass1A = true } },
            },
          new Dictionary<string, object>
            {
              { "Description", string.Format("Total cash equivalent of fuel for all vans made available in {0}", "2016/17") },
              { "Cash equivalent", new P11DField(vans.CashEquivalentOfFuel) { Indicator = "10", IsClass1A = true } },
            }
        );
      }

      // Add loans (class 1A)
      foreach (Benefit benefit in benefits.Where(e => e.Type == BenefitType.Loan))
      {
        // Loan labels are built from the payroll calendar constants; both are the day before a
        // year boundary.
        Loan loan = new Loan(benefit);

        // For example, if StartOfPayrollCalendar were 6 April 2016, AddDays(-1) with "d MMMM yyyy"
        // would print "5 April 2016" in the opening-balance label. An empty or "0" joint-borrower
        // count becomes null, which prints "N/A". Loan and discharge dates use the same in-year
        // check as the car dates. The third page adds a blank " " label and value so it has three
        // fields. Without that filler, the two-field rule would give it the 3:1 layout instead of
        // three equal columns like the first two pages.
        AddBenefit(
          "H",
          "Interest-free and low interest loans",
          new Dictionary<string, object>
            {
              { "Number of joint borrowers\r\n ", !string.IsNullOrEmpty(loan.NumberOfJointBorrowers) && loan.NumberOfJointBorrowers != "0" ? loan.NumberOfJointBorrowers : null },
              { string.Format("Amount outstanding at {0} or at date loan was made if later", Constants.StartOfPayrollCalendar.AddDays(-1).ToString("d MMMM yyyy")), loan.BalanceAtStartOfYear },
              { string.Format("Total amount of interest paid by the borrower in {0}", "2016/17"), loan.TotalInterest },
            },
          new Dictionary<string, object>
            {
              { string.Format("Date loan was made in {0} if applicable", "2016/17"), (loan.FromDate >= Constants.StartOfPayrollCalendar && loan.FromDate < Constants.StartOfFollowingPayrollCalendar) ? loan.FromDate : null},
              { string.Format("Amount outstanding at {0} or at date loan was discharged if earlier", Constants.StartOfFollowingPayrollCalendar.AddDays(-1).ToString("d MMMM yyyy")), loan.BalanceAtEndOfYear },
              { "Maximum amount outstanding at any time in the year", loan.MaximumBalance },
            },
          new Dictionary<string, object>
            {
              { string.Format("Date loan was discharged in {0} if applicable", "2016/17"), (loan.ToDate >= Constants.StartOfPayrollCalendar && loan.ToDate < Constants.StartOfFollowingPayrollCalendar) ? loan.ToDate : null},
              { "Cash equivalent of loans after deducting any interest paid by the borrower", new P11DField(loan.CashEquivalent) { Indicator = "15", IsClass1A = true } },
              { " ", " " }
            }
        );
      }

      // Add medical (class 1A)
      foreach (Benefit benefit in benefits.Where(e => e.Type == BenefitType.Medical))
      {
        // Medical benefits use the four-field layout of cost, amount made good and cash
        // equivalent, with class 1A indicator "11".
        Medical medical = new Medical(benefit);

        AddBenefit(
          "I",
          "Private medical treatment or insurance",
          new Dictionary<string, object>
            {
              { "Description\r\n ", "Private medical treatment or insurance" },
              { "Cost to employer\r\n ", medical.Value },
              { "Amount made good or\r\nfrom which tax deducted", medical.EmployeeContribution },
              { "Cash equivalent\r\n ", new P11DField(medical.CashEquivalent) { Indicator = "11", IsClass1A = true } }
            }
        );
      }

      // Add qualifying relocation expenses (class 1A)
      foreach (Benefit benefit in benefits.Where(e => e.Type == BenefitType.QualifyingRelocationExpenses))
      {
        // Qualifying relocation expenses print only a fixed description and the amount with class
        // 1A indicator "15".
        QualifyingRelocationExpenses qualifyingRelocationExpenses = new QualifyingRelocationExpenses(benefit);

        AddBenefit(
          "J",
          "Qualifying relocation expenses payments and benefits",
          new Dictionary<string, object>
            {
              { "Description", "Excess over £8,000 of all qualifying relocation expenses payments and benefits for each move" },
              { "Amount", new P11DField(qualifyingRelocationExpenses.CashEquivalent) { Indicator = "15", IsClass1A = true }},
            }
        );
      }

      // Add services (class 1A)
      foreach (Benefit benefit in benefits.Where(e => e.Type == BenefitType.Services))
      {
        // Services is written with its namespace prefix because of how the name resolves in this
        // scope.
        Data.Benefits.Services services = new Data.Benefits.Services(benefit);

        AddBenefit(
          "K",
          "Services supplied",
          new Dictionary<string, object>
            {
              { "Description\r\n ", "Services supplied" },
              { "Cost to employer\r\n ", services.Value },
              { "Amount made good or\r\nfrom which tax deducted", services.EmployeeContribution },
              { "Cash equivalent\r\n ", new P11DField(services.CashEquivalent) { Indicator = "15", IsClass1A = true } }
            }
        );
      }

      // Add assets at disposal of employee (class 1A)
      foreach (Benefit benefit in benefits.Where(e => e.Type == BenefitType.AssetsAtEmployeeDisposal))
      {
        // Assets at the employee's disposal use the same four-field layout as assets transferred,
        // including indicator "13" flagged as class 1A.
        AssetsAtEmployeeDisposal assetsAtDisposalOfEmployee = new AssetsAtEmployeeDisposal(benefit);

        AddBenefit(
          "L",
          "Assets placed at the employee’s disposal",
          new Dictionary<string, object>
            {
              { "Description\r\n ", assetsAtDisposalOfEmployee.Description },
              { "Cost to employer\r\n ", assetsAtDisposalOfEmployee.Value },
              { "Amount made good or\r\nfrom which tax deducted", assetsAtDisposalOfEmployee.EmployeeContribution },
              { "Cash equivalent\r\n ", new P11DField(assetsAtDisposalOfEmployee.CashEquivalent) { Indicator = "13", IsClass1A = true } }
            }
        );
      }

      // Add other class 1A benefits
      foreach (Benefit benefit in benefits.Where(e => e.Type == BenefitType.OtherItemsClass1A))
      {
        // Other class 1A items and the two loops that follow all share box M. Only this group sets
        // IsClass1A, so only these indicators use the Class1AIndicatorRun style.
        OtherClass1AItems otherItemsClass1A = new OtherClass1AItems(benefit);

        AddBenefit(
          "M",
          "Other items",
          new Dictionary<string, object>
            {
              { "Description\r\n ", otherItemsClass1A.Description },
              { "Cost to employer\r\n ", otherItemsClass1A.Value },
              { "Amount made good or\r\nfrom which tax deducted", otherItemsClass1A.EmployeeContribution },
              { "Cash equivalent\r\n ", new P11DField(otherItemsClass1A.CashEquivalent) { Indicator = "15", IsClass1A = true } }
            }
        );
      }

      // Add other non class 1A benefits
      foreach (Benefit benefit in benefits.Where(e => e.Type == BenefitType.OtherItemsNonClass1A))
      {
        // Non class 1A other items use the same labels as the loop above, but their indicator is
        // drawn in the ordinary style.
        OtherNonClass1AItems otherItemsNonClass1A = new OtherNonClass1AItems(benefit);

        AddBenefit(
          "M",
          "Other items",
          new Dictionary<string, object>
            {
              { "Description\r\n ", otherItemsNonClass1A.Description },
              { "Cost to employer\r\n ", otherItemsNonClass1A.Value },
              { "Amount made good or\r\nfrom which tax deducted", otherItemsNonClass1A.EmployeeContribution },
              { "Cash equivalent\r\n ", new P11DField(otherItemsNonClass1A.CashEquivalent) { Indicator = "15" } }
            }
        );
      }

      // Add director tax
      foreach (Benefit benefit in benefits.Where(e => e.Type == BenefitType.DirectorsTax))
      {
        // The "Description " key carries a trailing space; it still works as an ordinary label and
        // prints the same as "Description".
        DirectorTax directorTax = new DirectorTax(benefit);

        AddBenefit(
          "M",
          "Other items",
          new Dictionary<string, object>
            {
              { "Description ", "Income Tax paid but not deducted from director’s remuneration" },
              { "Tax paid", new P11DField(directorTax.CashEquivalent) { Indicator = "15" } }
            }
        );
      }

      // Add travelling and subsistence benefits
      foreach (Benefit benefit in benefits.Where(e => e.Type == BenefitType.TravellingAndSubsistence))
      {
        // Box N groups several expense kinds, each a four-field row whose last value is labelled
        // "Taxable payment" with indicator "16".
        TravellingAndSubsistence travellingAndSubsistence = new TravellingAndSubsistence(benefit);

        AddBenefit(
          "N",
          "Expenses payments made to, or on behalf of, the employee",
          new Dictionary<string, object>
            {
              { "Description\r\n ", "Travelling and subsistence payments" },
              { "Cost to employer\r\n ", travellingAndSubsistence.Value },
              { "Amount made good or\r\nfrom which tax deducted", travellingAndSubsistence.EmployeeContribution },
              { "Taxable payment\r\n ", new P11DField(travellingAndSubsistence.CashEquivalent) { Indicator = "16" }}
            }
        );
      }

      // Add entertaining benefits 
      foreach (Benefit benefit in benefits.Where(e => e.Type == BenefitType.Entertainment))
      {
        // Entertainment reuses the box N layout with a fixed description.
        Entertainment entertainment = new Entertainment(benefit);

        AddBenefit(
          "N",
          "Expenses payments made to, or on behalf of, the employee",
          new Dictionary<string, object>
            {
              { "Description\r\n ", "Entertainment" },
              { "Cost to employer\r\n ", entertainment.Value },
              { "Amount made good or\r\nfrom which tax deducted", entertainment.EmployeeContribution },
              { "Taxable payment\r\n ", new P11DField(entertainment.CashEquivalent) { Indicator = "16" } }
            }
        );
      }

      // Add business travel allowance benefits
      foreach (Benefit benefit in benefits.Where(e => e.Type == BenefitType.BusinessTravelAllowance))
      {
        // The business travel allowance uses the same box N layout with its own fixed description.
        BusinessTravelAllowance businessTravelAllowance = new BusinessTravelAllowance(benefit);

        AddBenefit(
          "N",
          "Expenses payments made to, or on behalf of, the employee",
          new Dictionary<string, object>
            {
              { "Description\r\n ", "General expenses allowance for business travel" },
              { "Cost to employer\r\n ", businessTravelAllowance.Value },
              { "Amount made good or\r\nfrom which tax deducted", businessTravelAllowance.EmployeeContribution },
              { "Taxable payment\r\n ", new P11DField(businessTravelAllowance.CashEquivalent) { Indicator = "16" } }
            }
        );
      }

      // Add home telephone benefits
      foreach (Benefit benefit in benefits.Where(e => e.Type == BenefitType.HomeTelephone))
      {
        // Home telephone payments follow the same box N layout.
        HomeTelephone homeTelephone = new HomeTelephone(benefit);

        AddBenefit(
          "N",
          "Expenses payments made to, or on behalf of, the employee",
          new Dictionary<string, object>
            {
              { "Description\r\n ", "Payments for use of home telephone" },
              { "Cost to employer\r\n ", homeTelephone.Value },
              { "Amount made good or\r\nfrom which tax deducted", homeTelephone.EmployeeContribution },
              { "Taxable payment\r\n ", new P11DField(homeTelephone.CashEquivalent) { Indicator = "16" } }
            }
        );
      }

      // Add non-qualifying relocation benefits
      foreach (Benefit benefit in benefits.Where(e => e.Type == BenefitType.NonQualifyingRelocationExpenses))
      {
        // This loop selects NonQualifyingRelocationExpenses benefits and reads Value,
        // EmployeeContribution and CashEquivalent through the wrapper created here.
        HomeTelephone nonQualifyingRelocationExpenses = new HomeTelephone(benefit);

        AddBenefit(
          "N",
          "Expenses payments made to, or on behalf of, the employee",
          new Dictionary<string, object>
            {
              { "Description\r\n ", "Non-qualifying relocation expenses" },
              { "Cost to employer\r\n ", nonQualifyingRelocationExpenses.Value },
              { "Amount made good or\r\nfrom which tax deducted", nonQualifyingRelocationExpenses.EmployeeContribution },
              { "Taxable payment\r\n ", new P11DField(nonQualifyingRelocationExpenses.CashEquivalent) { Indicator = "16" } }
            }
        );
      }

      // Add 'other expenses' benefits to the document
      foreach (Benefit benefit in benefits.Where(e => e.Type == BenefitType.OtherExpenses))
      {
        // Other expenses take their description from the benefit itself instead of a fixed string.
        OtherExpenses otherExpenses = new OtherExpenses(benefit);

        AddBenefit(
          "N",
          "Expenses payments made to, or on behalf of, the employee",
          new Dictionary<string, object>
            {
              { "Description\r\n ", otherExpenses.Description },
              { "Cost to employer\r\n ", otherExpenses.Value },
              { "Amount made good or\r\nfrom which tax deducted", otherExpenses.EmployeeContribution },
              { "Taxable payment\r\n ", new P11DField(otherExpenses.CashEquivalent) { Indicator = "16" } }
            }
          );
      }
    }

    /// <summary>
    /// Writes each header value into a paragraph named in the XAML, so it must run after
    /// InitializeComponent; calling it twice would append the text a second time. A missing works
    /// number, department, NINO or date of birth prints "–". The middle name is added after a
    /// single space only when present, because concatenating null adds nothing. For example, "Jane"
    /// with middle name "Ann" prints "Jane Ann".
    /// </summary>
    private void AddHeader(Employee employee)
    {
      // Employer name
      _employerNameParagraph.Inlines.Add(employee.Context.Employer.Name);

      // Employer P11D PAYE Reference
      _employerPayeReferenceParagraph.Inlines.Add(employee.Context.Employer.FullPayeReference);

      // Surname
      _surnameParagraph.Inlines.Add(employee.Surname);

      // Name
      _nameParagraph.Inlines.Add(employee.Name + (!string.IsNullOrEmpty(employee.MiddleName) ? " " + employee.MiddleName : null));

      // Number
      _worksNumberParagraph.Inlines.Add(!string.IsNullOrEmpty(employee.WorksNumber) ? employee.WorksNumber : "–");

      // Department
      string departmentName = employee.GetMostRecentPrimaryDepartmentName();
      // The department comes from GetMostRecentPrimaryDepartmentName, and an empty result falls
      // back to "–".
      _departmentParagraph.Inlines.Add(!string.IsNullOrEmpty(departmentName) ? departmentName : "–");

      // Director
      _directorParagraph.Inlines.Add(employee.ActualIsDirectorDuringYear ? "Yes" : "No");

      // NINO
      _ninoParagraph.Inlines.Add(!string.IsNullOrEmpty(employee.NationalInsuranceNumber) ? employee.NationalInsuranceNumber : "–");

      // Date of birth
      _dateOfBirthParagraph.Inlines.Add(employee.DateOfBirth.HasValue ? employee.DateOfBirth.Value.ToString("dd/MM/yyyy") : "–");

      // Gender
      _genderParagraph.Inlines.Add(employee.GenderName);
    }

    /// <summary>
    /// Builds one lettered box: a styled section holding a title table followed by one table per
    /// dictionary in fields, in argument order. Each table has a single row with one cell per
    /// field. Exactly two fields produce a 3:1 star split, and any other count produces that many
    /// equal default columns. For example, two fields give the label column three quarters of the
    /// width, while four fields give each column a quarter.
    /// </summary>
    private void AddBenefit(string letter, string title, params Dictionary<string, object>[] fields)
    {
      // FindResource throws if the "BenefitSection" key cannot be found, so a missing style stops
      // the whole document from being built.
      Section section = new Section() { Style = (Style)FindResource("BenefitSection") };
      // The section is appended to the document's own Blocks after the XAML header content, so
      // boxes print in the order AddBenefit is called.
      Blocks.Add(section);

      // The title table is added before any field table, so the letter and title always head the
      // box.
      AddBenefitTitle(section, letter, title);

      foreach (Dictionary<string, object> pageFields in fields)
      {
        // Create a table to display the pageFields
        Table table = new Table();
        // Each dictionary gets its own table, which stacks the pages of a multi-page benefit such
        // as a car vertically within the section.
        section.Blocks.Add(table);

        // Add columns to the table
        if (pageFields.Count == 2)
        {
          // Star widths of 3 and 1 split the available width as 75% and 25%.
          table.Columns.Add(new TableColumn() { Width = new GridLength(3, GridUnitType.Star) });
          table.Columns.Add(new TableColumn() { Width = new GridLength(1, GridUnitType.Star) });
        }
        else
        {
          // One column is created per field, matching the number of cells the loop below adds to
          // the single row.
          for (int i = 0; i < pageFields.Count; i++)
            table.Columns.Add(new TableColumn());
        }

        // Add a row group
        TableRowGroup rowGroup = new TableRowGroup();
        table.RowGroups.Add(rowGroup);

        // Add a row which will contain one column for each field on the form to the table
        TableRow row = new TableRow();
        rowGroup.Rows.Add(row);

        // Add a cell for each field
        int columnIndex = 0;
        // Cells are added in the dictionary's enumeration order.
        foreach (string label in pageFields.Keys)
        {
          // The first field in each row is left aligned and every later field is right aligned, so
          // amounts line up on the right.
          AddCell(row, label, pageFields[label], columnIndex > 0);
          columnIndex++;
        }
      }
    }

    /// <summary>
    /// Builds the box heading as a two-column table: a fixed 32-unit column holding the letter, and
    /// an auto-width column holding the title. Each cell and paragraph takes its look from a named
    /// style resource.
    /// </summary>
    private void AddBenefitTitle(Section section, string letter, string title)
    {
      // Create a table for the benefit title which displays the details
      Table table = new Table() { Style = (Style)FindResource("BenefitTitleTable") };
      section.Blocks.Add(table);

      // The table has two columns: one for the box letter and another for the box title
      table.Columns.Add(new TableColumn() { Width = new GridLength(32) });
      // Auto width sizes the title column to its text.
      table.Columns.Add(new TableColumn() { Width = GridLength.Auto });

      // Add a row group
      TableRowGroup rowGroup = new TableRowGroup();
      table.RowGroups.Add(rowGroup);

      // Add a row which will contain a cell for the box letter and a cell for the box title
      TableRow row = new TableRow();
      rowGroup.Rows.Add(row);

      // Add a cell which displays the letter of the box to the table row
      TableCell letterCell = new TableCell() { Style = (Style)FindResource("BenefitLetterCell") };
      // The letter cell is added first, so it appears to the left of the title.
      row.Cells.Add(letterCell);

      // Add a paragraph that displays the letter to the letter cell
      Paragraph letterCellParagraph = new Paragraph() { Style = (Style)FindResource("BenefitLetterParagraph") };
      letterCell.Blocks.Add(letterCellParagraph);

      // Add the letter of the box to the paragraph
      letterCellParagraph.Inlines.Add(letter);

      // Add a cell which displays the title of the box to the table row
      TableCell titleCell = new TableCell() { Style = (Style)FindResource("BenefitTitleCell") };
      row.Cells.Add(titleCell);

      // Add a paragraph that displays the title to the title cell
      Paragraph titleCellParagraph = new Paragraph() { Style = (Style)FindResource("BenefitTitleParagraph") };
      titleCell.Blocks.Add(titleCellParagraph);

      // Add the title to the paragraph
      titleCellParagraph.Inlines.Add(title);
    }

    /// <summary>
    /// Adds one table cell that holds two stacked paragraphs, the label and then the value, both
    /// styled right-aligned or left-aligned according to isRightAligned. When the value is a
    /// P11DField, an indicator run is written before the value and the wrapped value is then
    /// formatted like any other.
    /// </summary>
    private void AddCell(TableRow row, string label, object value, bool isRightAligned)
    {
      TableCell labelCell = new TableCell();
      row.Cells.Add(labelCell);

      // Add a paragraph that displays the label
      Paragraph labelParagraph = new Paragraph() { Style = isRightAligned ? (Style)FindResource("BenefitRightAlignedLabelParagraph") : (Style)FindResource("BenefitLabelParagraph") };
      labelCell.Blocks.Add(labelParagraph);

      // Add the label to the paragraph
      labelParagraph.Inlines.Add(label);

      // Add a paragraph that displays the value
      Paragraph valueParagraph = new Paragraph() { Style = isRightAligned ? (Style)FindResource("BenefitRightAlignedValueParagraph") : (Style)FindResource("BenefitValueParagraph") };
      // The value paragraph goes into the same cell as the label, directly beneath it.
      labelCell.Blocks.Add(valueParagraph);

      // Convert value to a string
      string formattedValue;

      // A P11DField is unwrapped here so the formatting chain below sees the real value, which may
      // itself be null, decimal or DateTime.
      if (value is P11DField)
      {
        P11DField p11dField = (P11DField)value;
        
        // Reassigning value ensures the indicator wrapper itself never reaches value.ToString().
        value = p11dField.Value;

        // Add the indicator, and if necessary put one space on either side if the indicator is a single digit
        if (!string.IsNullOrEmpty(p11dField.Indicator))
        {
          // Argument {1} pads a one-character indicator with an extra space on each side, so "9"
          // becomes "  9  " while "13" becomes " 13 ". This keeps the indicator boxes of one- and
          // two-digit numbers close in width. The run's style depends on IsClass1A.
          valueParagraph.Inlines.Add(new Run(string.Format(" {1}{0}{1} ", p11dField.Indicator, p11dField.Indicator.Length == 1 ? " " : string.Empty)) { Style = p11dField.IsClass1A ? (Style)FindResource("Class1AIndicatorRun") : (Style)FindResource("IndicatorRun") });
          // Join it with a space to the value
          valueParagraph.Inlines.Add(" ");
        }
      }

      // Null, whether passed directly or wrapped in a P11DField, prints "N/A".
      if (value == null)
      {
        formattedValue = "N/A";
      }
      else if (value is decimal)
      {
        // "N02" gives two decimals with culture-dependent group separators; for example, 1234.5m
        // prints as "£1,234.50" under a UK culture, and 0m prints as "£0.00".
        formattedValue = "£" + ((decimal)value).ToString("N02");
      }
      else if (value is DateTime)
      {
        // Dates print day first, so 5 April 2017 becomes "05/04/2017".
        formattedValue = ((DateTime)value).ToString("dd/MM/yyyy");
      }
      else
      {
        // Strings and any other types fall through to ToString, so text such as "Yes" or "150
        // g/km" prints unchanged.
        formattedValue = value.ToString();
      }

      valueParagraph.Inlines.Add(formattedValue);
    }

    /// <summary>
    /// Pairs a form value with the box number shown beside it and a flag that selects the class 1A
    /// indicator style in AddCell. Indicator may be left null or empty, in which case AddCell draws
    /// no indicator.
    /// </summary>
    private class P11DField
    {
      public object Value { get; set; }
      public string Indicator { get; set; }
      public bool IsClass1A { get; set; }
      public P11DField(object value)
      {
        Value = value;
      }
    }
  }
}
