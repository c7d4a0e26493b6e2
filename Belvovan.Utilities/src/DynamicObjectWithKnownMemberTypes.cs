using System;
using System.Collections.Generic;
using System.Dynamic;

namespace Belvovan.Utilities
{
	/// <summary>
	/// A dynamic object whose members are declared up front with their types, so values read
	/// from text can be converted before they are set.
	/// </summary>
	public class DynamicObjectWithKnownMemberTypes : DynamicObject
	{
		private readonly Dictionary<string, Type> _memberTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
		private readonly Dictionary<string, object> _values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

		public DynamicObjectWithKnownMemberTypes(Dictionary<string, Type> memberTypes)
		{
			foreach (var pair in memberTypes)
			{
				_memberTypes[pair.Key] = pair.Value;
			}
		}

		/// <summary>The declared type of the member; an unknown name throws.</summary>
		public Type GetMemberType(string name)
		{
			Type type;
			if (!_memberTypes.TryGetValue(name, out type))
			{
				throw new ArgumentException($"'{name}' is not a member.", nameof(name));
			}
			return type;
		}

		/// <summary>Sets a declared member; a value not of its type throws.</summary>
		public void SetMember(string name, object value)
		{
			var type = GetMemberType(name);
			if (value == null ? type.IsValueType && Nullable.GetUnderlyingType(type) == null : !type.IsInstanceOfType(value))
			{
				throw new InvalidCastException($"The value is not valid for '{name}'.");
			}
			_values[name] = value;
		}

		public object GetMember(string name)
		{
			GetMemberType(name);
			object value;
			return _values.TryGetValue(name, out value) ? value : null;
		}

		public override IEnumerable<string> GetDynamicMemberNames()
		{
			return _memberTypes.Keys;
		}

		public override bool TryGetMember(GetMemberBinder binder, out object result)
		{
			result = null;
			if (!_memberTypes.ContainsKey(binder.Name)) return false;
			result = GetMember(binder.Name);
			return true;
		}

		public override bool TrySetMember(SetMemberBinder binder, object value)
		{
			if (!_memberTypes.ContainsKey(binder.Name)) return false;
			SetMember(binder.Name, value);
			return true;
		}
	}
}
