/*
 * Builds a delete request for a submission the gateway has already answered, addressed to the end
 * point named in that response. The constructor keeps the response; PreProcess later copies its
 * class and correlation ID into this message's header.
 */
using Belvovan.UK.GovTalk.Definitions;

namespace Belvovan.UK.GovTalk
{
    internal class DeleteMessage : DelegateMessage
    {
        private readonly Message _submissionResponseMessage;
        public DeleteMessage(Message ownerMessage, Message submissionResponseMessage)
        {
            OwnerMessage = ownerMessage;
            _submissionResponseMessage = submissionResponseMessage;
            // If the response carried no end point text, Uri is set to null here.
            Uri = _submissionResponseMessage.GovTalkMessage.Header.MessageDetails.ResponseEndPoint.Value;
        }

        protected override void PreProcess()
        {
            // The base call runs first, so the fields set below replace any value it gave them.
            base.PreProcess();
            GovTalkMessage.Header.MessageDetails.Class = _submissionResponseMessage.GovTalkMessage.Header.MessageDetails.Class;
            GovTalkMessage.Header.MessageDetails.Qualifier = Definitions.Qualifier.request;
            GovTalkMessage.Header.MessageDetails.Function = Definitions.Function.delete;
            GovTalkMessage.Header.MessageDetails.CorrelationID = _submissionResponseMessage.GovTalkMessage.Header.MessageDetails.CorrelationID;
            GovTalkMessage.Header.MessageDetails.Transformation = Definitions.Transformation.XML;
            // The test flag is copied only when the owning message has exactly 1; any other value,
            // including null, leaves this header's GatewayTest as it was.
            if (OwnerMessage.GovTalkMessage.Header.MessageDetails.GatewayTest == 1)
            {
                GovTalkMessage.Header.MessageDetails.GatewayTest = 1;
            }
        }
    }
}
