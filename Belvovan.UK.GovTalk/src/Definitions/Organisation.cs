/*
 * Organisation name as element text, at most 64 characters.
 */
using System;
using Belvovan.UK.GovTalk;

namespace Belvovan.UK.GovTalk.Definitions
{
    public class Organisation : Structure
    {
        [Node(Type = NodeType.Text, MaxLength = 64)]
        public string Value;
    }
}
