/*
 * Builds a poll for the result of a submission the gateway has acknowledged, reusing the end
 * point, poll interval, class and correlation ID from that acknowledgement. The constructor reads
 * the end point and interval; PreProcess fills the header later.
 */
using Belvovan.UK.GovTalk.Definitions;

namespace Belvovan.UK.GovTalk
{
    internal class PollMessage : DelegateMessage
    {
        private readonly Message _submissionAcknolowedgementMessage;
        public PollMessage(Message ownerMessage, Message submissionAcknolowedgementMessage)
        {
            OwnerMessage = ownerMessage;
            _submissionAcknolowedgementMessage = submissionAcknolowedgementMessage;
            Uri = _submissionAcknolowedgementMessage.GovTalkMessage.Header.MessageDetails.ResponseEndPoint.Value;
            // Interval changes only for a positive PollInterval: 10 sets it to 10, while a missing
            // value, 0 or -5 leaves the inherited Interval untouched.
            if (_submissionAcknolowedgementMessage.GovTalkMessage.Header.MessageDetails.ResponseEndPoint.PollInterval.HasValue &&
                _submissionAcknolowedgementMessage.GovTalkMessage.Header.MessageDetails.ResponseEndPoint.PollInterval > 0)
            {

                Interval = _submissionAcknolowedgementMessage.GovTalkMessage.Header.MessageDetails.ResponseEndPoint.PollInterval.Value;
            }
        }

        protected override void PreProcess()
        {
            // Base processing comes first, so the header values set below are the ones left in
            // place.
            base.PreProcess();
            GovTalkMessage.Header.MessageDetails.Class = _submissionAcknolowedgementMessage.GovTalkMessage.Header.MessageDetails.Class;
            GovTalkMessage.Header.MessageDetails.Qualifier = Definitions.Qualifier.poll;
            // The header marks the message as a poll through Qualifier while still naming submit
            // as its Function.
            GovTalkMessage.Header.MessageDetails.Function = Definitions.Function.submit;
            GovTalkMessage.Header.MessageDetails.CorrelationID = _submissionAcknolowedgementMessage.GovTalkMessage.Header.MessageDetails.CorrelationID;
            GovTalkMessage.Header.MessageDetails.Transformation = Definitions.Transformation.XML;
        }
    }
}
