using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Belvovan.Utilities.Importing;
namespace Belvovan.IE.BrightPay.Data
{
/// <summary>
/// One imported spreadsheet row, holding up to five fixed addition slots (suffix 1 to 5) plus any
/// columns keyed by an employer addition type GUID in ImportValues. Each slot becomes at most one
/// Addition; a slot with no amount or a zero amount yields nothing.
/// </summary>
public class ImportableAddition : IPostProcessImport
{
public string Description1 { get; set; }
public decimal? Amount1 { get; set; }
public string Department1 { get; set; }
public bool? IsPayeDeducted1 { get; set; }
public bool? IsEmployeePrsiDeducted1 { get; set; }
public bool? IsEmployerPrsiDeducted1 { get; set; }
public bool? IsUscDeducted1 { get; set; }
public bool? IsAscDeducted1 { get; set; }
public bool? IsPensionDeducted1 { get; set; }
public string Description2 { get; set; }
public decimal? Amount2 { get; set; }
public string Department2 { get; set; }
public bool? IsPayeDeducted2 { get; set; }
public bool? IsEmployeePrsiDeducted2 { get; set; }
public bool? IsEmployerPrsiDeducted2 { get; set; }
public bool? IsUscDeducted2 { get; set; }
public bool? IsAscDeducted2 { get; set; }
public bool? IsPensionDeducted2 { get; set; }
public string Description3 { get; set; }
public decimal? Amount3 { get; set; }
public string Department3 { get; set; }
public bool? IsPayeDeducted3 { get; set; }
public bool? IsEmployeePrsiDeducted3 { get; set; }
public bool? IsEmployerPrsiDeducted3 { get; set; }
public bool? IsUscDeducted3 { get; set; }
public bool? IsAscDeducted3 { get; set; }
public bool? IsPensionDeducted3 { get; set; }
public string Description4 { get; set; }
public decimal? Amount4 { get; set; }
public string Department4 { get; set; }
public bool? IsPayeDeducted4 { get; set; }
public bool? IsEmployeePrsiDeducted4 { get; set; }
public bool? IsEmployerPrsiDeducted4 { get; set; }
public bool? IsUscDeducted4 { get; set; }
public bool? IsAscDeducted4 { get; set; }
public bool? IsPensionDeducted4 { get; set; }
public string Description5 { get; set; }
public decimal? Amount5 { get; set; }
public string Department5 { get; set; }
public bool? IsPayeDeducted5 { get; set; }
public bool? IsEmployeePrsiDeducted5 { get; set; }
public bool? IsEmployerPrsiDeducted5 { get; set; }
public bool? IsUscDeducted5 { get; set; }
public bool? IsAscDeducted5 { get; set; }
public bool? IsPensionDeducted5 { get; set; }
/// <summary>
/// Copied onto every Addition built from this row so that later processing can refer back to the
/// source row.
/// </summary>
long IPostProcessImport.ImportLineNumber { get; set; }
public Dictionary<string, object> ImportValues { get; set; }
/// <summary>
/// Converts the imported data and adds any valid additions to the provided list.
/// </summary>
/// <param name="list">The list of type <see cref="List{T}"/> to populate.</param>
public void AddEquivalentAdditions(List<object> list)
{
List<Addition> additions = new List<Addition>();

// first add any from the ImportValues that are "key-value" candidates
foreach (var data in ImportValues.Where(e => Regex.IsMatch(e.Key, "^[{(]?[0-9A-F]{8}[-]?(?:[0-9A-F]{4}[-]?){3}[0-9A-F]{12}[)}]?$", RegexOptions.IgnoreCase)))
{
    // GUID-keyed values may arrive as a decimal or as text; any other type, or text that does not
    // parse, leaves the amount at zero and the column is skipped.
    decimal amount = 0;
    if (data.Value is decimal)
    {
        amount = (decimal)data.Value;
    }
    else if (data.Value is string)
    {
        decimal.TryParse((string)data.Value, out amount);
    }
    // A zero amount means the employer type was not used on this row, so no Addition is created
    // for it.
    if (amount == 0) continue;
    // Each keyed Addition gets its own copy of the row's non-GUID values plus only its own GUID
    // entry, so it carries exactly one employer type. Sharing one dictionary would let every
    // Addition see every other type's key.
    var importValues = ImportValues.Where(e => !Regex.IsMatch(e.Key, "^[{(]?[0-9A-F]{8}[-]?(?:[0-9A-F]{4}[-]?){3}[0-9A-F]{12}[)}]?$", RegexOptions.IgnoreCase)).ToDictionary(e => e.Key, e => e.Value);
    importValues[data.Key] = data.Value;
    var keyedAddition = new Addition
    {
        Amount = amount,
        ImportValues = importValues,
    };
    ((IPostProcessImport)keyedAddition).ImportLineNumber = ((IPostProcessImport)this).ImportLineNumber;
    additions.Add(keyedAddition);
}

            // The keyed additions come first, then slots 1 to 5 in order; ImportAddition returns
            // null for empty slots, and those nulls are filtered out when copying to the caller's
            // list.
            additions.AddRange(new Addition[]
            {
                ImportAddition(Description1, Amount1, Department1, IsPayeDeducted1, IsEmployeePrsiDeducted1, IsEmployerPrsiDeducted1, IsUscDeducted1, IsAscDeducted1, IsPensionDeducted1),
                ImportAddition(Description2, Amount2, Department2, IsPayeDeducted2, IsEmployeePrsiDeducted2, IsEmployerPrsiDeducted2, IsUscDeducted2, IsAscDeducted2, IsPensionDeducted2),
                ImportAddition(Description3, Amount3, Department3, IsPayeDeducted3, IsEmployeePrsiDeducted3, IsEmployerPrsiDeducted3, IsUscDeducted3, IsAscDeducted3, IsPensionDeducted3),
                ImportAddition(Description4, Amount4, Department4, IsPayeDeducted4, IsEmployeePrsiDeducted4, IsEmployerPrsiDeducted4, IsUscDeducted4, IsAscDeducted4, IsPensionDeducted4),
                ImportAddition(Description5, Amount5, Department5, IsPayeDeducted5, IsEmployeePrsiDeducted5, IsEmployerPrsiDeducted5, IsUscDeducted5, IsAscDeducted5, IsPensionDeducted5),
            });
// ImportValues must not be null here, because the GUID loop above already enumerates it.
list.AddRange(additions.Where(e => e != null));
}

/// <summary>
/// Uses imported values to populate an <see cref="Addition"/> instance with the package's
/// standard "addition" properties (amount, description, department, whether deducted for tax etc. ).
/// </summary>
private Addition ImportAddition(string description, decimal? amount, string department, bool? isPayeDeducted, bool? isEmployeePrsiDeducted, bool? isEmployerPrsiDeducted, bool? isUscDeducted, bool? isAscDeducted, bool? isPensionDeducted)
{
// if the amount isn't specified, that's fine - there's nothing to-do..
if (!amount.HasValue || (amount.Value == 0)) { return null; }

// create the Addition instance
var addition = new Addition()
{
    Description = description,
    Amount = amount.Value,
    ImportValues = ImportValues.Where(e => !Regex.IsMatch(e.Key, "^[{(]?[0-9A-F]{8}[-]?(?:[0-9A-F]{4}[-]?){3}[0-9A-F]{12}[)}]?$", RegexOptions.IgnoreCase)).ToDictionary(e => e.Key, e => e.Value),
};
((IPostProcessImport)addition).ImportLineNumber = ((IPostProcessImport)this).ImportLineNumber;

// do any of the optional import values apply?
if (!string.IsNullOrEmpty(department)) { addition.ImportValues["Department"] = department; }
// A flag left blank in the import keeps whatever default Addition gives it; only values actually
// supplied overwrite that default.
if (isPayeDeducted.HasValue) { addition.IsPayeDeducted = isPayeDeducted.Value; }
if (isEmployeePrsiDeducted.HasValue) { addition.IsEmployeePrsiDeducted = isEmployeePrsiDeducted.Value; }
if (isEmployerPrsiDeducted.HasValue) { addition.IsEmployerPrsiDeducted = isEmployerPrsiDeducted.Value; }
if (isUscDeducted.HasValue) { addition.IsUscDeducted = isUscDeducted.Value; }
if (isAscDeducted.HasValue) { addition.IsAscDeducted = isAscDeducted.Value; }
if (isPensionDeducted.HasValue) { addition.IsPensionDeducted = isPensionDeducted.Value; }

return addition;
}

/// <summary>
/// Gets the list of import properties associated with an additions import.
/// </summary>
/// <returns>The list of import properties associated with an additions import.</returns>
public static List<ImportProperty> GetImportProperties(Entities context)
{
// Employee matching columns are listed ahead of the addition columns.
var importProperties = new List<ImportProperty>();
// add in properties for matching records
importProperties.AddRange(ImportableDynamicPayslipItem.GetEmployeeMatchingImportProperties());
// add in the addition import properties, including GUID-based values
importProperties.AddRange(GetAdditionImportProperties(context, 5, null));
return importProperties;
}

/// <summary>
/// Gets the list of import properties associated with an additions import.
/// </summary>
/// <param name="context">
/// The <see cref="Entities"/> context against which the default addition types will be
/// provided as <see cref="ImportProperty"/> instances.
/// </param>
/// <param name="count">How many additions to allow the import to support. </param>
/// <param name="propertyNamePrefix">
/// If specified, the property names in the returned list will have this prefix.
/// </param>
/// <returns>The list of import properties associated with an additions import.</returns>
internal static IEnumerable<ImportProperty> GetAdditionImportProperties(Entities context, int count, string propertyNamePrefix)
{
// The GUID columns are wrapped in braces, for example "{guid}", which the GUID pattern used in
// AddEquivalentAdditions accepts. The prefix goes in front of the brace.
var importProperties = new List<ImportProperty>();

// be amenable to the presence or absence of a database connection
if (context != null)
{
    // add in import properties for existing Addition Types:
    foreach (var employerAdditionType in context.AdditionTypes)
    {
        // The third argument is the display label, which uses the type's name rather than its
        // GUID.
        importProperties.Add(new ImportPostProcessValue(propertyNamePrefix + $"{{{employerAdditionType.Guid}}}", $"Addition using employer addition type", $"{employerAdditionType.Name} - Amount"));
    }
}

// now add in the indicated number of variable additions, just in case those
// types aren't in the database anymore or weren't there to start with e.g. failure to
// connect to cloud, or the connection information is simply missing:
for (var i = 1; i <= count; i++)
{
    // Column names must match the property names on this class, Description1 to
    // IsPensionDeducted5, so any count above 5 produces columns that have no property to bind to.
    importProperties.AddRange(new ImportProperty[]
    {
        new ImportProperty($"{propertyNamePrefix}Description{i}", $"Addition {i}", $"Addition {i} - Description"),
        new ImportProperty($"{propertyNamePrefix}Amount{i}", $"Addition {i}", $"Addition {i} - Amount"),
        new ImportProperty($"{propertyNamePrefix}Department{i}", $"Addition {i}", $"Addition {i} - Department"),
    });
    importProperties.AddRange(new ImportProperty[]
    {
        new ImportProperty($"{propertyNamePrefix}IsPayeDeducted{i}", $"Addition {i}", $"Addition {i} - Is tax deductible"),
        new ImportProperty($"{propertyNamePrefix}IsEmployeePrsiDeducted{i}", $"Addition {i}", $"Addition {i} - Is employee PRSI deductible"),
        new ImportProperty($"{propertyNamePrefix}IsEmployerPrsiDeducted{i}", $"Addition {i}", $"Addition {i} - Is employer PRSI deductible"),
        new ImportProperty($"{propertyNamePrefix}IsUscDeducted{i}", $"Addition {i}", $"Addition {i} - Is USC deductible"),
        new ImportProperty($"{propertyNamePrefix}IsAscDeducted{i}", $"Addition {i}", $"Addition {i} - Is ASC deductible"),
        new ImportProperty($"{propertyNamePrefix}IsPensionDeducted{i}", $"Addition {i}", $"Addition {i} - Is pension deductible"),
    });
}

return importProperties;
}
}
}
