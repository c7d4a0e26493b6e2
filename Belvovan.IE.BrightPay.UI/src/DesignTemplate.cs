namespace Belvovan.IE.BrightPay.UI
{
    /// <summary>
    /// A print layout offered for a document (e.g. the P60 forms): its identifier, the name and
    /// description shown, a preview image and the page orientations it needs.
    /// </summary>
    public class DesignTemplate
    {
        public string Id { get; }
        public string Name { get; }
        public string Description { get; }
        public string PreviewImageSource { get; }
        public bool IsExportLandscape { get; }
        public bool IsPrintLandscape { get; }

        public DesignTemplate(string id, string name, string description, string previewImageSource, bool isExportLandscape, bool isPrintLandscape)
        {
            Id = id;
            Name = name;
            Description = description;
            PreviewImageSource = previewImageSource;
            IsExportLandscape = isExportLandscape;
            IsPrintLandscape = isPrintLandscape;
        }
    }
}
