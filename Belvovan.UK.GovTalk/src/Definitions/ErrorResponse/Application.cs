/*
 * Application block in an error response, with a required message count.
 */
namespace Belvovan.UK.GovTalk.Definitions.ErrorResponse {
    public class Application : Structure {
        [Node(Type = NodeType.Element, Name = "MessageCount", IsRequired = true)]
        public int? MessageCount;
    }
}
