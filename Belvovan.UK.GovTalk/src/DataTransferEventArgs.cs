/*
 * Event data for a message transfer, stamped with the local time it was created and whether it was
 * a send.
 */
using System;

namespace Belvovan.UK.GovTalk {
    public class DataTransferEventArgs : MessageEventArgs {
        public DateTime DateTime { get; private set; }
        public bool IsSend { get; private set; }

        public DataTransferEventArgs(bool isSend, Message message) : base(message) {
            DateTime = DateTime.Now;
            IsSend = isSend;
        }
    }
}
