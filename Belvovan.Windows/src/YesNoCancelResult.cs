namespace Belvovan.Windows
{
    /// <summary>
    /// The button chosen in a <see cref="YesNoCancelDialog"/>.
    /// </summary>
    public enum YesNoCancelResult
    {
        Yes,
        No,
        Cancel
    }
}
