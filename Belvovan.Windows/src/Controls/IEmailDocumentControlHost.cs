namespace Belvovan.Windows.Controls
{
    /// <summary>
    /// A window that can show the email panel for the document it holds.
    /// </summary>
    public interface IEmailDocumentControlHost
    {
        bool IsEmailControlVisible { get; set; }
    }
}
