

/*
 * Static helpers that turn an Aggregate or OrderDirection into display text, SQL keywords or
 * DataTable expression function names, and that tell which CLR types can be aggregated.
 */
namespace Belvovan.IE.BrightPay.Data.Reporting
{
	public class DataReports
	{
		public static string GetFriendlyName(Aggregate aggregate)
		{
			if (aggregate == Aggregate.Count)
			{
				return "Count";
			}
			else if (aggregate == Aggregate.Sum)
			{
				return "Total";
			}
			else if (aggregate == Aggregate.Average)
			{
				return "Average";
			}
			else if (aggregate == Aggregate.Minimum)
			{
				return "Minimum";
			}
			else if (aggregate == Aggregate.Maximum)
			{
				return "Maximum";
			}
			// Any value outside the enum's members falls through to an empty string; the other
			// mappers do the same.
			return "";
		}

		/// <summary>
		/// Example: Average maps to "AVG" here but to "Avg" in GetDataTableExpressionName and
		/// "Average" in GetFriendlyName; Sum is shown to users as "Total".
		/// </summary>
		public static string GetSqlFunctionName(Aggregate aggregate)
		{
			if (aggregate == Aggregate.Count)
			{
				return "COUNT";
			}
			else if (aggregate == Aggregate.Sum)
			{
				return "SUM";
			}
			else if (aggregate == Aggregate.Average)
			{
				return "AVG";
			}
			else if (aggregate == Aggregate.Minimum)
			{
				return "MIN";
			}
			else if (aggregate == Aggregate.Maximum)
			{
				return "MAX";
			}
			return "";
		}

		public static string GetDataTableExpressionName(Aggregate aggregate)
		{
			if (aggregate == Aggregate.Count)
			{
				return "Count";
			}
			else if (aggregate == Aggregate.Sum)
			{
				return "Sum";
			}
			else if (aggregate == Aggregate.Average)
			{
				return "Avg";
			}
			else if (aggregate == Aggregate.Minimum)
			{
				return "Min";
			}
			else if (aggregate == Aggregate.Maximum)
			{
				return "Max";
			}
			return "";
		}

		public static string GetSqlOrderDirection(OrderDirection orderDirection)
		{
			if (orderDirection == OrderDirection.Ascending)
			{
				return "ASC";
			}
			else if (orderDirection == OrderDirection.Descending)
			{
				return "DESC";
			}
			return "";
		}

		/// <summary>
		/// Matches exact types only, so nullable types such as int? and types like byte or uint
		/// return false.
		/// </summary>
		public static bool IsAggregableType(System.Type type)
		{
			return
				type == typeof(decimal) ||
				type == typeof(int) ||
				type == typeof(short) ||
				type == typeof(long) ||
				type == typeof(double) ||
				type == typeof(float);
		}
	}
}
