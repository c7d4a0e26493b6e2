/*
 * Fills a flow document, once it has loaded, with an employer details table and the totals from
 * the declaration. The constructor makes the context's employer the DataContext, which the
 * Employer property casts back. It also keeps the context for the declaration calculation. On
 * first load the handler appends label/value rows to the employer row group, skipping trade name
 * and phone when null or empty. It then writes each total from GetP35Declaration into a named run
 * with two decimals.
 */
namespace Belvovan.IE.BrightPay.UI.Revenue
{
	using System.Windows;
	using Belvovan.IE.BrightPay.Data;
	using Belvovan.Windows;

	public partial class P35Document
	{
		private readonly Entities _context;

		/// <summary>
		/// Casts DataContext back, so it is valid only while DataContext still holds the employer
		/// set in the constructor.
		/// </summary>
		private Employer Employer { get { return (Employer)DataContext; } }

		public P35Document(Entities context)
		{
			_context = context;
			// Set before InitializeComponent so bindings created from the markup already have the
			// employer to resolve against.
			DataContext = context.Employer;
			this.InitializeComponent();
		}

		private void FlowDocument_Loaded(object sender, RoutedEventArgs args)
		{
			// Unsubscribes first so a later Loaded event cannot append the employer rows a second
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

			var p35 = this.Employer.GetP35Declaration(_context);
			
			// N02 gives group separators and two decimals; in an English culture 1234.5 becomes
			// 1,234.50.
			_payeRun.Text = p35.Paye.ToString("N02");
			_prsiRun.Text = p35.Prsi.ToString("N02");
			_uscRun.Text = p35.Usc.ToString("N02");
			_lptRun.Text = p35.Lpt.ToString("N02");
			_totalLiableRun.Text = p35.TotalLiable.ToString("N02");
			_totalPaidRun.Text = p35.TotalPaid.ToString("N02");
			_refundRun.Text = p35.Refund.ToString("N02");
			_dueRun.Text = p35.Due.ToString("N02");
		}

		/// <summary>
		/// Appends one row of two cells whose styles are looked up by key through FindResource,
		/// which throws if a key is missing. No call here passes isValueRightAligned, so values
		/// keep the ValueTableCell style's alignment.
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
