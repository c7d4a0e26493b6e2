/*
 * Describes a payslip-item report column by type, id and property name, and finds or creates the
 * matching PayslipReportColumn entity, whose Name is the definition's Key.
 */
using System.Linq;


namespace Belvovan.IE.BrightPay.Data.Reporting
{
	public class PayslipItemReportColumnDefinition
	{
		string _key;

		public string FriendlyName { get; private set; }
		public PayslipItemReportColumnDefinitionType Type { get; private set; }
		public long Id { get; private set; }
		public string PropertyName { get; private set; }

		public string Key
		{
			get
			{
				// Built once and cached; for a type member T, id 12 and property Amount the key is
				// "[T|12|Amount]".
				return _key ?? (_key = string.Format("[{0}|{1}|{2}]", Type, Id, PropertyName)); // we don't use GetType().Name because it has changed between the data modules
			}
		}

		public PayslipItemReportColumnDefinition(string friendlyName, PayslipItemReportColumnDefinitionType type, long id, string propertyName)
		{
			FriendlyName = friendlyName;
			Type = type;
			Id = id;
			PropertyName = propertyName;
		}

		public PayslipReportColumn GetPayslipReportColumn(Entities context)
		{
			// Tracked entities are checked first, so a column added by an earlier call in the same
			// context but not yet saved is found instead of being created twice.
			var reportColumn = context.Local<PayslipReportColumn>().FirstOrDefault(e => e.Name == Key);

			if (reportColumn == null)
			{
				reportColumn = context.PayslipReportColumns.FirstOrDefault(e => e.Name == Key);
			}

			if (reportColumn == null)
			{
				// Sql column type mapped to Payslip item one
				reportColumn = new PayslipReportColumn
				{
					Category = PayslipReportColumnCategory.PayslipItems,
					DataTypeId = DataTypeId.Decimal,
					Name = this.Key,
					FriendlyName = this.FriendlyName,
					IsIncludedByDefault = false,
					DefaultWidth = 100,
					DefaultResultsOrderPriority = null,
					IsReverseResultsOrderByDefault = false,
					IsDepartmental = true
				};
				// Only added to the context; saving is left to the caller.
				context.PayslipReportColumns.AddObject(reportColumn);
			}

			return reportColumn;
		}
	}
}
