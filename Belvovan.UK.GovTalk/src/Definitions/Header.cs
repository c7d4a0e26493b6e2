/*
 * Message header with required message details and optional sender details; both start as empty
 * instances, so neither is null by default.
 */
namespace Belvovan.UK.GovTalk.Definitions {
    public class Header : Structure {
        [Node(Type = NodeType.Element, Name = "MessageDetails", IsRequired = true)] 
        public MessageDetails MessageDetails = new MessageDetails();

        [Node(Type = NodeType.Element, Name = "SenderDetails")] 
        public SenderDetails SenderDetails = new SenderDetails();
    }
}
