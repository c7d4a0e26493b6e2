using System;
using System.Collections.Generic;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A request or response of a pension provider's web service, read from and kept in its stored message.
    /// </summary>
    public abstract class AeWebServiceMessageWrapper
    {
        protected AeWebServiceMessageWrapper(AeWebServiceMessage message)
        {
            Message = message;
        }

        /// <summary>
        /// A new message at the end of the thread.
        /// </summary>
        protected AeWebServiceMessageWrapper(AeWebServiceThread thread)
            : this(new AeWebServiceMessage { Date = DateTime.UtcNow })
        {
            thread.Messages.Add(Message);
        }

        public AeWebServiceMessage Message { get; }

        public AeWebServiceThread Thread => Message.Thread;

        public string Content
        {
            get => Message.Content;
            protected set => Message.Content = value;
        }

        public virtual string Description => null;

        public virtual bool IsRequest => false;

        public virtual bool IsStartOfThreadRequest => false;

        public object GetAttribute(string key)
        {
            return Message.GetAttribute(key);
        }

        public void SetAttribute(string key, object value)
        {
            Message.SetAttributes(new Dictionary<string, object> { { key, value } });
        }
    }
}
