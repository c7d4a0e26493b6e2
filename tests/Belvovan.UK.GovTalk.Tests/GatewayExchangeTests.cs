using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Belvovan.UK.GovTalk;
using Belvovan.UK.GovTalk.Definitions;
using Belvovan.UK.GovTalk.Definitions.Hmrc;
using Belvovan.UK.GovTalk.Definitions.Hmrc.Eoy;
using Belvovan.UK.GovTalk.Definitions.Hmrc.Mov;
using GovTalkGateway;
using Xunit;
using ErrorEventArgs = Belvovan.UK.GovTalk.ErrorEventArgs;

namespace Belvovan.UK.GovTalk.Tests
{
    /// <summary>
    /// Each test starts the gateway stand-in on a free 127.0.0.1 port and stops it afterwards.
    /// </summary>
    public class GatewayExchangeTests : IDisposable
    {
        private readonly Gateway _gateway = new Gateway();

        public GatewayExchangeTests()
        {
            _gateway.Start(0);
        }

        public void Dispose()
        {
            _gateway.Stop();
        }

        [Fact]
        public void P46SubmissionIsPolledToItsResponseThenDeleted()
        {
            var message = new InYearMovementsHmrcMessage(SenderType.Employer, "EMPLOYER1", "secret1", "123", "AB12345", "Example Trading Ltd") { Uri = _gateway.SubmissionUrl };
            message.IRenvelope.IRheader.PeriodEnd = new DateTime(2010, 4, 5);
            message.IRenvelope.InYearMovements.P46Collection.Add(new P46
            {
                Statement = P46Statement.B,
                Name = { Forename = "Ann", Surname = "Walsh" },
                Address = { Line1 = "1 High Street", Line2 = "Leeds" },
                Nino = "AB123456C",
                BirthDate = new DateTime(1985, 3, 7),
                Gender = GenderType.female,
                StartDate = new DateTime(2009, 9, 1),
                TaxCodeInUse = { Value = "647L", IsWeek1Month1 = true }
            });
            var sent = new List<XmlDocument>();
            var received = new List<Message>();
            message.DataTransferred += (s, a) => { if (a.IsSend) sent.Add(a.Message.XmlDocument); else received.Add(a.Message); };

            Assert.True(message.Send());

            Assert.Equal("B", sent[0].SelectSingleNode("//InYearMovements/P46/@Statement").Value);
            Assert.Equal(
                new[] { "acknowledgement/submit", "acknowledgement/submit", "response/submit", "response/delete" },
                received.Select(e => e.GovTalkMessage.Header.MessageDetails.Qualifier + "/" + e.GovTalkMessage.Header.MessageDetails.Function));
            Assert.Equal(0, _gateway.StoredCount);
        }

        /// <summary>
        /// A test submission goes with the test tax office references, and its delete is marked as a
        /// test too.
        /// </summary>
        [Fact]
        public void EndOfYearTestSubmissionIsPolledToItsResponseThenDeleted()
        {
            var message = new EndOfYearHmrcMessage(SenderType.Agent, "AGENT1", "secret2", "123", "AB12345") { Uri = _gateway.SubmissionUrl, IsTest = true };
            message.IRenvelope.IRheader.PeriodEnd = new DateTime(2013, 4, 5);
            message.IRenvelope.EndOfYearReturn.P35.EmployerDetails.EmployerName = "Example Trading Ltd";
            message.IRenvelope.EndOfYearReturn.P14Collection.Add(new P14
            {
                Name = { Forename = "Ann", Surname = "Walsh" },
                Nino = "AB123456C",
                Ssp = 0, Smp = 0, Ospp = 0, Aspp = 0, Sap = 0
            });
            var sent = new List<Message>();
            message.DataTransferred += (s, a) => { if (a.IsSend) sent.Add(a.Message); };

            Assert.True(message.Send());

            Assert.Equal("999", sent[0].XmlDocument.SelectSingleNode("//GovTalkDetails/Keys/Key[@Type='TaxOfficeNumber']").InnerText);
            Assert.Equal("A182", sent[0].XmlDocument.SelectSingleNode("//IRheader/Keys/Key[@Type='TaxOfficeReference']").InnerText);
            Assert.Equal(Function.delete, sent.Last().GovTalkMessage.Header.MessageDetails.Function);
            Assert.Equal(1, sent.Last().GovTalkMessage.Header.MessageDetails.GatewayTest);
            Assert.Equal(0, _gateway.StoredCount);
        }

        /// <summary>
        /// A compressed part is written with its compression type as the Type attribute.
        /// </summary>
        [Fact]
        public void EndOfYearCompressedPartIsSentWithItsType()
        {
            var message = new EndOfYearHmrcMessage(SenderType.Employer, "EMPLOYER1", "secret1", "123", "AB12345") { Uri = _gateway.SubmissionUrl };
            message.IRenvelope.IRheader.PeriodEnd = new DateTime(2013, 4, 5);
            message.IRenvelope.EndOfYearReturn.CompressedPart = new CompressedPart { Value = "H4sIAAAAAAAA", Type = CompressionType.gzip };
            var sent = new List<XmlDocument>();
            message.DataTransferred += (s, a) => { if (a.IsSend) sent.Add(a.Message.XmlDocument); };

            Assert.True(message.Send());

            var part = sent[0].SelectSingleNode("//EndOfYearReturn/CompressedPart");
            Assert.Equal("gzip", part.Attributes["Type"].Value);
            Assert.Equal("H4sIAAAAAAAA", part.InnerText);
        }

        /// <summary>
        /// A message made without a sender type is refused before anything is sent, until the
        /// credentials are set.
        /// </summary>
        [Fact]
        public void SubmissionWithoutSenderTypeNeedsCredentialsFirst()
        {
            var message = new InYearMovementsHmrcMessage(null, "EMPLOYER1", "secret1", "123", "AB12345", "Example Trading Ltd") { Uri = _gateway.SubmissionUrl };
            message.IRenvelope.IRheader.PeriodEnd = new DateTime(2010, 4, 5);
            var errors = new List<ErrorEventArgs>();
            message.Error += (s, a) => errors.Add(a);
            var sent = new List<XmlDocument>();
            message.DataTransferred += (s, a) => { if (a.IsSend) sent.Add(a.Message.XmlDocument); };

            Assert.False(message.Send());
            Assert.Equal(ErrorType.MissingCredentials, Assert.Single(errors).ErrorType);
            Assert.Empty(sent);

            message.SetCredentials(SenderType.Bureau, "BUREAU1", "secret3");

            Assert.True(message.Send());
            Assert.Equal("Bureau", sent[0].SelectSingleNode("//IRheader/Sender").InnerText);
            Assert.Equal("BUREAU1", sent[0].SelectSingleNode("//IDAuthentication/SenderID").InnerText);
        }

        /// <summary>
        /// The Body is altered after the IRmark was computed, so the IRmark no longer matches it.
        /// </summary>
        [Fact]
        public void SubmissionWithWrongIRmarkIsReportedAsGovTalkError()
        {
            var message = new EndOfYearHmrcMessage(SenderType.Employer, "EMPLOYER1", "secret1", "123", "AB12345") { Uri = _gateway.SubmissionUrl };
            message.IRenvelope.IRheader.PeriodEnd = new DateTime(2013, 4, 5);
            message.IRenvelope.EndOfYearReturn.P35.EmployerDetails.EmployerName = "Example Trading Ltd";
            message.DataTransferred += (s, a) => { if (a.IsSend) a.Message.XmlDocument.SelectSingleNode("//EmployerName").InnerText = "Other Trading Ltd"; };
            var errors = new List<ErrorEventArgs>();
            message.Error += (s, a) => errors.Add(a);

            Assert.False(message.Send());

            var error = Assert.Single(errors);
            Assert.Equal(ErrorType.InvalidData, error.ErrorType);
            Assert.Contains("IRmark", error.Information);
            Assert.Equal(Qualifier.error, message.ResponseMessage.GovTalkMessage.Header.MessageDetails.Qualifier);
            Assert.Equal(0, _gateway.StoredCount);
        }
    }
}
