using System;
using System.Collections.Generic;
using System.Linq;
using Belvovan.Utilities.Documents;

namespace Belvovan.UK.BrightPay.Data.Documents
{
    /// <summary>
    /// The 'Right to Opt-in or Join' letter of each payslip's employee, one to a page: the blank lines the employer
    /// asks for (room for a window envelope), the employer, the date and the employee's address, the salutation, what
    /// the worker the payslip assesses (one who can opt in, or one who can join) may do, and the signatory. The
    /// employer's own wording for these letters is not in the project: this is the plainest form (not legal advice).
    /// </summary>
    public class AeLetterDocument : FlowDocument
    {
        public AeLetterDocument(IEnumerable<Payslip> payslips)
        {
            bool isFirst = true;
            foreach (Payslip payslip in payslips)
            {
                Employee employee = payslip.Employee;
                Employer employer = (payslip.Context ?? employee.Context)?.Employer;
                List<Block> blocks = Enumerable.Range(0, employer?.AeLetterPaddingLines ?? 0).Select(e => (Block)new Paragraph("\u00A0")).ToList();
                blocks.Add(new Paragraph(Lines(employer?.Name, employer?.AddressLine1, employer?.AddressLine2, employer?.AddressLine3, employer?.AddressLine4, employer?.PostCode)));
                blocks.Add(new Paragraph(DateTime.Today.ToString("d MMMM yyyy")));
                blocks.Add(new Paragraph(Lines(employee.FullName, employee.AddressLine1, employee.AddressLine2, employee.AddressLine3, employee.AddressLine4, employee.PostCode)));
                blocks.Add(new Paragraph($"{(string.IsNullOrWhiteSpace(employer?.AeLetterSalutation) ? "Dear" : employer.AeLetterSalutation)} {employee.Name},"));
                blocks.Add(new Paragraph("Your right to " + (payslip.AeStatus == AeStatus.CanJoin ? "join" : "opt in to") + " a workplace pension scheme").WithClass("h3"));
                blocks.Add(new Paragraph("The law requires us to tell you about your rights to a workplace pension. You are not being put into a pension scheme automatically, as your age or your earnings in the pay period ending " + payslip.Period.EndDate.ToString("d MMMM yyyy") + " do not call for it."));
                blocks.Add(new Paragraph(payslip.AeStatus == AeStatus.CanJoin
                    ? "You can ask to join a pension scheme at any time by writing to us. We will then put you into one; while your earnings stay below the lower level of qualifying earnings we do not have to pay into it."
                    : "You can ask to opt in to our pension scheme at any time by writing to us. We will then put you into it, and both you and we will pay into it as long as your earnings stay above the lower level of qualifying earnings."));
                blocks.Add(new Paragraph(Lines("Yours sincerely,", employer?.AeLetterSignatory, employer?.Name)));
                if (!isFirst)
                {
                    blocks[0].WithStyles("break-page-before:true;");
                }

                AddRange(blocks);
                isFirst = false;
            }
        }

        private static IEnumerable<Inline> Lines(params string[] lines)
        {
            return lines.Where(e => !string.IsNullOrWhiteSpace(e)).Select((e, i) => new Inline(i == 0 ? e : "\n" + e));
        }
    }
}
