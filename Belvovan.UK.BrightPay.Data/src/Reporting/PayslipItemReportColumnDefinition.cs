/*
 * Describes one payslip report column by a friendly name, a type, an id and a property name, and
 * finds or creates the matching PayslipReportColumn in the Entities context, matched on a
 * composite key string.
 */
namespace Belvovan.UK.BrightPay.Data.Reporting
{
    using System;
    using System.Linq;

    public class PayslipItemReportColumnDefinition
    {
        private string _key;

        public string FriendlyName { get; private set; }
        public PayslipItemReportColumnDefinitionType Type { get; private set; }
        public long Id { get; private set; }
        public string PropertyName { get; private set; }
        /// <summary>
        /// The key is built once from the three identifying values and then cached; those values
        /// are set only in the constructor. Example: Id 12 and PropertyName "Amount" give
        /// "[&lt;Type&gt;|12|Amount]", with the enum's name in place of &lt;Type&gt;.
        /// </summary>
        public string Key { get { return _key ?? (_key = string.Format("[{0}|{1}|{2}]", Type, Id, PropertyName)); } }

        public PayslipItemReportColumnDefinition(string friendlyName, PayslipItemReportColumnDefinitionType type, long id, string propertyName)
        {
            FriendlyName = friendlyName;
            Type = type;
            Id = id;
            PropertyName = propertyName;
        }

        public PayslipReportColumn GetPayslipReportColumn(Entities context)
        {
            // A query against PayslipReportColumns does not return columns that were added but not
            // yet saved, so context.Local is searched first, and the first Name == Key match is
            // used.
            var reportColumn = context.Local<PayslipReportColumn>().FirstOrDefault(e => e.Name == Key) ?? context.PayslipReportColumns.FirstOrDefault(e => e.Name == Key);

            if (reportColumn == null) {
                reportColumn = new PayslipReportColumn
                {
                    Category = 4,
                    DataTypeId = 4,
                    Name = Key,
                    FriendlyName = FriendlyName,
                    IsIncludedByDefault = false,
                    DefaultWidth = 100,
                    DefaultResultsOrderPriority = null,
                    IsReverseResultsOrderByDefault = false, 
                    IsDepartmental = true
                };

                // AddObject only queues the new column in the context; it is written when the
                // caller saves changes, and the same instance is returned.
                context.PayslipReportColumns.AddObject(reportColumn);
            }

            return reportColumn;
        }
    }
}
