/*
 * Schema reference that names a namespace, a schema version and a top element, and all three are
 * required.
 */
namespace Belvovan.UK.GovTalk.Definitions.Hmrc {
    public class Reference : Structure {
        [Node(Type = NodeType.Element, Name = "Namespace", IsRequired = true)]
        public string Namespace;

        /// <summary>
        /// The pattern allows letters, digits, spaces and the listed punctuation; because of the
        /// trailing star it also matches an empty string.
        /// </summary>
        [Node(Type = NodeType.Element, Name = "SchemaVersion", IsRequired = true, Pattern = @"[A-Za-z0-9 &'\(\)\*,\-\./]*")]
        public string SchemaVersion;

        [Node(Type = NodeType.Element, Name = "TopElementName", IsRequired = true)]
        public string TopElementName;
    }
}
