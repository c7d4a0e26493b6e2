namespace Belvovan.UK.GovTalk.Definitions
{
    using System;

    /// <summary>
    /// Authentication block of the GovTalk details.
    /// </summary>
    public class Authentication : Structure
    {
        [Node(Type = NodeType.Element, Name = "Method", IsRequired = true)]
        public Method? Method;
        
        [Node(Type = NodeType.Element, Name = "Role")]
        public string Role;
        
        /// <summary>
        /// The pattern allows letters and digits only. Spaces or punctuation fail the pattern.
        /// </summary>
        [Node(Type = NodeType.Element, Name = "Value", Pattern = "[A-Za-z0-9]+")]
        public string Value;

        [Node(Type = NodeType.Element, Name = "Signature")]
        public string Signature;    // XMLsig - The default canonicalization and signature mechanisms are Canonical XML (http://www.w3.org/TR/2001/REC-xml-c14n-20010315) and RSA-SHA1 (as specified in XMLsig)
    }
}
