/*
 * Compressed payload carried as element text, with an optional Type attribute naming zip or gzip.
 */
using System;
using Belvovan.UK.GovTalk;

namespace Belvovan.UK.GovTalk.Definitions.Hmrc.Eoy
{
    public class CompressedPart : Structure
    {
        [Node(Type = NodeType.Text)]
        public string Value;
        [Node(Type = NodeType.Attribute, Name = "Type")]
        public CompressionType? Type;
    }
}
