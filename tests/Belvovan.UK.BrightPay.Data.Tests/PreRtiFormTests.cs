using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Belvovan.UK.GovTalk;
using Xunit;
using StubGateway = GovTalkGateway.Gateway;

namespace Belvovan.UK.BrightPay.Data.Tests
{
    /// <summary>
    /// The forms before RTI as the P35 and P46 screens send them: messages built from the file and
    /// sent to the gateway stand-in. The file holds an employer, Ann (paid 3,000.00 in a closed
    /// monthly payslip) and Bob (a starter without a form P45, not yet paid).
    /// </summary>
    public class PreRtiFormTests : IDisposable
    {
        private readonly string _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + Entities.DataFileExtension);

        private readonly StubGateway _gateway = new StubGateway();

        public PreRtiFormTests()
        {
            _gateway.Start(0);
            Employer employer = new Employer { Name = "Example Trading Ltd", EmployerPayeOfficeNumber = "123", EmployerPayeReferenceNumber = "AB45678", HmrcSenderId = "EMPLOYER1", HmrcPassword = "secret1", HmrcSenderType = HmrcSenderType.Employer };
            Employee ann = new Employee { Name = "Ann", Surname = "Walsh", NationalInsuranceNumber = "AB123456C", TaxCode = "1257L", Gender = Gender.Female };
            Employee bob = new Employee { Name = "Bob", Surname = "Byrne", NationalInsuranceNumber = "CD654321A", TaxCode = "1257L", IsPeriodOneBasis = true, Gender = Gender.Male, DateOfBirth = new DateTime(1990, 3, 7, 0, 0, 0, DateTimeKind.Utc), StartDate = new DateTime(2025, 6, 2, 0, 0, 0, DateTimeKind.Utc), AddressLine1 = "1 High Street", AddressLine2 = "Leeds", StudentLoanPlan = StudentLoanPlan.NotApplicable, P46_Statement = "B" };
            Entities.CreateDataFile(_filePath, employer, new[] { ann, bob });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Period april = new Period { Type = new PeriodType { Name = "Monthly", Basis = PeriodTypeBasis.Monthly, Length = 1 }, Number = 1, StartDate = new DateTime(2025, 4, 6, 0, 0, 0, DateTimeKind.Utc), EndDate = new DateTime(2025, 5, 5, 0, 0, 0, DateTimeKind.Utc) };
                Payslip payslip = new Payslip { Employee = entities.Employees.ToList().Single(e => e.Name == "Ann"), Period = april, IsOpen = true, TaxCode = "1257L", NationalInsuranceTable = NationalInsuranceTable.A, StudentLoanPlan = StudentLoanPlan.NotApplicable, PostgraduateLoanPlan = PostgraduateLoanPlan.NotApplicable };
                payslip.PeriodPayments.Add(new PeriodPayment { Amount = 3000m, IsPayeDeducted = true, IsNationalInsuranceDeducted = true });
                entities.Payslips.AddObject(payslip);
                payslip.Calculate();
                payslip.IsOpen = false;
                entities.SaveChanges();
            }
        }

        public void Dispose()
        {
            _gateway.Stop();
            File.Delete(_filePath);
        }

        private List<XmlDocument> Send(Message message)
        {
            var sent = new List<XmlDocument>();
            message.Uri = _gateway.SubmissionUrl;
            message.DataTransferred += (s, a) => { if (a.IsSend) sent.Add(a.Message.XmlDocument); };
            Assert.True(message.Send());
            return sent;
        }

        private static string Text(XmlDocument document, string path)
        {
            return document.SelectSingleNode("//*[local-name()='EndOfYearReturn' or local-name()='InYearMovements']/" + string.Join("/", path.Split('/').Select(e => e.StartsWith("@") ? e : "*[local-name()='" + e + "']")))?.InnerText;
        }

        /// <summary>
        /// The complete return carries a P14 for the employee paid in the year (not for the one not
        /// yet paid) and a P35 whose totals are those of the P14s; a P14 part carries the part's
        /// totals and the identifier that joins it to the P35 part, which counts the parts.
        /// </summary>
        [Fact]
        public void EndOfYearReturnCarriesTheP14sOfTheClosedPayslipsAndIsAccepted()
        {
            using (Entities entities = Entities.FromFile(_filePath))
            {
                Payslip payslip = entities.Payslips.Single();
                string tax = payslip.Tax.ToString("F02");
                string nics = (payslip.EmployeeNIContribution + payslip.EmployerNIContribution).ToString("F02");
                Assert.True(payslip.Tax > 0m);

                XmlDocument complete = Send(entities.Employer.CreateEndOfYearMessage(entities, EndOfYearSubmissionType.P35AndP14s, null))[0];
                Assert.Equal("complete", Text(complete, "SubmissionType"));
                Assert.Equal(1, complete.SelectNodes("//*[local-name()='P14']").Count);
                Assert.Equal("Walsh", Text(complete, "P14/Name/Sur"));
                Assert.Equal("3000.00", Text(complete, "P14/PayAndTax/ThisEmp/TaxablePay"));
                Assert.Equal(tax, Text(complete, "P14/PayAndTax/ThisEmp/Tax"));
                Assert.Equal(nics, Text(complete, "P14/NICs/Both"));
                Assert.Equal(tax, Text(complete, "P35/Summary/PAYE/P14Tax"));
                Assert.Equal(nics, Text(complete, "P35/Summary/NIC/TotalNIC"));

                Employee ann = entities.Employees.ToList().Single(e => e.Name == "Ann");
                XmlDocument part = Send(entities.Employer.CreateEndOfYearMessage(entities, EndOfYearSubmissionType.P14Only, new[] { ann }))[0];
                entities.Employer.OnP14PartSent();
                XmlDocument p35Part = Send(entities.Employer.CreateEndOfYearMessage(entities, EndOfYearSubmissionType.P35Only, null))[0];
                Assert.Equal("P14Part", Text(part, "SubmissionType"));
                Assert.Null(Text(part, "P35"));
                Assert.Equal(tax, Text(part, "PartTotals/TotalTax"));
                Assert.Equal("P35Part", Text(p35Part, "SubmissionType"));
                Assert.Equal(0, p35Part.SelectNodes("//*[local-name()='P14']").Count);
                Assert.Equal("2", Text(p35Part, "NumberOfParts"));
                Assert.Equal(Text(part, "UniqueID"), Text(p35Part, "UniqueID"));
            }

            Assert.Equal(0, _gateway.StoredCount);
        }

        /// <summary>
        /// The P46 of a starter carries the statement, the tax code with its week 1/month 1 basis and
        /// the employee's details (no student loan indicator when none is deducted), and is sent with
        /// the employer's credentials.
        /// </summary>
        [Fact]
        public void P46IsBuiltFromTheEmployeeAndAccepted()
        {
            using (Entities entities = Entities.FromFile(_filePath))
            {
                Employee bob = entities.Employees.ToList().Single(e => e.Name == "Bob");

                XmlDocument sent = Send(bob.CreateP46Message())[0];

                Assert.Equal("Example Trading Ltd", Text(sent, "EmployerName"));
                Assert.Equal("B", Text(sent, "P46/@Statement"));
                Assert.Equal("1257L", Text(sent, "P46/TaxCodeInUse"));
                Assert.Equal("X", Text(sent, "P46/TaxCodeInUse/@Week1Month1Indicator"));
                Assert.Equal("male", Text(sent, "P46/Gender"));
                Assert.Equal("2025-06-02", Text(sent, "P46/StartDate"));
                Assert.Equal("CD654321A", Text(sent, "P46/NINO"));
                Assert.Null(Text(sent, "P46/StudentLoanIndicator"));
                Assert.Equal("Employer", sent.SelectSingleNode("//*[local-name()='IRheader']/*[local-name()='Sender']").InnerText);
            }
        }
    }
}
