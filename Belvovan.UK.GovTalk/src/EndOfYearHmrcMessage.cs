/*
 * Builds an end-of-year PAYE message. After the shared HMRC set-up, it sets message class
 * IR-PAYE-EOY and the EOY 12-13 schema namespace.
 */
namespace Belvovan.UK.GovTalk
{
    using Belvovan.UK.GovTalk.Definitions.Hmrc;

    public sealed class EndOfYearHmrcMessage : HmrcMessage
    {
        public EndOfYearHmrcMessage(SenderType? senderType, string senderId, string password, string payeOfficeNumber, string payeReferenceNumber)
            : base(senderType, senderId, password, payeOfficeNumber, payeReferenceNumber)
        {
            GovTalkMessage.Header.MessageDetails.Class = "IR-PAYE-EOY";
            IRenvelope.Xmlns = "http://www.govtalk.gov.uk/taxation/EOY/12-13/1";
        }
    }
}
