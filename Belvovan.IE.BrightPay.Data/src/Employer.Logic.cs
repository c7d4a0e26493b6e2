using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// Works number generation, the calendar-day notice and the adjustment of an employer brought
    /// forward from the previous year's file.
    /// </summary>
    public partial class Employer
    {
        private static readonly Random WorksNumberRandom = new Random();

        /// <summary>
        /// A new employer has its own Guid, and its payslip descriptions, templates and summary columns
        /// start empty (the file's columns for them take no nulls). Its file has no password: the hash
        /// of the empty password ("$_$" and the Guid, as Entities.IsPasswordProtected checks it).
        /// </summary>
        public Employer()
        {
            Guid = System.Guid.NewGuid().ToString();
            EncryptedPassword = SecurityUtilities.Hash("$_$" + Guid);
            CloudPayslipAvailabilityTime = PeriodPaymentDescriptionOnPayslip = DailyPaymentDescriptionOnPayslip = HourlyPaymentDescriptionOnPayslip = string.Empty;
            PiecePaymentDescriptionOnPayslip = AdditionDescriptionOnPayslip = DeductionDescriptionOnPayslip = string.Empty;
            PayslipPrintTemplate = PayslipEmailTemplate = PayslipExportTemplate = PayslipExportFileName = PeriodSummaryColumns = string.Empty;
        }

        /// <summary>
        /// Raised when something shown on a calendar day changed (an employee's birthday, say), so a
        /// calendar showing that day draws it again.
        /// </summary>
        public event EventHandler<ItemEventArgs<DateTime>> DayInvalidated;

        /// <summary>
        /// Tells calendars that the day's events changed; with isEmployeeEvent the change is to an
        /// employee's event, such as a birthday, rather than to the employer's notes.
        /// </summary>
        public void InvalidateDay(DateTime date, bool isEmployeeEvent)
        {
            DayInvalidated?.Invoke(this, new ItemEventArgs<DateTime>(date.Date));
        }

        /// <summary>
        /// Gives the employee the next works number: prefix, number and suffix. An incrementing number
        /// is one more than the highest number in use with the same prefix and suffix (at least the
        /// minimum number), padded with zeros to the minimum length; random characters are upper-case
        /// letters and digits of the minimum length (at least six), not yet in use.
        /// </summary>
        public void GenerateWorksNumber(Entities context, Employee employee)
        {
            var prefix = WorksNumberGenerationPrefix ?? string.Empty;
            var suffix = WorksNumberGenerationSuffix ?? string.Empty;
            var inUse = context.Employees.Select(e => e.WorksNumber).ToList().Concat(context.Local<Employee>().Select(e => e.WorksNumber))
                               .Where(e => !string.IsNullOrEmpty(e)).ToList();
            string worksNumber;
            if (WorksNumberGenerationMethod == WorksNumberGenerationMethod.RandomCharacters)
            {
                const string characters = "ABCDEFGHIJKLMNPQRSTUVWXYZ0123456789";
                do
                {
                    var builder = new StringBuilder(prefix);
                    for (var i = 0; i < Math.Max(6, WorksNumberGenerationMinLength); i++)
                    {
                        builder.Append(characters[WorksNumberRandom.Next(characters.Length)]);
                    }

                    worksNumber = builder.Append(suffix).ToString();
                } while (inUse.Contains(worksNumber));
            }
            else
            {
                var pattern = "^" + Regex.Escape(prefix) + "([0-9]+)" + Regex.Escape(suffix) + "$";
                var highest = inUse.Select(e => Regex.Match(e, pattern)).Where(e => e.Success).Select(e => long.Parse(e.Groups[1].Value)).DefaultIfEmpty(0).Max();
                var number = Math.Max(highest + 1, WorksNumberGenerationMinNumber);
                worksNumber = prefix + number.ToString().PadLeft(WorksNumberGenerationMinLength, '0') + suffix;
            }

            employee.WorksNumber = worksNumber;
        }

        /// <summary>
        /// An employer brought forward from last year's file starts this year at its beginning.
        /// </summary>
        public void OnImportFromBrightPayPreviousYear()
        {
            Profile = EmployerProfile.StartOfYear;
        }
    }
}
