namespace Belvovan.IE.BrightContracts.UI.PrivacyPolicies
{
    /// <summary>
    /// One predefined privacy policy section offered for adding, as read from the employer's
    /// privacy policy sections definition; Indent shows its depth in the definition's tree.
    /// </summary>
    public class AdditionalPrivacyPolicySectionOption
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool HasTextContent { get; set; }
        public int Indent { get; set; }
        public bool IsUsed { get; set; }
    }
}
