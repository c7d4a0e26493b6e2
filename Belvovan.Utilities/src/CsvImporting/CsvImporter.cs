/*
 * Base class for CSV importers. A subclass supplies the target type and the row-processing logic.
 * This class holds the column-to-property mappings, decides once whether existing items may be
 * updated, and turns cell text into typed values. The constructor fixes IsUpdateEnabled, so later
 * changes to Properties do not change it. GetRequiredProperties and GetRequiredPropertyGroups
 * expose the validation rules, and GetValue is the shared conversion helper for subclasses.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Belvovan.Utilities.Importing;

namespace Belvovan.Utilities.CsvImporting
{
    public abstract class CsvImporter
	{
	    public abstract Type ImportableType { get; }

		public string ImportableTypeName { get; }

		public List<ImportProperty> Properties { get; set; }

		public bool IsUpdateEnabled { get; }

		public string[] PreselectedPropertyNames { get; set; }


	    public int NumberOfItemsAdded { get; protected set; }

	    public int NumberOfItemsUpdated { get; protected set; }

		protected CsvImporter(string importableTypeName, IEnumerable<ImportProperty> properties)
		{
		    // ImportableType is abstract and is read here in the base constructor, so a subclass
		    // implementation runs before the subclass constructor body and must not depend on
		    // fields that body sets.
		    ImportableTypeName = importableTypeName ?? ImportableType.Name;
		    // A null properties argument throws here. Null entries are dropped.
		    Properties = properties.Where(e => e != null).ToList();
			// GetInterfaces includes inherited interfaces. Updating is enabled only when the type
			// is updateable and at least one property is an identity that can match a row to an
			// existing item.
			IsUpdateEnabled = ImportableType.GetInterfaces().Contains(typeof(IUpdateableImportable)) && Properties.Any(e => e.IsIdentity);
		}

		public IEnumerable<ImportProperty> GetRequiredProperties()
		{
			return Properties.Where(e => e != null && e.IsRequired);
		}

		public IEnumerable<List<ImportProperty>> GetRequiredPropertyGroups()
		{
			// Grouping is lazy, so Properties is read on first enumeration rather than at call
			// time.
			var groupedFields = Properties.Where(e => e != null && !string.IsNullOrEmpty(e.AtLeastOneIsRequiredGroupName)).ToList();
			// Group names are compared case-insensitively, so "Contact" and "contact" yield a
			// single list.
			foreach (var groupName in groupedFields.Select(e => e.AtLeastOneIsRequiredGroupName).Distinct(StringComparer.OrdinalIgnoreCase))
			{
				yield return groupedFields.Where(e => string.Compare(e.AtLeastOneIsRequiredGroupName, groupName, StringComparison.OrdinalIgnoreCase) == 0).ToList();
			}
		}

		protected static object GetValue(Type type, string stringValue)
		{
			// Empty text returns null only for reference and Nullable types. A plain value type
			// falls through to parsing, so int with "" throws FormatException.
			if (string.IsNullOrEmpty(stringValue))
			{
				if (!type.IsValueType || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
				{
					return null;
				}
			}

			if (type == typeof(string))
			{
				return stringValue;
			}

			// The numeric parsers use the current culture and throw on bad or out-of-range text.
			// For example, "300" as byte throws OverflowException.
			if (type == typeof(int) || type == typeof(int?))
			{
				return int.Parse(stringValue);
			}

			if (type == typeof(decimal) || type == typeof(decimal?))
			{
				return decimal.Parse(stringValue);
			}

			if (type == typeof(byte) || type == typeof(byte?))
			{
				return byte.Parse(stringValue);
			}

			if (type == typeof(short) || type == typeof(short?))
			{
				return short.Parse(stringValue);
			}

			if (type == typeof(ushort) || type == typeof(ushort?))
			{
				return ushort.Parse(stringValue);
			}

			if (type == typeof(uint) || type == typeof(uint?))
			{
				return uint.Parse(stringValue);
			}

			if (type == typeof(long) || type == typeof(long?))
			{
				return long.Parse(stringValue);
			}

			if (type == typeof(ulong) || type == typeof(ulong?))
			{
				return ulong.Parse(stringValue);
			}

			if (type == typeof(double) || type == typeof(double?))
			{
				return double.Parse(stringValue);
			}

			if (type == typeof(float) || type == typeof(float?))
			{
				return float.Parse(stringValue);
			}

			if (type == typeof(bool) || type == typeof(bool?))
			{
				bool value;
				// Text that is not "true" or "false" never throws. "Yes", "y", "1" and "x" in any
				// case become true, and anything else becomes false.
				if (!bool.TryParse(stringValue, out value))
				{
					value = !string.IsNullOrEmpty(stringValue) &&
						(string.Compare(stringValue, "yes", StringComparison.OrdinalIgnoreCase) == 0 ||
						string.Compare(stringValue, "y", StringComparison.OrdinalIgnoreCase) == 0 ||
						string.Compare(stringValue, "1", StringComparison.OrdinalIgnoreCase) == 0 ||
						string.Compare(stringValue, "x", StringComparison.OrdinalIgnoreCase) == 0);
				}
				return value;
			}

			if (type == typeof(DateTime) || type == typeof(DateTime?))
			{
				// Text with no zone is taken as UTC and the result is kept in UTC.
				// NoCurrentDateDefault leaves a time-only value such as "14:30" in year 1.
				var date = DateTime.Parse(stringValue, CultureInfo.CurrentCulture, DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AllowTrailingWhite | DateTimeStyles.AllowInnerWhite | DateTimeStyles.NoCurrentDateDefault | DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
				// That year-1 result, such as a bare time, is treated as no date.
				if (date.Year <= 1)
				{
					return null;
				}

				return date;
			}

			// Types not listed above yield null instead of throwing.
			return null;
		}

		public abstract IEnumerable<object> GetAddedObjects();

		public abstract IEnumerable<object> GetUpdatedObjects();

		public abstract Task RunAsync(List<CsvRow> rows, List<ImportProperty> importProperties);

		public abstract void Run(List<CsvRow> rows, List<ImportProperty> importProperties);

		public abstract void UpdateRowMatchedObjects(IEnumerable<CsvRow> rows, List<ImportProperty> importProperties);
	}
}
