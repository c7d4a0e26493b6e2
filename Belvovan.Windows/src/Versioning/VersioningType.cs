namespace Belvovan.Windows.Versioning
{
    /// <summary>
    /// How version numbers are compared and shown: MajorMinorBuild uses "1.2.3".
    /// </summary>
    public enum VersioningType
    {
        MajorMinorBuild
    }
}
