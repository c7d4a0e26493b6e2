/*
 * Builds an in-year movements PAYE message. After the shared HMRC set-up, it sets message class
 * IR-PAYE-MOV, the MOV 09-10 schema namespace, and the employer name on the InYearMovements
 * section.
 */
namespace Belvovan.UK.GovTalk
{
    using Belvovan.UK.GovTalk.Definitions.Hmrc;

    public sealed class InYearMovementsHmrcMessage : HmrcMessage
    {
        public InYearMovementsHmrcMessage(SenderType? senderType, string senderId, string password, string payeOfficeNumber, string payeReferenceNumber, string employerName)
            : base(senderType, senderId, password, payeOfficeNumber, payeReferenceNumber)
        {
            GovTalkMessage.Header.MessageDetails.Class = "IR-PAYE-MOV";
            IRenvelope.Xmlns = "http://www.govtalk.gov.uk/taxation/PAYE/MOV/09-10/1";
            IRenvelope.InYearMovements.EmployerName = employerName;
        }
    }
}
