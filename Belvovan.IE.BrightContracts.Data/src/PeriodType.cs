/*
 * Holds three wordings of one kind of period (singular, plural and adverb forms), all settable
 * after construction.
 */
namespace Belvovan.IE.BrightContracts.Data
{
    public class PeriodType
    {
        public string SingularName { get; set; }

        public string PluralName { get; set; }

        public string AdverbName { get; set; }

        public PeriodType(string singularName, string pluralName, string adverbName)
        {
            SingularName = singularName;
            PluralName = pluralName;
            AdverbName = adverbName;
        }
    }
}
