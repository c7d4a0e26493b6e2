/*
 * Describes a routing entry whose fields map to XML elements through Node attributes: an optional
 * timestamp written as yyyy-MM-ddTHH:mm:ss, a required Channel, and zero or more ID elements.
 */
namespace Belvovan.UK.GovTalk.Definitions
{
    using System;
    using System.Collections.ObjectModel;
    
    public class ChannelRouting : Structure
    {
        [Node(Type = NodeType.Element, Name = "Timestamp", StringFormat = "yyyy-MM-ddTHH:mm:ss")]
        public DateTime? Timestamp;

        [Node(Type = NodeType.Element, Name = "Channel", IsRequired = true)]
        public Channel Channel = new Channel();

        [Node(Type = NodeType.Element, Name = "ID")]
        public Collection<ID> IDCollection = new Collection<ID>();              // 0..N
    }
}
