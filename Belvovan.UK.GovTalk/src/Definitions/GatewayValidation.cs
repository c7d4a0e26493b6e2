/*
 * Carries the gateway's validation outcome as two required fields, Processed and Result, each left
 * null until set.
 */
namespace Belvovan.UK.GovTalk.Definitions
{
    public class GatewayValidation : Structure
    {
        [Node(Type = NodeType.Element, Name = "Processed", IsRequired = true)]
        public Processed? Processed;
        [Node(Type = NodeType.Element, Name = "Result", IsRequired = true)]
        public Result? Result;
    }
}
