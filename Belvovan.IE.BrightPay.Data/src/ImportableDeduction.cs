using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Belvovan.Utilities.Importing;
namespace Belvovan.IE.BrightPay.Data
{
/// <summary>
/// One imported spreadsheet row, holding up to five fixed deduction slots (suffix 1 to 5) plus any
/// columns keyed by an employer deduction type GUID in ImportValues. Each slot becomes at most one
/// Deduction; a slot with no amount or a zero amount yields nothing.
/// </summary>
public class ImportableDeduction : IPostProcessImport
{
public string Description1 { get; set; }
public decimal? Amount1 { get; set; }
public string Department1 { get; set; }
public bool? IsDeductedBeforePaye1 { get; set; }
public bool? IsDeductedBeforeEmployeePrsi1 { get; set; }
public bool? IsDeductedBeforeEmployerPrsi1 { get; set; }
public bool? IsDeductedBeforeUsc1 { get; set; }
public bool? IsDeductedBeforeAsc1 { get; set; }
public bool? IsDeductedBeforePension1 { get; set; }
/// <summary>
/// Deductions carry an extra LPT flag that additions do not have, so each slot here has seven flags
/// where an addition slot has six.
/// </summary>
public bool? IsDeductedBeforeLpt1 { get; set; }
public string Description2 { get; set; }
public decimal? Amount2 { get; set; }
public string Department2 { get; set; }
public bool? IsDeductedBeforePaye2 { get; set; }
public bool? IsDeductedBeforeEmployeePrsi2 { get; set; }
public bool? IsDeductedBeforeEmployerPrsi2 { get; set; }
public bool? IsDeductedBeforeUsc2 { get; set; }
public bool? IsDeductedBeforeAsc2 { get; set; }
public bool? IsDeductedBeforePension2 { get; set; }
public bool? IsDeductedBeforeLpt2 { get; set; }
public string Description3 { get; set; }
public decimal? Amount3 { get; set; }
public string Department3 { get; set; }
public bool? IsDeductedBeforePaye3 { get; set; }
public bool? IsDeductedBeforeEmployeePrsi3 { get; set; }
public bool? IsDeductedBeforeEmployerPrsi3 { get; set; }
public bool? IsDeductedBeforeUsc3 { get; set; }
public bool? IsDeductedBeforeAsc3 { get; set; }
public bool? IsDeductedBeforePension3 { get; set; }
public bool? IsDeductedBeforeLpt3 { get; set; }
public string Description4 { get; set; }
public decimal? Amount4 { get; set; }
public string Department4 { get; set; }
public bool? IsDeductedBeforePaye4 { get; set; }
public bool? IsDeductedBeforeEmployeePrsi4 { get; set; }
public bool? IsDeductedBeforeEmployerPrsi4 { get; set; }
public bool? IsDeductedBeforeUsc4 { get; set; }
public bool? IsDeductedBeforeAsc4 { get; set; }
public bool? IsDeductedBeforePension4 { get; set; }
public bool? IsDeductedBeforeLpt4 { get; set; }
public string Description5 { get; set; }
public decimal? Amount5 { get; set; }
public string Department5 { get; set; }
public bool? IsDeductedBeforePaye5 { get; set; }
public bool? IsDeductedBeforeEmployeePrsi5 { get; set; }
public bool? IsDeductedBeforeEmployerPrsi5 { get; set; }
public bool? IsDeductedBeforeUsc5 { get; set; }
public bool? IsDeductedBeforeAsc5 { get; set; }
public bool? IsDeductedBeforePension5 { get; set; }
public bool? IsDeductedBeforeLpt5 { get; set; }
/// <summary>
/// Copied onto every Deduction built from this row so that later processing can refer back to the
/// source row.
/// </summary>
long IPostProcessImport.ImportLineNumber { get; set; }
public Dictionary<string, object> ImportValues { get; set; }
/// <summary>
/// Converts the imported data and adds any valid deductions to the provided list.
/// </summary>
/// <param name="list">The list of type <see cref="List{T}"/> to populate.</param>
public void AddEquivalentDeductions(List<object> list)
{
List<Deduction> deductions = new List<Deduction>();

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
    // A zero amount means the employer type was not used on this row, so no Deduction is created
    // for it.
    if (amount == 0) continue;
    // Each keyed Deduction gets its own copy of the row's non-GUID values plus only its own GUID
    // entry, so it carries exactly one employer type. Sharing one dictionary would let every
    // Deduction see every other type's key.
    var importValues = ImportValues.Where(e => !Regex.IsMatch(e.Key, "^[{(]?[0-9A-F]{8}[-]?(?:[0-9A-F]{4}[-]?){3}[0-9A-F]{12}[)}]?$", RegexOptions.IgnoreCase)).ToDictionary(e => e.Key, e => e.Value);
    importValues[data.Key] = data.Value;
    var keyedDeduction = new Deduction
    {
        Amount = amount,
        ImportValues = importValues,
    };
    ((IPostProcessImport)keyedDeduction).ImportLineNumber = ((IPostProcessImport)this).ImportLineNumber;
    deductions.Add(keyedDeduction);
}

            // The keyed deductions come first, then slots 1 to 5 in order; ImportDeduction returns
            // null for empty slots, and those nulls are filtered out when copying to the caller's
            // list.
            deductions.AddRange(new Deduction[]
            {
                ImportDeduction(Description1, Amount1, Department1, IsDeductedBeforePaye1, IsDeductedBeforeEmployeePrsi1, IsDeductedBeforeEmployerPrsi1, IsDeductedBeforeUsc1, IsDeductedBeforeAsc1, IsDeductedBeforePension1, IsDeductedBeforeLpt1),
                ImportDeduction(Description2, Amount2, Department2, IsDeductedBeforePaye2, IsDeductedBeforeEmployeePrsi2, IsDeductedBeforeEmployerPrsi2, IsDeductedBeforeUsc2, IsDeductedBeforeAsc2, IsDeductedBeforePension2, IsDeductedBeforeLpt2),
                ImportDeduction(Description3, Amount3, Department3, IsDeductedBeforePaye3, IsDeductedBeforeEmployeePrsi3, IsDeductedBeforeEmployerPrsi3, IsDeductedBeforeUsc3, IsDeductedBeforeAsc3, IsDeductedBeforePension3, IsDeductedBeforeLpt3),
                ImportDeduction(Description4, Amount4, Department4, IsDeductedBeforePaye4, IsDeductedBeforeEmployeePrsi4, IsDeductedBeforeEmployerPrsi4, IsDeductedBeforeUsc4, IsDeductedBeforeAsc4, IsDeductedBeforePension4, IsDeductedBeforeLpt4),
                ImportDeduction(Description5, Amount5, Department5, IsDeductedBeforePaye5, IsDeductedBeforeEmployeePrsi5, IsDeductedBeforeEmployerPrsi5, IsDeductedBeforeUsc5, IsDeductedBeforeAsc5, IsDeductedBeforePension5, IsDeductedBeforeLpt5),
            });
// ImportValues must not be null here, because the GUID loop above already enumerates it.
list.AddRange(deductions.Where(e => e != null));
}

/// <summary>
/// Uses imported values to populate a <see cref="Deduction"/> instance with the package's
/// standard "deduction" properties (amount, description, department, whether deducted for tax etc. ).
/// </summary>
private Deduction ImportDeduction(string description, decimal? amount, string department, bool? isDeductedBeforePaye, bool? isDeductedBeforeEmployeePrsi, bool? isDeductedBeforeEmployerPrsi, bool? isDeductedBeforeUsc, bool? isDeductedBeforeAsc, bool? isDeductedBeforePension, bool? isDeductedBeforeLpt)
{
// if the amount isn't specified, that's fine - there's nothing to-do..
if (!amount.HasValue || (amount.Value == 0)) { return null; }

// create the Deduction instance
var deduction = new Deduction()
{
    Description = description,
    Amount = amount.Value,
    ImportValues = ImportValues.Where(e => !Regex.IsMatch(e.Key, "^[{(]?[0-9A-F]{8}[-]?(?:[0-9A-F]{4}[-]?){3}[0-9A-F]{12}[)}]?$", RegexOptions.IgnoreCase)).ToDictionary(e => e.Key, e => e.Value),
};
((IPostProcessImport)deduction).ImportLineNumber = ((IPostProcessImport)this).ImportLineNumber;

// do any of the optional import values apply?
if (!string.IsNullOrEmpty(department)) { deduction.ImportValues["Department"] = department; }
// A flag left blank in the import keeps whatever default Deduction gives it; only values actually
// supplied overwrite that default.
if (isDeductedBeforePaye.HasValue) { deduction.IsDeductedBeforePaye = isDeductedBeforePaye.Value; }
if (isDeductedBeforeEmployeePrsi.HasValue) { deduction.IsDeductedBeforeEmployeePrsi = isDeductedBeforeEmployeePrsi.Value; }
if (isDeductedBeforeEmployerPrsi.HasValue) { deduction.IsDeductedBeforeEmployerPrsi = isDeductedBeforeEmployerPrsi.Value; }
if (isDeductedBeforeUsc.HasValue) { deduction.IsDeductedBeforeUsc = isDeductedBeforeUsc.Value; }
if (isDeductedBeforeAsc.HasValue) { deduction.IsDeductedBeforeAsc = isDeductedBeforeAsc.Value; }
if (isDeductedBeforePension.HasValue) { deduction.IsDeductedBeforePension = isDeductedBeforePension.Value; }
if (isDeductedBeforeLpt.HasValue) { deduction.IsDeductedBeforeLpt = isDeductedBeforeLpt.Value; }

return deduction;
}

/// <summary>
/// Gets the list of import properties associated with a deductions import.
/// </summary>
/// <returns>The list of import properties associated with a deductions import.</returns>
public static List<ImportProperty> GetImportProperties(Entities context)
{
// Employee matching columns are listed ahead of the deduction columns.
var importProperties = new List<ImportProperty>();
// add in properties for matching records
importProperties.AddRange(ImportableDynamicPayslipItem.GetEmployeeMatchingImportProperties());
// add in the deduction import properties, including GUID-based values
importProperties.AddRange(GetDeductionImportProperties(context, 5, null));
return importProperties;
}

/// <summary>
/// Gets the list of import properties associated with a deductions import.
/// </summary>
/// <param name="context">
/// The <see cref="Entities"/> context against which the default deduction types will be
/// provided as <see cref="ImportProperty"/> instances.
/// </param>
/// <param name="count">How many deductions to allow the import to support. </param>
/// <param name="propertyNamePrefix">
/// If specified, the property names in the returned list will have this prefix.
/// </param>
/// <returns>The list of import properties associated with a deductions import.</returns>
internal static IEnumerable<ImportProperty> GetDeductionImportProperties(Entities context, int count, string propertyNamePrefix)
{
// The GUID columns are wrapped in braces, for example "{guid}", which the GUID pattern used in
// AddEquivalentDeductions accepts. The prefix goes in front of the brace.
var importProperties = new List<ImportProperty>();

// be amenable to the presence or absence of a database connection
if (context != null)
{
    // add in import properties for existing Deduction Types:
    foreach (var employerDeductionType in context.DeductionTypes)
    {
        // The third argument is the display label, which uses the type's name rather than its
        // GUID.
        importProperties.Add(new ImportPostProcessValue(propertyNamePrefix + $"{{{employerDeductionType.Guid}}}", $"Deduction using employer deduction type", $"{employerDeductionType.Name} - Amount"));
    }
}

// now add in the indicated number of variable deductions, just in case those
// types aren't in the database anymore or weren't there to start with e.g. failure to
// connect to cloud, or the connection information is simply missing:
for (var i = 1; i <= count; i++)
{
    // Column names must match the property names on this class, Description1 to
    // IsDeductedBeforeLpt5, so any count above 5 produces columns that have no property to bind
    // to.
    importProperties.AddRange(new ImportProperty[]
    {
        new ImportProperty($"{propertyNamePrefix}Description{i}", $"Deduction {i}", $"Deduction {i} - Description"),
        new ImportProperty($"{propertyNamePrefix}Amount{i}", $"Deduction {i}", $"Deduction {i} - Amount"),
        new ImportProperty($"{propertyNamePrefix}Department{i}", $"Deduction {i}", $"Deduction {i} - Department"),
    });
    // The flag columns include LPT, giving seven per slot; with a count of 5 that makes 35 flag
    // columns in addition to 15 description, amount and department columns.
    importProperties.AddRange(new ImportProperty[]
    {
        new ImportProperty($"{propertyNamePrefix}IsDeductedBeforePaye{i}", $"Deduction {i}", $"Deduction {i} - Is deducted before tax"),
        new ImportProperty($"{propertyNamePrefix}IsDeductedBeforeEmployeePrsi{i}", $"Deduction {i}", $"Deduction {i} - Is deducted before employee PRSI"),
        new ImportProperty($"{propertyNamePrefix}IsDeductedBeforeEmployerPrsi{i}", $"Deduction {i}", $"Deduction {i} - Is deducted before employer PRSI"),
        new ImportProperty($"{propertyNamePrefix}IsDeductedBeforeUsc{i}", $"Deduction {i}", $"Deduction {i} - Is deducted before USC"),
        new ImportProperty($"{propertyNamePrefix}IsDeductedBeforeAsc{i}", $"Deduction {i}", $"Deduction {i} - Is deducted before ASC"),
        new ImportProperty($"{propertyNamePrefix}IsDeductedBeforePension{i}", $"Deduction {i}", $"Deduction {i} - Is deducted before Pension"),
        new ImportProperty($"{propertyNamePrefix}IsDeductedBeforeLpt{i}", $"Deduction {i}", $"Deduction {i} - Is deducted before LPT"),
    });
}

return importProperties;
}
}
}
