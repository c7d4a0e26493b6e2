using System;

namespace Belvovan.Utilities
{
	/// <summary>
	/// Compares boxed values: numbers of different types compare by value, anything else through
	/// IComparable or Equals.
	/// </summary>
	public static class ObjectUtilities
	{
		/// <summary>
		/// The value, or the fallback when it is null (e.g. a dash for a missing figure).
		/// </summary>
		public static object IfNull(this object value, object fallback)
		{
			return value ?? fallback;
		}

		/// <summary>
		/// The value formatted by the selector, or the fallback when it is null.
		/// </summary>
		public static object IfNull(this object value, Func<object, object> selector, object fallback)
		{
			return value == null ? fallback : selector(value);
		}

		/// <summary>
		/// The object itself when it passes the test, otherwise null.
		/// </summary>
		public static T UseIf<T>(this T obj, Func<T, bool> predicate) where T : class
		{
			return obj != null && predicate(obj) ? obj : null;
		}

		public static bool IsEqual(object a, object b)
		{
			if (a == null || b == null) return a == null && b == null;
			if (a.Equals(b)) return true;
			return Compare(a, b) == 0;
		}

		public static bool IsGreaterThan(object a, object b)
		{
			return Compare(a, b) > 0;
		}

		public static bool IsGreaterThanOrEqual(object a, object b)
		{
			return Compare(a, b) >= 0;
		}

		public static bool IsLessThan(object a, object b)
		{
			return Compare(a, b) < 0;
		}

		public static bool IsLessThanOrEqual(object a, object b)
		{
			return Compare(a, b) <= 0;
		}

		/// <summary>
		/// Null sorts first; values that cannot be compared give null, which every test above
		/// reads as false.
		/// </summary>
		private static int? Compare(object a, object b)
		{
			if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
			if (a.GetType().IsNumericType() && b.GetType().IsNumericType())
			{
				return Convert.ToDecimal(a).CompareTo(Convert.ToDecimal(b));
			}
			if (a is IComparable comparable)
			{
				try
				{
					return comparable.CompareTo(a.GetType() == b.GetType() ? b : Convert.ChangeType(b, a.GetType()));
				}
				catch (InvalidCastException)
				{
				}
				catch (FormatException)
				{
				}
				catch (ArgumentException)
				{
				}
			}
			return null;
		}

		public static bool IsNumericType(this Type type)
		{
			type = Nullable.GetUnderlyingType(type) ?? type;
			if (type.IsEnum) return false;
			switch (Type.GetTypeCode(type))
			{
				case TypeCode.Byte:
				case TypeCode.SByte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64:
				case TypeCode.UInt64:
				case TypeCode.Single:
				case TypeCode.Double:
				case TypeCode.Decimal:
					return true;
			}
			return false;
		}
	}
}
