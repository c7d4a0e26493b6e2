using System;
using System.Reflection;

namespace Belvovan.Utilities
{
	public static class DynamicUtilities
	{
		/// <summary>
		/// Sets a member by name: through SetMember on a DynamicObjectWithKnownMemberTypes,
		/// otherwise through the public instance property of that name.
		/// </summary>
		public static void SetMember(object target, string name, object value)
		{
			var dynamicObject = target as DynamicObjectWithKnownMemberTypes;
			if (dynamicObject != null)
			{
				dynamicObject.SetMember(name, value);
				return;
			}
			var propertyInfo = target.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
			if (propertyInfo == null)
			{
				throw new MissingMemberException(target.GetType().Name, name);
			}
			propertyInfo.SetValue(target, value, null);
		}
	}
}
