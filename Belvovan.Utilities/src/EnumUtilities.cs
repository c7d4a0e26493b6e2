using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Belvovan.Utilities
{
	public static class EnumUtilities
	{
		/// <summary>
		/// The text of the member's [Description], else its name.
		/// </summary>
		public static string GetDescription(this Enum value)
		{
			if (value == null) return null;
			var fieldInfo = value.GetType().GetField(value.ToString());
			var attribute = fieldInfo?.GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault() as DescriptionAttribute;
			return attribute != null ? attribute.Description : value.ToString();
		}

		/// <summary>
		/// Each member with its description, in declaration order.
		/// </summary>
		public static List<KeyValuePair<T, string>> GetValuesAndDescriptions<T>() where T : struct
		{
			return Enum.GetValues(typeof(T)).Cast<T>().Select(e => new KeyValuePair<T, string>(e, GetDescription((Enum) (object) e))).ToList();
		}

		public static Dictionary<T, string> GetValuesAndDescriptionsDict<T>() where T : struct
		{
			return GetValuesAndDescriptions<T>().ToDictionary(e => e.Key, e => e.Value);
		}
	}
}
