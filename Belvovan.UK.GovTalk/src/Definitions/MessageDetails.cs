/*
 * Header details of a GovTalk message: class, qualifier and function, transaction identifiers,
 * test flag, timestamp and the end point where responses are sent.
 */
using System;
using Belvovan.UK.GovTalk;

namespace Belvovan.UK.GovTalk.Definitions
{
    public class MessageDetails : Structure
    {
        [Node(Type = NodeType.Element, Name = "Class", IsRequired = true)]
        public string Class;
        [Node(Type = NodeType.Element, Name = "Qualifier", IsRequired = true)]
        public Qualifier? Qualifier;
        [Node(Type = NodeType.Element, Name = "Function")]
        public Function? Function;
        /// <summary>
        /// The ID patterns allow up to 32 upper-case hexadecimal digits, so 0A1B fits while
        /// lower-case a to f does not.
        /// </summary>
        [Node(Type = NodeType.Element, Name = "TransactionID", Pattern = "[0-9A-F]{0,32}")]
        public string TransactionID;
        [Node(Type = NodeType.Element, Name = "AuditID", Pattern = "[0-9A-F]{0,32}")]
        public string AuditID;
        /// <summary>
        /// Within this class only CorrelationID sets IncludeIfNull, so unlike its sibling IDs it is
        /// declared to appear even when null.
        /// </summary>
        [Node(Type = NodeType.Element, Name = "CorrelationID", Pattern = "[0-9A-F]{0,32}", IncludeIfNull = true)]
        public string CorrelationID;
        [Node(Type = NodeType.Element, Name = "Transformation")]
        public Transformation? Transformation;
        [Node(Type = NodeType.Element, Name = "GatewayTest")]
        public int? GatewayTest;
        /// <summary>
        /// The format writes the date, a T, then hours, minutes, seconds and three millisecond
        /// digits.
        /// </summary>
        [Node(Type = NodeType.Element, Name = "GatewayTimestamp", StringFormat = "yyyy-MM-ddTHH:mm:ss.fff")]
        public DateTime? GatewayTimestamp;
        [Node(Type = NodeType.Element, Name = "ResponseEndPoint")]
        public ResponseEndPoint ResponseEndPoint = new ResponseEndPoint();
    }
}
