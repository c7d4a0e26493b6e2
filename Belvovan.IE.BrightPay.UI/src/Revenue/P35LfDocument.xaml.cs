/*
 * Fills a flow document, once it has loaded, with the employer's details and the counts and
 * amounts from GetP35Lf. The constructor stores the context and makes its employer the
 * DataContext, which the Employer property reads back. The load handler runs once and adds
 * label/value rows for the employer, omitting trade name and phone when null or empty. It then
 * writes each employee count as a plain integer and each amount with two decimals into named runs.
 */
namespace Belvovan.IE.BrightPay.UI.Revenue
{
	using System.Windows;
	using Belvovan.IE.BrightPay.Data;
	using Belvovan.Windows;

	public partial class P35LfDocument
	{
		private readonly Entities _context;

		/// <summary>
		/// Cast from DataContext, so it reflects whatever DataContext holds at the time it is read.
		/// </summary>
		private Employer Employer { get { return (Employer)DataContext; } }

		public P35LfDocument(Entities context)
		{
			_context = context;
			DataContext = context.Employer;
			this.InitializeComponent();
		}

		private void FlowDocument_Loaded(object sender, RoutedEventArgs args)
		{
			// Detaches itself first so a later Loaded event cannot add the employer rows a second
			// time.
			Loaded -= this.FlowDocument_Loaded;

			AddField(this.EmployerTableRowGroup, "Employer registration number", this.Employer.EmployerRegistrationNumber);
			AddField(this.EmployerTableRowGroup, "Name", this.Employer.Name);
			if (!string.IsNullOrEmpty(this.Employer.TradeName))
			{
				AddField(this.EmployerTableRowGroup, "Trade name", this.Employer.TradeName);
			}
			if (!string.IsNullOrEmpty(this.Employer.RevenueContactPhoneNumber))
			{
				AddField(this.EmployerTableRowGroup, "Phone number", this.Employer.RevenueContactPhoneNumber);
			}
			AddField(this.EmployerTableRowGroup, "Address", this.Employer.FullAddress);

			var p35 = this.Employer.GetP35Lf(_context, null);
			
			// Counts use the default integer format, while amounts use N02 for group separators
			// and two decimals.
			_pkRun1.Text = p35.ParkingLevyNumberOfEmployees.ToString();
			_pkRun2.Text = p35.ParkingLevy.ToString("N02");
			_tbRun.Text = p35.TaxableBenefits.ToString("N02");
			_rbsRun1.Text = p35.RbsNumberOfEmployees.ToString();
			_rbsRun2.Text = p35.Rbs.ToString("N02");
			_rbsRun3.Text = p35.EmployerRbsNumberOfEmployees.ToString();
			_rbsRun4.Text = p35.EmployerRbs.ToString("N02");
			_prsaRun1.Text = p35.PrsaNumberOfEmployees.ToString();
			_prsaRun2.Text = p35.Prsa.ToString("N02");
			_prsaRun3.Text = p35.EmployerPrsaNumberOfEmployees.ToString();
			_prsaRun4.Text = p35.EmployerPrsa.ToString("N02");
			_racRun1.Text = p35.RacNumberOfEmployees.ToString();
			_racRun2.Text = p35.Rac.ToString("N02");
		}

		/// <summary>
		/// Builds one row of label and value cells styled from resources. No caller here sets right
		/// alignment, so values keep the style's alignment.
		/// </summary>
		private void AddField(System.Windows.Documents.TableRowGroup tableRowGroup, string label, string value, bool isValueRightAligned = false)
		{
			var tableRow = new System.Windows.Documents.TableRow();
			tableRowGroup.Rows.Add(tableRow);

			var labelTableCell = new System.Windows.Documents.TableCell
			{
				Style = (System.Windows.Style)this.FindResource("LabelTableCell"),
			};
			tableRow.Cells.Add(labelTableCell);
			labelTableCell.Blocks.Add(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(label)));

			var valueTableCell = new System.Windows.Documents.TableCell
			{
				Style = (System.Windows.Style)this.FindResource("ValueTableCell"),
			};
			if (isValueRightAligned)
			{
				valueTableCell.TextAlignment = System.Windows.TextAlignment.Right;
			}
			tableRow.Cells.Add(valueTableCell);
			valueTableCell.Blocks.Add(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(value)));
		}
	}
}
