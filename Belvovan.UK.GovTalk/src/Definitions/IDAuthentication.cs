namespace Belvovan.UK.GovTalk.Definitions
{
    /// <summary>
    /// The sender's gateway user ID and how it is authenticated.
    /// </summary>
    public class IDAuthentication : Structure
    {
        [Node(Type = NodeType.Element, Name = "SenderID")]
        public string SenderID;

        [Node(Type = NodeType.Element, Name = "Authentication", IsRequired = true)]
        public Authentication Authentication = new Authentication();
    }
}
