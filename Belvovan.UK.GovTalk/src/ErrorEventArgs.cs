/*
 * Error event data for a message, with an optional error type and text. The exception can be set
 * after construction.
 */
using System;

namespace Belvovan.UK.GovTalk {
    public class ErrorEventArgs : MessageEventArgs {
        /// <summary>
        /// This is null when the message-only constructor is used.
        /// </summary>
        public ErrorType? ErrorType { get; private set; }
        public string Information { get; private set; }
        public Exception Exception { get; set; }

        public ErrorEventArgs(Message message) : base(message) { }

        public ErrorEventArgs(ErrorType errorType, Message message) : base(message) {
            ErrorType = errorType;
        }

        public ErrorEventArgs(ErrorType errorType, string information, Message message) : base(message) {
            ErrorType = errorType;
            Information = information;
        }
    }
}
