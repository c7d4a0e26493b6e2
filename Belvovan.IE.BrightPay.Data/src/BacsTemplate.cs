using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data
{
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="BacsTemplate")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class BacsTemplate : EntityObject
    {
        #region Fields

        /// <summary>
        /// A placeholder looks like &lt;Type:Name&gt; or &lt;Type:Name:Format&gt;. For example,
        /// &lt;String:BankSortCode:6&gt; or &lt;Pence:PaymentAmount:D11&gt;. The format holds only
        /// letters, digits and '-'.
        /// </summary>
        static readonly Regex Regex = new Regex(@"\<(?<type>String|Decimal|Integer|PoundsAndPence|Pence|DateTime|DayOfYear)\:(?<name>[A-Za-z0-9]+)(\:(?<format>[A-Za-z0-9\-]*))?\>");

        // Public Holidays of the year: New Year's Day, St Brigid's Day (from 2023: the first Monday of
        // February, or 1 February when that is a Friday), St Patrick's Day, Easter Monday (Easter
        // Sunday by the anonymous Gregorian algorithm), the first Mondays of May, June and August,
        // the last Monday of October, Christmas Day and St Stephen's Day
        static List<DateTime> PublicHolidays(int year)
        {
            Func<int, DateTime> firstMonday = month => new DateTime(year, month, 1).AddDays((8 - (int)new DateTime(year, month, 1).DayOfWeek) % 7);
            int a = year % 19, b = year / 100, c = year % 100, g = (b - (b + 8) / 25 + 1) / 3, h = (19 * a + b - b / 4 - g + 15) % 30, l = (32 + 2 * (b % 4) + 2 * (c / 4) - h - c % 4) % 7, n = h + l - 7 * ((a + 11 * h + 22 * l) / 451) + 114;
            var publicHolidays = new List<DateTime>
            {
                new DateTime(year, 01, 01), new DateTime(year, 03, 17), new DateTime(year, n / 31, n % 31 + 1).AddDays(1), firstMonday(5), firstMonday(6), firstMonday(8), firstMonday(11).AddDays(-7), new DateTime(year, 12, 25), new DateTime(year, 12, 26)
            };
            if (year >= 2023)
            {
                publicHolidays.Add(new DateTime(year, 02, 01).DayOfWeek == DayOfWeek.Friday ? new DateTime(year, 02, 01) : firstMonday(2));
            }
            return publicHolidays;
        }

        #endregion

        #region Methods     

        /// <summary>
        /// Write BACS/SEPA payments file to text stream
        /// </summary>
        /// <param name="sw"></param>
        /// <param name="employer"></param>
        /// <param name="bankAccount"></param>
        /// <param name="payslips"></param>
        /// <param name="date"></param>
        public void WritePaymentsFile(StreamWriter sw, Employer employer, BankAccount bankAccount, IEnumerable<Payslip> payslips, DateTime date)
        {
            // Any template whose Name contains "SEPA" ignores Header, Data and Footer and writes
            // XML instead.
            if (Name.Contains("SEPA"))
            {
                WriteSepaPaymentsFile(sw, employer, bankAccount, payslips, date);
            }
            else
            {
                var sb = new StringBuilder();

                // Only include payslips that have complete payment bank details
                var ps = payslips.Where(e => !String.IsNullOrEmpty(e.Employee.PaymentBankSortCode) && !String.IsNullOrEmpty(e.Employee.PaymentBankAccountNumber) && e.OverridingPayIncludingPrePay > 0).ToList();

                // This object feeds both the header and the footer. It is null only when neither
                // template exists, so it is never evaluated null.
                var header = String.IsNullOrEmpty(Header) && String.IsNullOrEmpty(Footer) ? null : new
                {
                    VolumeId = bankAccount.VolumeId,
                    UserId = bankAccount.UserId,
                    BacsFileNumber = bankAccount.BacsFileNumber,
                    BacsTransactionCode = "PAY",
                    BankAccountName = (bankAccount.AccountName ?? employer.Name).ToUpper(),
                    BankSortCode = bankAccount.SortCode,
                    BankAccountNumber = bankAccount.AccountNumber,
                    TotalNumberOfPayslips = ps.Count(),
                    TotalPayAmount = ps.Sum(e => e.OverridingPayIncludingPrePay),
                    Date = date,
                };
                if (!String.IsNullOrEmpty(Header))
                {
                    Evaluate(sb, Header, header);
                }
                Evaluate(sb, Data, ps.Select(e => new
                {
                    PaymentBankSortCode = e.Employee.PaymentBankSortCode,
                    PaymentBankAccountName = (e.Employee.PaymentBankAccountName ?? e.Employee.Name + " " + e.Employee.Surname).ToUpper(),
                    PaymentBankAccountNumber = e.Employee.PaymentBankAccountNumber,
                    PaymentAmount = e.OverridingPayIncludingPrePay,
                    PaymentBankReference = e.Employee.PaymentBankReference ?? e.Period.Type.Name.ToUpper() + "LY PAY",
                    BankAccountName = (bankAccount.AccountName ?? employer.Name).ToUpper(),
                    BankSortCode = bankAccount.SortCode,
                    BankAccountNumber = bankAccount.AccountNumber,
                    Date = date,
                }));
                if (!String.IsNullOrEmpty(Footer))
                {
                    Evaluate(sb, Footer, header);
                }
                sw.Write(sb.ToString());
            }
        }

        /// <summary>
        /// Write BACS payments file to text stream
        /// </summary>
        /// <param name="sw"></param>
        /// <param name="employer"></param>
        /// <param name="bankAccount"></param>
        /// <param name="pensionSchemeDeductions"></param>
        /// <param name="date"></param>
        public void WritePaymentsFile(StreamWriter sw, Employer employer, BankAccount bankAccount, IEnumerable<PensionSchemeDeduction> pensionSchemeDeductions, DateTime date)
        {
            var sb = new StringBuilder();

            // Only include pension scheme deductions that have complete payment bank details
            var ps = pensionSchemeDeductions.Where(e => !String.IsNullOrEmpty(e.PensionScheme.PaymentBankSortCode) && !String.IsNullOrEmpty(e.PensionScheme.PaymentBankAccountName) && !String.IsNullOrEmpty(e.PensionScheme.PaymentBankAccountNumber) && e.EmployeeContributionAmount + e.EmployeeAdditionalVoluntaryContributionAmount + e.EmployerContributionAmount > 0).ToList();


            var header = String.IsNullOrEmpty(Header) && String.IsNullOrEmpty(Footer) ? null : new
            {
                VolumeId = bankAccount.VolumeId,
                UserId = bankAccount.UserId,
                BacsFileNumber = bankAccount.BacsFileNumber,
                BacsTransactionCode = "PAY",
                BankAccountName = (bankAccount.AccountName ?? employer.Name).ToUpper(),
                BankSortCode = bankAccount.SortCode,
                BankAccountNumber = bankAccount.AccountNumber,
                TotalNumberOfPayslips = ps.Count(),
                TotalPayAmount = ps.Sum(e => e.EmployeeContributionAmount + e.EmployeeAdditionalVoluntaryContributionAmount + e.EmployerContributionAmount),
                Date = date,
            };
            if (!String.IsNullOrEmpty(Header))
            {
                Evaluate(sb, Header, header);
            }
            Evaluate(sb, Data, ps.Select(e => new
            {
                PaymentBankSortCode = e.PensionScheme.PaymentBankSortCode,
                PaymentBankAccountName = (e.PensionScheme.PaymentBankAccountName ?? e.PensionScheme.Name).ToUpper(),
                PaymentBankAccountNumber = e.PensionScheme.PaymentBankAccountNumber,
                PaymentAmount = e.EmployeeContributionAmount + e.EmployeeAdditionalVoluntaryContributionAmount + e.EmployerContributionAmount,
                PaymentBankReference = e.PensionScheme.PaymentBankReference,
                BankAccountName = (bankAccount.AccountName ?? employer.Name),
                BankSortCode = bankAccount.SortCode,
                BankAccountNumber = bankAccount.AccountNumber,
                Date = date,
            }));
            if (!String.IsNullOrEmpty(Footer))
            {
                Evaluate(sb, Footer, header);
            }
            sw.Write(sb.ToString());
        }

        enum SepaFormat { Generic, Aib, Bnpa, Boa, Boi, Db, Hsbc, Ub };

        void WriteSepaPaymentsFile(TextWriter sw, Employer employer, BankAccount bankAccount, IEnumerable<Payslip> payslips, DateTime date)
        {
            SepaFormat format;
            // The debtor BIC prefix selects the bank-specific variations used throughout the XML.
            // An unknown prefix gets the generic layout. A null Bic throws here.
            if (bankAccount.Bic.StartsWith("AIB"))
            {
                format = SepaFormat.Aib;
            }
            else if (bankAccount.Bic.StartsWith("BNPA"))
            {
                format = SepaFormat.Bnpa;
            }
            else if (bankAccount.Bic.StartsWith("BOFA"))
            {
                format = SepaFormat.Boa;
            }
            else if (bankAccount.Bic.StartsWith("BOFI"))
            {
                format = SepaFormat.Boi;
            }
            else if (bankAccount.Bic.StartsWith("DABA"))
            {
                format = SepaFormat.Db;
            }
            else if (bankAccount.Bic.StartsWith("HSBC"))
            {
                format = SepaFormat.Hsbc;
            }
            else if (bankAccount.Bic.StartsWith("ULSB"))
            {
                format = SepaFormat.Ub;
            }
            else
            {
                format = SepaFormat.Generic;
            }

            // Only include payslips that have complete payment bank details
            var ps = payslips.Where(e => !String.IsNullOrEmpty(e.Employee.PaymentBic) && !String.IsNullOrEmpty(e.Employee.PaymentIban) && e.OverridingPayIncludingPrePay > 0).ToList();

            using (var writer = new XmlTextWriter(sw))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("Document", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03");
                {
                    writer.WriteStartElement("CstmrCdtTrfInitn", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03");
                    {
                        writer.WriteStartElement("GrpHdr", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03");
                        {
                            // With Ub, message and payment IDs are cut to 18 characters of the
                            // 32-hex-digit GUID. Other banks get all 32.
                            writer.WriteElementString("MsgId", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03", Guid.NewGuid().ToString("N").ToUpper().UpToLength(format == SepaFormat.Ub ? 18 : int.MaxValue));
                            writer.WriteElementString("CreDtTm", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03", DateTime.Now.ToString("s"));
                            writer.WriteElementString("NbOfTxs", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03", ps.Count.ToString());
                            // The control sum uses "F02" under the invariant culture, so it is
                            // always written with a decimal point, such as "1234.50".
                            writer.WriteElementString("CtrlSum", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03", ps.Sum(e => e.OverridingPayIncludingPrePay).ToString("F02", CultureInfo.InvariantCulture));
                            writer.WriteStartElement("InitgPty", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03");
                            {
                                writer.WriteStartElement("Id", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03");
                                {
                                    // BOFI BICs put the initiator id under PrvtId. All other banks
                                    // use OrgId.
                                    writer.WriteStartElement(format == SepaFormat.Boi ? "PrvtId" : "OrgId", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03");
                                    {
                                        writer.WriteStartElement("Othr", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03");
                                        {
                                            if (format == SepaFormat.Aib)
                                            {
                                                // AIB expects the creditor id prefix in front of the
                                                // user id.
                                                writer.WriteElementString("Id", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03", bankAccount.SepaCreditorIdPrefix + bankAccount.UserId);
                                            }
                                            else
                                            {
                                                writer.WriteElementString("Id", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03", bankAccount.UserId);
                                            }
                                            if (format == SepaFormat.Db)
                                            {
                                                writer.WriteStartElement("SchmeNm", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03");
                                                {
                                                    writer.WriteElementString("Nm", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03", "BANK");
                                                }
                                                writer.WriteEndElement();
                                            }
                                        }
                                        writer.WriteEndElement();
                                    }
                                    writer.WriteEndElement();
                                }
                                writer.WriteEndElement();
                            }
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();
                        writer.WriteStartElement("PmtInf", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03");
                        {
                            writer.WriteElementString("PmtInfId", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03", Guid.NewGuid().ToString("N").ToUpper().UpToLength(format == SepaFormat.Ub ? 18 : int.MaxValue));
                            writer.WriteElementString("PmtMtd", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03", "TRF");
                            writer.WriteElementString("NbOfTxs", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03", ps.Count.ToString());
                            writer.WriteElementString("CtrlSum", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03", ps.Sum(e => e.OverridingPayIncludingPrePay).ToString("F02", CultureInfo.InvariantCulture));
                            writer.WriteStartElement("PmtTpInf", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03");
                            {
                                writer.WriteStartElement("SvcLvl", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03");
                                {
                                    writer.WriteElementString("Cd", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03", "SEPA");
                                }
                                writer.WriteEndElement();
                                // Only Boa and Bnpa get the SALA salary category purpose.
                                if (format == SepaFormat.Boa || format == SepaFormat.Bnpa)
                                {
                                    writer.WriteStartElement("CtgyPurp", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03");
                                    {
                                        writer.WriteElementString("Cd", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03", "SALA");
                                    }
                                    writer.WriteEndElement();
                                }
                                if (format == SepaFormat.Bnpa)
                                {
                                    writer.WriteElementString("BtchBookg", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03", "true");
                                }
                            }
                            writer.WriteEndElement();
                            writer.WriteElementString("ReqdExctnDt", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03", date.ToString("yyyy-MM-dd"));
                            writer.WriteStartElement("Dbtr", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03");
                            {
                                writer.WriteElementString("Nm", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03", employer.Name);
                                if (format == SepaFormat.Boa || format == SepaFormat.Hsbc)
                                {
                                    writer.WriteStartElement("PstlAdr", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03");
                                    {
                                        writer.WriteElementString("Ctry", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03", "IE");
                                    }
                                    writer.WriteEndElement();
                                }
                            }
                            writer.WriteEndElement();
                            writer.WriteStartElement("DbtrAcct", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03");
                            {
                                writer.WriteStartElement("Id", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03");
                                {
                                    writer.WriteElementString("IBAN", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03", bankAccount.Iban);
                                }
                                writer.WriteEndElement();
                                writer.WriteElementString("Ccy", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03", "EUR");
                            }
                            writer.WriteEndElement();
                            writer.WriteStartElement("DbtrAgt", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03");
                            {
                                writer.WriteStartElement("FinInstnId", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03");
                                {
                                    writer.WriteElementString("BIC", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03", bankAccount.Bic);
                                    if (format == SepaFormat.Boa)
                                    {
                                        writer.WriteStartElement("PstlAdr", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03");
                                        {
                                            writer.WriteElementString("Ctry", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03", "IE");
                                        }
                                        writer.WriteEndElement();
                                    }
                                }
                                writer.WriteEndElement();
                            }
                            writer.WriteEndElement();
                            writer.WriteElementString("ChrgBr", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03", "SLEV");
                            foreach (var payslip in ps)
                            {
                                // One fresh ID per transfer. With Db it is also reused as the
                                // proprietary purpose, in full even though Ub truncation does not
                                // apply.
                                var endToEndId = Guid.NewGuid().ToString("N").ToUpper();
                                writer.WriteStartElement("CdtTrfTxInf", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03");
                                {
                                    writer.WriteStartElement("PmtId", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03");
                                    {
                                        writer.WriteElementString("EndToEndId", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03", format == SepaFormat.Ub ? endToEndId.UpToLength(18) : endToEndId);
                                    }
                                    writer.WriteEndElement();
                                    writer.WriteStartElement("Amt", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03");
                                    {
                                        writer.WriteStartElement("InstdAmt", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03");
                                        writer.WriteAttributeString("Ccy", "EUR");
                                        writer.WriteValue(payslip.OverridingPayIncludingPrePay.ToString("F02", CultureInfo.InvariantCulture));
                                        writer.WriteEndElement();
                                    }
                                    writer.WriteEndElement();
                                    writer.WriteStartElement("CdtrAgt", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03");
                                    {
                                        writer.WriteStartElement("FinInstnId", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03");
                                        {
                                            writer.WriteElementString("BIC", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03", payslip.Employee.PaymentBic);
                                            if (format == SepaFormat.Boa || format == SepaFormat.Hsbc)
                                            {
                                                writer.WriteStartElement("PstlAdr", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03");
                                                {
                                                    // This Ctry element is written without the namespace
                                                    // argument, unlike the other Ctry elements.
                                                    writer.WriteElementString("Ctry", "IE");
                                                }
                                                writer.WriteEndElement();
                                            }
                                        }
                                        writer.WriteEndElement();
                                    }
                                    writer.WriteEndElement();
                                    writer.WriteStartElement("Cdtr", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03");
                                    {
                                        // The creditor name is capped at 35 characters.
                                        // PaymentBankAccountName is preferred over the employee's
                                        // full name.
                                        writer.WriteElementString("Nm", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03", (!String.IsNullOrEmpty(payslip.Employee.PaymentBankAccountName) ? payslip.Employee.PaymentBankAccountName : payslip.Employee.FullName).UpToLength(35));
                                    }
                                    writer.WriteEndElement();
                                    writer.WriteStartElement("CdtrAcct", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03");
                                    {
                                        writer.WriteStartElement("Id", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03");
                                        {
                                            writer.WriteElementString("IBAN", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03", payslip.Employee.PaymentIban);
                                        }
                                        writer.WriteEndElement();
                                    }
                                    writer.WriteEndElement();
                                    if (format == SepaFormat.Db)
                                    {
                                        writer.WriteStartElement("Purp", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03");
                                        {
                                            writer.WriteElementString("Prtry", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03", endToEndId);
                                        }
                                        writer.WriteEndElement();
                                    }
                                }
                                writer.WriteEndElement();
                            }
                        }
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }

        private void Evaluate(StringBuilder sb, string data, IEnumerable records)
        {
            foreach (var record in records)
            {
                Evaluate(sb, data, record);
            }
        }

        private void Evaluate(StringBuilder sb, string data, object record)
        {
            // The regex matches against this copy; each pass replaces every occurrence of the
            // matched placeholder, so the loop ends once no placeholder is left.
            data = new String(data.ToCharArray());
            for (var match = Regex.Match(data); match.Success; match = Regex.Match(data))
            {
                var replacement = match.Value;
                var type = match.Groups["type"].Value;
                var name = match.Groups["name"].Value;
                if (String.CompareOrdinal(type, "String") == 0)
                {
                    var value = (string)(record.GetType().GetProperty(name).GetValue(record, null) ?? string.Empty);
                    if (match.Groups["format"].Success && !String.IsNullOrEmpty(match.Groups["format"].Value))
                    {
                        int count;
                        // The format may be a bare width ("18") or a letter followed by a width
                        // ("R18", "X18"). The leading letter is read only when the value is no
                        // longer than the width.
                        if (int.TryParse(match.Groups["format"].Value, out count) || int.TryParse(match.Groups["format"].Value.Substring(1), out count))
                        {
                            if (value.Length > count)
                            {
                                // Cuts a dashed sort code such as "12-34-56" (8 chars) to "123456"
                                // by dropping the characters at indexes 2 and 5, instead of
                                // truncating it to "12-34-".
                                if (value.Length == 8 && count == 6 && name.Contains("SortCode"))
                                {
                                    // removes dashes from sort code
                                    replacement = new String(new[] { value[0], value[1], value[3], value[4], value[6], value[7] });
                                }
                                else
                                {
                                    replacement = value.Substring(0, count);
                                }
                            }
                            else
                            {
                                // "X" keeps a short value unpadded, "R" right-aligns it with
                                // leading spaces, and anything else left-aligns it with trailing
                                // spaces. For example, "AB" with "R5" gives "   AB".
                                if (match.Groups["format"].Value[0] == 'X')
                                {
                                    replacement = value;
                                }
                                else if (match.Groups["format"].Value[0] == 'R')
                                {
                                    replacement = value.PadLeft(count);
                                }
                                else
                                {
                                    replacement = value.PadRight(count);
                                }
                            }
                        }
                        else
                        {
                            replacement = value;
                        }
                    }
                    else
                    {
                        replacement = value;
                    }
                }
                else if (String.CompareOrdinal(type, "Decimal") == 0 || String.CompareOrdinal(type, "PoundsAndPence") == 0)
                {
                    // The cast unboxes, so the property must be a decimal. An int or a null value
                    // throws here.
                    var value = (decimal)record.GetType().GetProperty(name).GetValue(record, null);
                    if (match.Groups["format"].Success && !String.IsNullOrEmpty(match.Groups["format"].Value))
                    {
                        // A format string here uses the current culture. Without one, the
                        // invariant culture gives a "." decimal separator.
                        replacement = value.ToString(match.Groups["format"].Value);
                    }
                    else
                    {
                        replacement = value.ToString(CultureInfo.InvariantCulture);
                    }
                }
                else if (String.CompareOrdinal(type, "Integer") == 0)
                {
                    // The property must be an int. A decimal total such as TotalPayAmount throws
                    // if used with the Integer tag.
                    var value = (int)record.GetType().GetProperty(name).GetValue(record, null);
                    if (match.Groups["format"].Success && !String.IsNullOrEmpty(match.Groups["format"].Value))
                    {
                        replacement = value.ToString(match.Groups["format"].Value);
                    }
                    else
                    {
                        replacement = value.ToString(CultureInfo.InvariantCulture);
                    }
                }
                else if (String.CompareOrdinal(type, "Pence") == 0)
                {
                    // Amounts become whole pence through banker's rounding, the default of
                    // Math.Round. For example, 12.345 becomes 1234.5 and then 1234. A decimal
                    // property is required here, or the unbox cast throws.
                    var value = (int)Math.Round((decimal)record.GetType().GetProperty(name).GetValue(record, null) * 100m);
                    if (match.Groups["format"].Success && !String.IsNullOrEmpty(match.Groups["format"].Value))
                    {
                        replacement = value.ToString(match.Groups["format"].Value);
                    }
                    else
                    {
                        replacement = value.ToString(CultureInfo.InvariantCulture);
                    }
                }
                else if (String.CompareOrdinal(type, "DateTime") == 0)
                {
                    // Every DateTime tag starts from the object's Date property, so each object
                    // passed in must expose one. Named properties below override it only if they
                    // exist.
                    var value = (DateTime)record.GetType().GetProperty("Date").GetValue(record, null);
                    if (String.CompareOrdinal(name, "Now") == 0)
                    {
                        value = DateTime.Now;
                    }
                    else if (String.CompareOrdinal(name, "Tomorrow") == 0)
                    {
                        value = value.AddDays(1);
                    }
                    else if (String.CompareOrdinal(name, "NextWorkingDay") == 0)
                    {
                        var nextWorkingDay = value.AddDays(1);
                        // Skips weekends and the public holidays of the year. For example, Friday 25
                        // April 2014 moves to Monday 28 April 2014.
                        while (nextWorkingDay.DayOfWeek == DayOfWeek.Saturday || nextWorkingDay.DayOfWeek == DayOfWeek.Sunday || PublicHolidays(nextWorkingDay.Year).Contains(nextWorkingDay.Date))
                        {
                            nextWorkingDay = nextWorkingDay.AddDays(1);
                        }
                        value = nextWorkingDay;
                    }
                    else if (String.CompareOrdinal(name, "NextMonth") == 0)
                    {
                        value = value.AddMonths(1);
                    }
                    else
                    {
                        // If the name is not a property of the object, GetProperty returns null
                        // and the exception is swallowed, so an unknown name falls back to Date.
                        try
                        {
                            value = (DateTime)record.GetType().GetProperty(name).GetValue(record, null);
                        }
                        catch { }
                    }
                    if (match.Groups["format"].Success && !String.IsNullOrEmpty(match.Groups["format"].Value))
                    {
                        replacement = value.ToString(match.Groups["format"].Value);
                    }
                    else
                    {
                        // With no format, the date is written as ISO yyyy-MM-dd. A format runs
                        // through the current culture's DateTime.ToString.
                        replacement = value.ToString("yyyy-MM-dd");
                    }
                }
                else if (String.CompareOrdinal(type, "DayOfYear") == 0)
                {
                    var value = (DateTime)record.GetType().GetProperty("Date").GetValue(record, null);
                    if (String.CompareOrdinal(name, "Now") == 0)
                    {
                        value = DateTime.Now;
                    }
                    else if (String.CompareOrdinal(name, "Tomorrow") == 0)
                    {
                        value = value.AddDays(1);
                    }
                    else if (String.CompareOrdinal(name, "NextWorkingDay") == 0)
                    {
                        var nextWorkingDay = value.AddDays(1);
                        while (nextWorkingDay.DayOfWeek == DayOfWeek.Saturday || nextWorkingDay.DayOfWeek == DayOfWeek.Sunday || PublicHolidays(nextWorkingDay.Year).Contains(nextWorkingDay.Date))
                        {
                            nextWorkingDay = nextWorkingDay.AddDays(1);
                        }
                        value = nextWorkingDay;
                    }
                    else if (String.CompareOrdinal(name, "NextMonth") == 0)
                    {
                        value = value.AddMonths(1);
                    }
                    else
                    {
                        try
                        {
                            value = (DateTime)record.GetType().GetProperty(name).GetValue(record, null);
                        }
                        catch { }
                    }
                    // The day number follows the same base-date rules as the DateTime tag. For
                    // example, 1 February gives 32.
                    var dayOfYear = value.DayOfYear;
                    if (match.Groups["format"].Success && !String.IsNullOrEmpty(match.Groups["format"].Value))
                    {
                        replacement = dayOfYear.ToString(match.Groups["format"].Value);
                    }
                    else
                    {
                        replacement = dayOfYear.ToString(CultureInfo.InvariantCulture);
                    }
                }
                // Replace swaps every identical placeholder at once, so a repeated tag costs one
                // pass. A replacement that itself matches the pattern would be matched again on
                // the next pass.
                data = data.Replace(match.Value, replacement);
            }
            sb.AppendLine(data);
        }

        #endregion

        #region Primitive Properties

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                if (_Name != value)
                {
                    ReportPropertyChanging("Name");
                    _Name = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Name");
                }
            }
        }
        private string _Name;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Header
        {
            get
            {
                return _Header;
            }
            set
            {
                if (_Header != value)
                {
                    ReportPropertyChanging("Header");
                    _Header = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Header");
                }
            }
        }
        private string _Header;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Data
        {
            get
            {
                return _Data;
            }
            set
            {
                if (_Data != value)
                {
                    ReportPropertyChanging("Data");
                    _Data = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Data");
                }
            }
        }
        private string _Data;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Footer
        {
            get
            {
                return _Footer;
            }
            set
            {
                if (_Footer != value)
                {
                    ReportPropertyChanging("Footer");
                    _Footer = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Footer");
                }
            }
        }
        private string _Footer;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsVolumeIdApplicable
        {
            get
            {
                return _IsVolumeIdApplicable;
            }
            set
            {
                if (_IsVolumeIdApplicable != value)
                {
                    ReportPropertyChanging("IsVolumeIdApplicable");
                    _IsVolumeIdApplicable = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsVolumeIdApplicable");
                }
            }
        }
        private bool _IsVolumeIdApplicable;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string FileName
        {
            get
            {
                return _FileName;
            }
            set
            {
                if (_FileName != value)
                {
                    ReportPropertyChanging("FileName");
                    _FileName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("FileName");
                }
            }
        }
        private string _FileName;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string FileExtension
        {
            get
            {
                return _FileExtension;
            }
            set
            {
                if (_FileExtension != value)
                {
                    ReportPropertyChanging("FileExtension");
                    _FileExtension = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("FileExtension");
                }
            }
        }
        private string _FileExtension;

        #endregion

    }
}
