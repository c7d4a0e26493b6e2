namespace Belvovan.Windows.Controls
{
  public partial class FixedDocumentViewerWindow
  {
    /// <summary>
    ///   The folder the PDF export starts in; a document with none cannot be exported.
    /// </summary>
    public string ExportPath
    {
      get { return DocumentInfo.ExportPath; }
      set { DocumentInfo.ExportPath = value; }
    }

    /// <summary>
    ///   Starts the print dialog in landscape.
    /// </summary>
    public bool IsPrintLandscape { get; set; }

    /// <summary>
    ///   Turns printing off (e.g. in a trial version), whatever the document allows.
    /// </summary>
    public bool IsPrintDisabled { get; set; }

    /// <summary>
    ///   Turns PDF export off (e.g. in a trial version), whatever the document allows.
    /// </summary>
    public bool IsExportDisabled { get; set; }
  }
}
