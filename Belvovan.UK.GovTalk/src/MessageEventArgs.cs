/*
 * Carries a Message with an event; the private setter leaves the constructor as the only place
 * that sets it.
 */
using System;

namespace Belvovan.UK.GovTalk
{
    public class MessageEventArgs : EventArgs
    {
        public Message Message { get; private set; }
        public MessageEventArgs(Message message)
        {
            Message = message;
        }
    }
}
