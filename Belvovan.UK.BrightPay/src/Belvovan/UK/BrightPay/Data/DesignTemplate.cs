namespace Belvovan.UK.BrightPay.Data;

/// <summary>
/// A layout offered for a document (payslips, P45s, P60s, CIS statements): the identifier of its
/// template resources, the name and description shown, a preview image, whether it prints in
/// landscape and whether it is for pre-printed stationery. IsExportEquivalent marks the print
/// layout that matches what is exported.
/// </summary>
public class DesignTemplate
{
    public string Identifier { get; }

    public string Name { get; }

    public string Description { get; }

    public string PreviewImageSource { get; }

    public bool IsPrintLandscape { get; }

    public bool IsStationery { get; }

    public bool IsExportEquivalent { get; set; }

    public DesignTemplate(string identifier, string name, string description, string previewImageSource, bool isPrintLandscape = false, bool isStationery = false)
    {
        Identifier = identifier;
        Name = name;
        Description = description;
        PreviewImageSource = previewImageSource;
        IsPrintLandscape = isPrintLandscape;
        IsStationery = isStationery;
    }

    public override string ToString() => Name;
}
