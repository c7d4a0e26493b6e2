/*
 * A message that acts for an owner message: it uses the owner's transaction ID and hands
 * responses, pause events and data events to the owner.
 */
namespace Belvovan.UK.GovTalk {
    class DelegateMessage : Message {
        public Message OwnerMessage { get; set; }

        /// <summary>
        /// With IDs compared ordinally, an owner ID of A1 against this message's A1 means it is not
        /// cancelled; if the owner's ID becomes A2, it is.
        /// </summary>
        public override bool IsCancelled {
            get { return base.IsCancelled || OwnerMessage.IsCancelled || string.CompareOrdinal(OwnerMessage.GovTalkMessage.Header.MessageDetails.TransactionID, GovTalkMessage.Header.MessageDetails.TransactionID) != 0; }
        }

        protected override void PreProcess() {
            base.PreProcess();

            // If the owner's ID is null or empty, this message keeps its own ID.
            if (!string.IsNullOrEmpty(OwnerMessage.GovTalkMessage.Header.MessageDetails.TransactionID)) {
                GovTalkMessage.Header.MessageDetails.TransactionID = OwnerMessage.GovTalkMessage.Header.MessageDetails.TransactionID;
            }
        }

        internal override void ReadResponse(Message responseMessage) {
            OwnerMessage.ReadResponse(responseMessage);
        }

        public override void OnPause(PauseEventArgs args) {
            OwnerMessage.OnPause(args);
        }

        public override void OnData(DataTransferEventArgs args) {
            OwnerMessage.OnData(args);
        }
    }
}
