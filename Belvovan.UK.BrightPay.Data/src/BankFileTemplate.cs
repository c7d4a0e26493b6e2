using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A layout of the bank payments file the employer's bank takes (a bank account keeps the name
    /// of the one last used): BACS Standard 18 records, or a bank's comma separated import file.
    /// Payments without a sort code or account number, or of nothing, are left out.
    /// </summary>
    public class BankFileTemplate
    {
        private readonly Func<Employer, BankAccount, List<IBankPayment>, DateTime, IEnumerable<string>> _getLines;

        private BankFileTemplate(string name, Func<Employer, BankAccount, List<IBankPayment>, DateTime, IEnumerable<string>> getLines)
        {
            Name = name;
            _getLines = getLines;
        }

        public string Name { get; }

        public static IEnumerable<BankFileTemplate> GetBankFileTemplates()
        {
            yield return new BankFileTemplate("BACS Standard 18", GetStandard18Lines);
            yield return new BankFileTemplate("CSV (Sort Code, Account Number, Name, Amount, Reference, Date)", GetCsvLines);
        }

        /// <summary>
        /// The file's text, a line for each payment made (CR LF ended); empty without a template or
        /// bank account.
        /// </summary>
        public static string GetBankFile(BankFileTemplate template, Employer employer, BankAccount bankAccount, IEnumerable<IBankPayment> payments, DateTime date)
        {
            if (template == null || bankAccount == null)
            {
                return string.Empty;
            }

            List<IBankPayment> paid = payments.Where(e => !string.IsNullOrEmpty(e.Payee.PaymentBankSortCode) && !string.IsNullOrEmpty(e.Payee.PaymentBankAccountNumber) && e.OverridingPaymentAmount > decimal.Zero).ToList();
            var text = new StringBuilder();
            foreach (string line in template._getLines(employer, bankAccount, paid, date))
            {
                text.Append(line).Append("\r\n");
            }

            return text.ToString();
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// A 100-character credit record (transaction code 99) for each payment: the payee's sort
        /// code and account, the employer's, the amount in pence, the employer's account name, the
        /// payee's reference and account name; BACS takes upper case letters, digits, . &amp; / - and
        /// spaces.
        /// </summary>
        private static IEnumerable<string> GetStandard18Lines(Employer employer, BankAccount bankAccount, List<IBankPayment> payments, DateTime date)
        {
            string originatorName = Bacs(bankAccount.AccountName ?? employer.Name, 18);
            foreach (IBankPayment payment in payments)
            {
                yield return Digits(payment.Payee.PaymentBankSortCode, 6) + Digits(payment.Payee.PaymentBankAccountNumber, 8) + "0" + "99"
                    + Digits(bankAccount.SortCode, 6) + Digits(bankAccount.AccountNumber, 8) + new string(' ', 4)
                    + ((long)Math.Round(payment.OverridingPaymentAmount * 100m)).ToString("D11", CultureInfo.InvariantCulture)
                    + originatorName + Bacs(GetReference(payment), 18) + Bacs(payment.Payee.PaymentBankAccountName ?? payment.Payee.ToString(), 18);
            }
        }

        private static IEnumerable<string> GetCsvLines(Employer employer, BankAccount bankAccount, List<IBankPayment> payments, DateTime date)
        {
            return payments.Select(e => string.Join(",", Digits(e.Payee.PaymentBankSortCode, 6), Digits(e.Payee.PaymentBankAccountNumber, 8), Csv(e.Payee.PaymentBankAccountName ?? e.Payee.ToString()),
                e.OverridingPaymentAmount.ToString("0.00", CultureInfo.InvariantCulture), Csv(GetReference(e)), date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture)));
        }

        private static string GetReference(IBankPayment payment)
        {
            return string.IsNullOrEmpty(payment.Payee.PaymentBankReference) ? "SALARY" : payment.Payee.PaymentBankReference;
        }

        private static string Digits(string value, int length)
        {
            string digits = Regex.Replace(value ?? string.Empty, "[^0-9]", string.Empty);
            return digits.Length > length ? digits.Substring(0, length) : digits.PadLeft(length, '0');
        }

        private static string Bacs(string value, int length)
        {
            string text = Regex.Replace((value ?? string.Empty).ToUpperInvariant(), "[^A-Z0-9.&/\\- ]", string.Empty);
            return text.Length > length ? text.Substring(0, length) : text.PadRight(length);
        }

        private static string Csv(string value)
        {
            return (value ?? string.Empty).Replace(",", " ").Replace("\"", string.Empty).Trim();
        }
    }
}
