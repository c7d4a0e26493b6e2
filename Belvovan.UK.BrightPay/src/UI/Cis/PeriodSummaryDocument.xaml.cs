/*
 * Builds a printable CIS period summary as a flow document: the constructor adds one table row per
 * subcontractor payslip, then fills the totals row with column sums. Every cell goes through the
 * four-argument AddCell, which formats decimals as pounds and can append a movement arrow; the
 * shorter overloads only pass nulls for the arguments they leave out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.UI.Cis
{
	/// <summary>
	/// Interaction logic for PeriodSummaryDocument.xaml
	/// </summary>
	public partial class PeriodSummaryDocument : FlowDocument
	{
		public static readonly DependencyProperty AdditionalInformationProperty = DependencyProperty.Register("AdditionalInformation", typeof(String), typeof(PeriodSummaryDocument));
		public String AdditionalInformation
		{
			get { return (String)GetValue(AdditionalInformationProperty); }
			set { SetValue(AdditionalInformationProperty, value); }
		}

		public static readonly DependencyProperty ContextProperty = DependencyProperty.Register("Context", typeof(Entities), typeof(PeriodSummaryDocument));
		public Entities Context
		{
			get { return (Entities)GetValue(ContextProperty); }
			set { SetValue(ContextProperty, value); }
		}

		public PeriodSummaryDocument(Entities context, List<ISubcontractorPayslipDelegate> subcontractorPayslips)
		{
			Context = context;

			// Runs InitializeComponent under a shared lock so only one holder of that lock loads
			// its markup at a time; DataRowGroup and TotalsRow, used below, come from that markup.
			lock (Locks.LoadComponentLock)
				InitializeComponent();

			// With a null list neither data rows nor totals are added; an empty list still gets a
			// totals row labelled "Total" with zero sums.
			if (subcontractorPayslips != null)
			{
				foreach (var subcontractorPayslipStatement in subcontractorPayslips)
				{
					TableRow row = new TableRow();
					DataRowGroup.Rows.Add(row);

					AddCell(row, subcontractorPayslipStatement.Subcontractor.TradingName);
					AddCell(row, subcontractorPayslipStatement.GrossPay);
					AddCell(row, subcontractorPayslipStatement.CostOfMaterials);
					AddCell(row, subcontractorPayslipStatement.Vat);
					AddCell(row, subcontractorPayslipStatement.CisDeductablePay);
					AddCell(row, subcontractorPayslipStatement.CisDeduction);
					AddCell(row, subcontractorPayslipStatement.NetPay);
				}

				Style footerStyle = (Style)FindResource("FooterTableCell");
				// Label example: three payslips give "Total (3 subcontractors)"; one gives just
				// "Total", since concatenating null adds nothing.
				AddCell(TotalsRow, "Total" + (subcontractorPayslips.Count > 1 ? " (" + subcontractorPayslips.Count.ToString() + " subcontractors)" : null), footerStyle);
				AddCell(TotalsRow, subcontractorPayslips.Sum(e => e.GrossPay), footerStyle);
				AddCell(TotalsRow, subcontractorPayslips.Sum(e => e.CostOfMaterials), footerStyle);
				AddCell(TotalsRow, subcontractorPayslips.Sum(e => e.Vat), footerStyle);
				AddCell(TotalsRow, subcontractorPayslips.Sum(e => e.CisDeductablePay), footerStyle);
				AddCell(TotalsRow, subcontractorPayslips.Sum(e => e.CisDeduction), footerStyle);
				AddCell(TotalsRow, subcontractorPayslips.Sum(e => e.NetPay), footerStyle);
			}
		}

		private void AddCell(TableRow row, Object value)
		{
			AddCell(row, value, null, null);
		}

		private void AddCell(TableRow row, Object value, Int64? movementId)
		{
			AddCell(row, value, movementId, null);
		}

		private void AddCell(TableRow row, Object value, Style style)
		{
			AddCell(row, value, null, style);
		}

		private void AddCell(TableRow row, Object value, Int64? movementId, Style style)
		{
			TableCell cell = new TableCell();

			if (style != null)
				cell.Style = style;

			row.Cells.Add(cell);

			Paragraph paragraph = new Paragraph();
			cell.Blocks.Add(paragraph);

			Run run = new Run();

			// Decimals get the NumberParagraph style and the "N02" format, so 1234.5 shows as
			// "£1,234.50" under a UK culture; other values use ToString, and null gives an empty
			// cell.
			if (value != null && value is Decimal)
			{
				paragraph.Style = (Style)FindResource("NumberParagraph");
				run.Text = "£" + ((Decimal)value).ToString("N02");
			}
			else
				run.Text = value == null ? "" : value.ToString();

			paragraph.Inlines.Add(run);

			// An arrow run is added only when a movement id other than NoChange is given; the
			// no-break space keeps the arrow on the same line as the amount.
			if (movementId.HasValue && (movementId != MovementId.NoChange))
			{
				Run movementRun = new Run()
				{
					Style = (Style)FindResource("MovementRun")
				};

				if (movementId.Value == MovementId.Up)
					movementRun.Text = "\u00A0▲";
				else if (movementId.Value == MovementId.Down)
					movementRun.Text = "\u00A0▼";

				paragraph.Inlines.Add(movementRun);
			}
		}
	}
}
