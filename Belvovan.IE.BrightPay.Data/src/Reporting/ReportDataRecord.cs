using System;
using System.Collections.Generic;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data.Reporting
{
	/// <summary>
	/// A report row of positional column values, and the accumulator for totals rows.
	/// </summary>
	public class ReportDataRecord : ReportRecord
	{
		private string _aggregateGroupColumnValue;
		private ReportDataRecordType _type;
		/// <summary>
		/// Reading past the end returns null instead of throwing. Writing past the end pads with
		/// nulls, so setting index 5 on two values leaves six. Events fire even when the value is
		/// unchanged.
		/// </summary>
		public object this[int index]
		{
			get
			{
				return (index < _values.Count) ? _values[index] : null;
			}
			set
			{
				OnPropertyChanging("Item[]");

				while (index >= _values.Count) _values.Insert(_values.Count, null);

				_values[index] = value;

				OnPropertyChanged("Item[]");
			}
		}
		private readonly List<object> _values = new List<object>();

		public string AggregateGroupColumnValue
		{
			get { return _aggregateGroupColumnValue; }
			set
			{
				if (_aggregateGroupColumnValue != value)
				{
					OnPropertyChanging("AggregateGroupColumnValue");
					_aggregateGroupColumnValue = value;
					OnPropertyChanged("AggregateGroupColumnValue");
				}
			}
		}

		public ReportDataRecordType Type
		{
			get { return _type; }
			set
			{
				if (_type != value)
				{
					OnPropertyChanging("Type");
					_type = value;
					OnPropertyChanged("Type");
				}
			}
		}
		public int Count { get { return _values.Count; } }
		public Aggregate Aggregate { get; set; }
		public bool IsAggregateGroupNameUsed { get; private set; }
		public ReportColumnSpan ColumnSpan { get; private set; }

		public ReportDataRecord()
			: this(null, ReportDataRecordType.Normal)
		{
		}

		public ReportDataRecord(IEnumerable<object> values)
			: this(values, ReportDataRecordType.Normal)
		{
		}

		public ReportDataRecord(ReportDataRecordType type)
			: this(null, type)
		{
		}

		public ReportDataRecord(IEnumerable<object> values, ReportDataRecordType type)
		{
			if (values != null)
			{
				foreach (var value in values)
				{
					_values.Add(value);
				}
			}
			_type = type;
			Aggregate = Aggregate.Sum;
		}

		/// <summary>
		/// A span is stored only when it is above 1, because ReportColumnSpan reports 1 for unset
		/// indexes.
		/// </summary>
		public void UseAggregateGroupName(int index, int columnSpan)
		{
			this[index] = AggregateGroupColumnValue;
			if (columnSpan > 1)
			{
				if (ColumnSpan == null) ColumnSpan = new ReportColumnSpan();
				ColumnSpan[index] = columnSpan;
			}
			IsAggregateGroupNameUsed = true;
		}

		/// <summary>
		/// With asNumberString, a string that parses as Int32 is left-padded with zeros to six
		/// characters, so "42" becomes "000042". Other values are returned as they are.
		/// </summary>
		public object GetValue(int index, bool asNumberString = false)
		{
			var value = (index >= _values.Count) ? null : _values[index];
			if (asNumberString)
			{
				var stringValue = value as String;
				if (!(stringValue is null) && Int32.TryParse(stringValue, out _))
				{
					return stringValue.PadLeft(6, '0');
				}
			}
			return value;
		}

		/// <summary>
		/// Only decimal, int and long values aggregate, chosen by the runtime type. Average
		/// accumulates as a sum until Average(count) divides it. Enums are stored as their
		/// description, and any other value overwrites the cell.
		/// </summary>
		internal void Increment(int index, object byValue, Aggregate? overridingAggregate = null)
		{
			var aggregate = overridingAggregate ?? Aggregate;
			if (byValue is decimal)
			{
				if ((aggregate == Aggregate.Sum) || (aggregate == Aggregate.Average)) Sum(index, (decimal)byValue);
				else if (aggregate == Aggregate.Minimum) Minimum(index, (decimal)byValue);
				else if (aggregate == Aggregate.Maximum) Maximum(index, (decimal)byValue);
			}
			else if (byValue is int)
			{
				if ((aggregate == Aggregate.Sum) || (aggregate == Aggregate.Average)) Sum(index, (int)byValue);
				else if (aggregate == Aggregate.Minimum) Minimum(index, (int)byValue);
				else if (aggregate == Aggregate.Maximum) Maximum(index, (int)byValue);
			}
			else if (byValue is long)
			{
				if ((aggregate == Aggregate.Sum) || (aggregate == Aggregate.Average)) Sum(index, (long)byValue);
				else if (aggregate == Aggregate.Minimum) Minimum(index, (long)byValue);
				else if (aggregate == Aggregate.Maximum) Maximum(index, (long)byValue);
			}
			else if (byValue is Enum)
			{
				this[index] = ((Enum)byValue).GetDescription();
			}
			else
			{
				this[index] = byValue;
			}
		}

		/// <summary>
		/// Sets the cell to the value when isSet, else increments it as Increment(index, value, aggregate).
		/// </summary>
		internal void Increment(int index, object byValue, bool isSet, Aggregate? overridingAggregate)
		{
			if (isSet) Set(index, byValue);
			else Increment(index, byValue, overridingAggregate);
		}

		internal void Set(int index, object withValue)
		{
			if (withValue is Enum)
			{
				this[index] = ((Enum)withValue).GetDescription();
			}
			else
			{
				this[index] = withValue;
			}
		}

		/// <summary>
		/// An empty cell starts at zero of the matching type. A cell already holding another type
		/// is silently left unchanged.
		/// </summary>
		private void Sum(int index, int byValue)
		{
			if (this[index] == null) this[index] = 0;
			if (this[index].GetType() != typeof(int)) return;
			this[index] = (int)this[index] + byValue;
		}

		private void Sum(int index, long byValue)
		{
			if (this[index] == null) this[index] = 0L;
			if (this[index].GetType() != typeof(long)) return;
			this[index] = (long)this[index] + byValue;
		}

		private void Sum(int index, decimal byValue)
		{
			if (this[index] == null) this[index] = 0M;
			if (this[index].GetType() != typeof(decimal)) return;
			this[index] = (decimal)this[index] + byValue;
		}

		/// <summary>
		/// Seeded with MaxValue so the first value always replaces it.
		/// </summary>
		private void Minimum(int index, int value)
		{
			if (this[index] == null) this[index] = Int32.MaxValue;
			if (this[index].GetType() != typeof(int)) return;
			this[index] = Math.Min((int)this[index], value);
		}

		private void Minimum(int index, long value)
		{
			if (this[index] == null) this[index] = Int64.MaxValue;
			if (this[index].GetType() != typeof(long)) return;
			this[index] = Math.Min((long)this[index], value);
		}

		private void Minimum(int index, decimal value)
		{
			if (this[index] == null) this[index] = Decimal.MaxValue;
			if (this[index].GetType() != typeof(decimal)) return;
			this[index] = Math.Min((decimal)this[index], value);
		}

		/// <summary>
		/// Seeded with zero, so a column of only negative values reports 0.
		/// </summary>
		private void Maximum(int index, int value)
		{
			if (this[index] == null) this[index] = 0;
			if (this[index].GetType() != typeof(int)) return;
			this[index] = Math.Max((int)this[index], value);
		}

		private void Maximum(int index, long value)
		{
			if (this[index] == null) this[index] = 0L;
			if (this[index].GetType() != typeof(long)) return;
			this[index] = Math.Max((long)this[index], value);
		}

		private void Maximum(int index, decimal value)
		{
			if (this[index] == null) this[index] = 0M;
			if (this[index].GetType() != typeof(decimal)) return;
			this[index] = Math.Max((decimal)this[index], value);
		}

		/// <summary>
		/// Divides every decimal and int cell by count, and int cells become decimal: 7 over 2
		/// gives 3.5. Long and other cells are untouched. A count of zero gives 0.
		/// </summary>
		internal void Average(int count)
		{
			for (int i = 0; i < this.Count; i++)
			{
				if (this[i] is decimal) this[i] = (count == 0) ? 0 : (decimal)this[i] / (decimal)count;
				else if (this[i] is int) this[i] = (count == 0) ? 0 : (decimal)((int)this[i]) / (decimal)count;
			}
		}
	}
}
