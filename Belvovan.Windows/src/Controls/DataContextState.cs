namespace Belvovan.Windows.Controls
{
    /// <summary>
    /// Where the record shown by a <see cref="StateTrackingUserControl"/> stands.
    /// </summary>
    public enum DataContextState
    {
        NotApplicable,
        Opened,
        Added,
        Modified,
        Saved
    }
}
