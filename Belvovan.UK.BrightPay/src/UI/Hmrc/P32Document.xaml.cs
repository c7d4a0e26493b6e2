/*
 * Builds a printable FlowDocument summarising an employer's HMRC payments from the Entities
 * context, once the document has loaded. It adds a title with the employer name and PAYE
 * reference, then one section per payment in period-end order. Each section has a heading with the
 * period's date range, a weekly table of payslip counts, tax, student loan and NIC sums, and a
 * list of the payment's own totals. A single week cursor and week counter run across all payments
 * and step back at each new payment, so a week that straddles a period boundary is weighed for
 * both periods. A list of week numbers already shown stops an empty week from being listed twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.UI.Hmrc
{
	public partial class P32Document
	{
		/// <summary>
		/// Data source read by the Loaded handler, which uses it without a null check, so it must
		/// be assigned before the document loads.
		/// </summary>
		public Entities context
		{
			get;
			set;
		}

		public P32Document() {
			// InitializeComponent runs under the shared LoadComponentLock, so it never runs at the
			// same time as other code that takes the same lock.
			lock (Belvovan.Windows.Locks.LoadComponentLock) {
				InitializeComponent();
			}
		}

		private void FlowDocument_Loaded(object sender, RoutedEventArgs args) {
			// Unhooks itself first so the content is built only once; a second run would append
			// the title and every payment section again.
			Loaded -= FlowDocument_Loaded;

			Section section = new Section();
			Blocks.Add(section);

			section.Blocks.Add(new Paragraph(new Run(string.Format("{0} - {1}", context.Employer.Name, context.Employer.FullPayeReference))) {
				FontSize = 16d
			});

			// Deferred query: the foreach and each First() call query it again. First() throws
			// InvalidOperationException when there are no payments, so at least one payment is
			// required.
			IOrderedQueryable<HmrcPayment> payments = context.HmrcPayments.OrderBy(e => e.PeriodEndDate);
			// The earliest payment's period type alone decides the heading date span for every
			// payment.
			bool quarterly = string.CompareOrdinal(payments.First().PeriodType, "Quarter") == 0;
			
			int paymentCount = 1;
			// The cursor starts at the end of the first period's first seven-day week. For
			// example, a start of 6 April gives a week end of 13 April as week 1. weekEndDate and
			// weekCount then carry over from one payment to the next.
			DateTime weekEndDate = payments.First().PeriodStartDate.AddDays(7);
			int weekCount = 1;
			// Week numbers that already have a row in an earlier table.
			List<int> weeks = new List<int>();
			foreach (HmrcPayment payment in payments) {
				Section paymentSection = new Section();
				Blocks.Add(paymentSection);

				Paragraph paymentHeading = new Paragraph {
					BreakPageBefore = paymentCount > 1,
					Style = (Style)FindResource("Heading2Paragraph")
				};
				// paymentCount is incremented after use here, so the BreakPageBefore set just
				// above saw the old value, and only the first payment starts without a page break.
				paymentHeading.Inlines.Add(string.Format("{0} {1} ", payment.PeriodType, (paymentCount++).ToWordString(true)));
				// The start date is derived back from the period end. A quarterly period ending 5
				// July gives 6 April, and a monthly period ending 5 May gives 6 April.
				paymentHeading.Inlines.Add(new Run(string.Format("{0} to {1}", (quarterly ? payment.PeriodEndDate.AddMonths(-3).AddDays(1).ToString("d MMMM yyyy") : payment.PeriodEndDate.AddMonths(-1).AddDays(1).ToString("d MMMM yyyy")), payment.PeriodEndDate.ToString("d MMMM yyyy"))) {
					Style = (Style)FindResource("ThinRun")
				});
				paymentSection.Blocks.Add(paymentHeading);

				paymentSection.Blocks.Add(new Paragraph(new Run("Weekly Breakdown")) {
					Style = (Style)FindResource("Heading3Paragraph")
				});

				Table paymentTable = new Table();
				paymentSection.Blocks.Add(paymentTable);

				TableRowGroup paymentTableHeading = new TableRowGroup {
					Style = (Style)FindResource("HeaderTableRowGroup")
				};
				paymentTable.RowGroups.Add(paymentTableHeading);
				TableRow paymentTableHeadingRow = new TableRow();
				paymentTableHeading.Rows.Add(paymentTableHeadingRow);

				Style headerTableCellStyle = (Style)FindResource("HeaderTableCell");
				paymentTableHeadingRow.Cells.Add(new TableCell(new Paragraph(new Run("Week ending")) { TextAlignment = TextAlignment.Left }) { Style = headerTableCellStyle });
				paymentTableHeadingRow.Cells.Add(new TableCell(new Paragraph(new Run("Number of payslips")) { TextAlignment = TextAlignment.Right }) { Style = headerTableCellStyle });
				paymentTableHeadingRow.Cells.Add(new TableCell(new Paragraph(new Run("Income Tax")) { TextAlignment = TextAlignment.Right }) { Style = headerTableCellStyle });
				paymentTableHeadingRow.Cells.Add(new TableCell(new Paragraph(new Run("Student Loan deductions")) { TextAlignment = TextAlignment.Right }) { Style = headerTableCellStyle });
				paymentTableHeadingRow.Cells.Add(new TableCell(new Paragraph(new Run("Net Income Tax")) { TextAlignment = TextAlignment.Right }) { Style = headerTableCellStyle });
				paymentTableHeadingRow.Cells.Add(new TableCell(new Paragraph(new Run("Gross NICs")) { TextAlignment = TextAlignment.Right }) { Style = headerTableCellStyle });

				TableRowGroup paymenttableBody = new TableRowGroup();
				paymentTable.RowGroups.Add(paymenttableBody);

				IEnumerable<Payslip> payslips = payment.GetRelevantPayslips();
				// Steps the cursor back, lowering the week number with it, until the cursor is no
				// later than seven days after the previous period's end. This makes the week that
				// straddles the boundary get weighed again for this payment.
				while (weekEndDate > (payment.GetPreviousPeriodEndDate().AddDays(7))) { //seek to the first week
					weekEndDate = weekEndDate.AddDays(-7);
					weekCount--;
				}
				// Loops until the cursor is at least seven days past the period end, so the last
				// week may end after the period. For a period ending 5 May, the 11 May week is
				// processed (11 May < 12 May) and 18 May stops the loop.
				while (weekEndDate < payment.PeriodEndDate.AddDays(7)) {
					DateTime weekStartDate = weekEndDate.AddDays(-7);
					// Each week is half-open: pay dates after the start, up to and including the
					// end. Payslips with no pay date never count. The query is deferred and is
					// re-run by Any, Count and each Sum.
					var weekpayslips = payslips.Where(e => e.PayDate.HasValue && e.PayDate.Value > weekStartDate && e.PayDate.Value <= weekEndDate);
					bool hasWeek = weekpayslips.Any();
					// A week is listed only if it ends within the period or has payslips, and also
					// starts within the period, has payslips or has not been listed before. So an
					// empty week that straddles a boundary is skipped in the earlier period and
					// listed in the later one.
					if ((weekEndDate <= payment.PeriodEndDate || hasWeek) && (weekStartDate >= payment.PeriodStartDate || hasWeek || !weeks.Contains(weekCount))) {
						TableRow weekRow = new TableRow();
						paymenttableBody.Rows.Add(weekRow);

						weekRow.Cells.Add(new TableCell(new Paragraph(new Run(weekEndDate.ToString("d MMMM"))) { TextAlignment = TextAlignment.Left }));
						weekRow.Cells.Add(new TableCell(new Paragraph(new Run((hasWeek ? weekpayslips.Count() : 0).ToString())) { TextAlignment = TextAlignment.Right }));
						weekRow.Cells.Add(new TableCell(new Paragraph(new Run(FormatAmount(hasWeek ? weekpayslips.Sum(e => e.Tax) : 0m))) { TextAlignment = TextAlignment.Right }));
						weekRow.Cells.Add(new TableCell(new Paragraph(new Run(FormatAmount(hasWeek ? weekpayslips.Sum(e => e.StudentLoanDeduction) : 0m))) { TextAlignment = TextAlignment.Right }));
						// Net Income Tax adds each payslip's tax and student loan deduction.
						weekRow.Cells.Add(new TableCell(new Paragraph(new Run(FormatAmount(hasWeek ? weekpayslips.Sum(e => e.Tax + e.StudentLoanDeduction) : 0m))) { TextAlignment = TextAlignment.Right }));
						// Gross NICs adds employee contributions net of refunds to employer
						// contributions.
						weekRow.Cells.Add(new TableCell(new Paragraph(new Run(FormatAmount(hasWeek ? weekpayslips.Sum(e => e.EmployeeNIContributionMinusRefund + e.EmployerNIContribution) : 0m))) { TextAlignment = TextAlignment.Right }));
						
						// Recording the number lets the next payment skip this week if it
						// straddles that payment's start with no payslips.
						weeks.Add(weekCount);
					}
					weekEndDate = weekEndDate.AddDays(7);
					weekCount++;
				}

				paymentSection.Blocks.Add(new Paragraph(new Run(string.Format("{0} Totals", payment.PeriodType))) {
					Style = (Style)FindResource("Heading3Paragraph")
				});

				Style totalParagraphStyle = (Style)FindResource("TotalParagraph");
				Style totalBoldParagraphStyle = (Style)FindResource("TotalBoldParagraph");
				// Tab runs of different lengths line the amounts up under these paragraph styles,
				// so a changed label may need a different tab count.
				paymentSection.Blocks.Add(new Paragraph(new Run(string.Format("Income Tax\t\t\t\t\t\t{0}", FormatAmount(payment.GrossTax)))) {
					Style = totalParagraphStyle
				});
				paymentSection.Blocks.Add(new Paragraph(new Run(string.Format("CIS deductions\t\t\t\t\t\t{0}", FormatAmount(payment.GrossCisDeduction)))) {
					Style = totalParagraphStyle
				});
				paymentSection.Blocks.Add(new Paragraph(new Run(string.Format("CIS deductions suffered\t\t\t\t\t{0}", FormatAmount(payment.DeductionsFromSubcontractors)))) {
					Style = totalParagraphStyle
				});
				paymentSection.Blocks.Add(new Paragraph(new Run(string.Format("Received from HMRC to refund tax\t\t\t\t{0}", FormatAmount(payment.TaxRefundReceived)))) {
					Style = totalParagraphStyle
				});
				paymentSection.Blocks.Add(new Paragraph(new Run(string.Format("Student Loan deductions\t\t\t\t\t{0}", FormatAmount(payment.StudentLoan)))) {
					Style = totalParagraphStyle
				});
				paymentSection.Blocks.Add(new Paragraph(new Run(string.Format("Net Income Tax\t\t\t\t\t\t{0}", FormatAmount(payment.NetIncomeTax)))) {
					Style = totalBoldParagraphStyle
				});
				paymentSection.Blocks.Add(new Paragraph(new Run(string.Format("Gross NICs\t\t\t\t\t\t{0}", FormatAmount(payment.GrossNationalInsuranceContributions)))) {
					Style = totalParagraphStyle
				});
				paymentSection.Blocks.Add(new Paragraph(new Run(string.Format("Statutory Maternity Pay (SMP) recovered\t\t\t{0}", FormatAmount(payment.TotalStatutoryMaternityPayRecovered)))) {
					Style = totalParagraphStyle
				});
				paymentSection.Blocks.Add(new Paragraph(new Run(string.Format("NIC compensation on SMP\t\t\t\t\t{0}", FormatAmount(payment.TotalStatutoryMaternityPayNicCompensation)))) {
					Style = totalParagraphStyle
				});
				paymentSection.Blocks.Add(new Paragraph(new Run(string.Format("Statutory Paternity Pay (SPP) recovered\t\t\t{0}", FormatAmount(payment.TotalStatutoryPaternityPayRecovered)))) {
					Style = totalParagraphStyle
				});
				paymentSection.Blocks.Add(new Paragraph(new Run(string.Format("NIC compensation on SPP\t\t\t\t\t{0}", FormatAmount(payment.TotalStatutoryPaternityPayNicCompensation)))) {
					Style = totalParagraphStyle
				});
				paymentSection.Blocks.Add(new Paragraph(new Run(string.Format("Statutory Adoption Pay (SAP) recovered\t\t\t{0}", FormatAmount(payment.TotalStatutoryAdoptionPayRecovered)))) {
					Style = totalParagraphStyle
				});
				paymentSection.Blocks.Add(new Paragraph(new Run(string.Format("NIC compensation on SAP\t\t\t\t\t{0}", FormatAmount(payment.TotalStatutoryAdoptionPayNicCompensation)))) {
					Style = totalParagraphStyle
				});
				paymentSection.Blocks.Add(new Paragraph(new Run(string.Format("Statutory Shared Parental Pay (ShPP) recovered\t\t{0}", FormatAmount(payment.TotalStatutorySharedParentalPayRecovered)))) {
					Style = totalParagraphStyle
				});
				paymentSection.Blocks.Add(new Paragraph(new Run(string.Format("NIC compensation on ShPP\t\t\t\t{0}", FormatAmount(payment.TotalStatutorySharedParentalPayNicCompensation)))) {
					Style = totalParagraphStyle
				});
				paymentSection.Blocks.Add(new Paragraph(new Run(string.Format("Received from HMRC to pay Statutory Pay\t\t\t{0}", FormatAmount(payment.StatutoryPayAidReceived)))) {
					Style = totalParagraphStyle
				});
				paymentSection.Blocks.Add(new Paragraph(new Run(string.Format("Employment Allowance claim\t\t\t\t{0}", FormatAmount(payment.EmploymentAllowanceClaim)))) {
					Style = totalParagraphStyle
				});
				paymentSection.Blocks.Add(new Paragraph(new Run(string.Format("Net NICs\t\t\t\t\t\t{0}", FormatAmount(payment.NetNationalInsuranceContributions)))) {
					Style = totalBoldParagraphStyle
				});
				// Index 1 inserts the period type in lower case, so "Quarter" prints "Shortfall
				// from previous quarters".
				paymentSection.Blocks.Add(new Paragraph(new Run(string.Format("Shortfall from previous {1}s\t\t\t\t{0}", FormatAmount(payment.ShortfallFromPreviousPeriods), payment.PeriodType.ToLower()))) {
					Style = totalParagraphStyle
				});
				// The Adjustment line is printed only when it is nonzero; Net adjustment is always
				// printed.
				if (payment.Adjustment != 0m) {
					paymentSection.Blocks.Add(new Paragraph(new Run(string.Format("Adjustment\t\t\t\t\t\t{0}", FormatAmount(payment.Adjustment)))) {
						Style = totalParagraphStyle
					});
				}
				paymentSection.Blocks.Add(new Paragraph(new Run(string.Format("Net adjustment\t\t\t\t\t\t{0}", FormatAmount(payment.NetAdjustment)))) {
					Style = totalParagraphStyle
				});
				paymentSection.Blocks.Add(new Paragraph(new Run(string.Format("Amount due\t\t\t\t\t\t{0}", FormatAmount(payment.AmountDue)))) {
					Style = totalBoldParagraphStyle
				});
				paymentSection.Blocks.Add(new Paragraph(new Run(string.Format("Amount paid\t\t\t\t\t\t{0}", FormatAmount(payment.AmountPaid)))) {
					Style = totalBoldParagraphStyle,
					Margin = new Thickness(0, 0, 0, 2),
					FontStyle = FontStyles.Italic
				});
				// A missing payment date prints as a dash.
				paymentSection.Blocks.Add(new Paragraph(new Run(string.Format("Date paid\t\t\t\t\t\t{0}", (payment.PaymentDate.HasValue ? payment.PaymentDate.Value.ToString("dddd, d MMMM, yyyy") : "-")))) {
					Style = totalBoldParagraphStyle,
					Margin = new Thickness(0, 0, 0, 2),
					FontStyle = FontStyles.Italic
				});
			}
		}

		/// <summary>
		/// Puts a pound sign before the amount, formatted with group separators and two decimals in
		/// the current culture. For example, 1234.5 becomes £1,234.50 under a UK culture.
		/// </summary>
		private static string FormatAmount(decimal amount) {
			return string.Concat("£", amount.ToString("N02"));
		}
	}
}
