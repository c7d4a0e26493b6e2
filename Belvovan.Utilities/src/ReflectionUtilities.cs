using System;
using System.Reflection;

namespace Belvovan.Utilities
{
	public static class ReflectionUtilities
	{
		/// <summary>
		/// Sets the public instance property of that name (any case). A value of another type is
		/// converted to the property's type (or its underlying type when nullable) first.
		/// </summary>
		public static void SetValue(object obj, string propertyName, object value)
		{
			var propertyInfo = obj.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
			if (propertyInfo == null)
			{
				throw new MissingMemberException(obj.GetType().Name, propertyName);
			}
			var type = Nullable.GetUnderlyingType(propertyInfo.PropertyType) ?? propertyInfo.PropertyType;
			if (value != null && !type.IsInstanceOfType(value))
			{
				value = type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type);
			}
			propertyInfo.SetValue(obj, value, null);
		}

		public static bool HasAttribute<T>(MemberInfo memberInfo) where T : Attribute
		{
			return memberInfo.IsDefined(typeof(T), true);
		}
	}
}
