using System.Collections.Generic;

namespace Belvovan.Utilities
{
	/// <summary>
	/// Sign-in details for a web service, kept in a store's attributes as a dictionary under
	/// AuthAttributeName, so that they are saved with the store.
	/// </summary>
	public abstract class AuthClient
	{
		protected AuthClient(IWithAttributes store)
		{
			Store = store;
		}

		public IWithAttributes Store { get; }

		public virtual string AuthAttributeName => GetType().Name;

		protected object GetValue(string key)
		{
			var values = Store.GetAttribute(AuthAttributeName) as Dictionary<string, object>;
			object value = null;
			values?.TryGetValue(key, out value);
			return value;
		}

		protected void SetValues(Dictionary<string, object> keysAndValues)
		{
			var values = Store.GetAttribute(AuthAttributeName) as Dictionary<string, object> ?? new Dictionary<string, object>();
			foreach (var pair in keysAndValues)
			{
				values[pair.Key] = pair.Value;
			}
			Store.SetAttributes(new Dictionary<string, object> { [AuthAttributeName] = values });
		}
	}

	/// <summary>
	/// A user name and password the service takes with each request.
	/// </summary>
	public abstract class CredentialsAuthClient : AuthClient
	{
		protected CredentialsAuthClient(IWithAttributes store) : base(store)
		{
		}

		public string UserName => GetValue(nameof(UserName)) as string;

		public string Password => GetValue(nameof(Password)) as string;

		public void SaveCredentials(string userName, string password)
		{
			SetValues(new Dictionary<string, object> { [nameof(UserName)] = userName, [nameof(Password)] = password });
		}
	}

	/// <summary>
	/// Keys or tokens the service issued, and the option (such as the region) of the service's API
	/// they are for.
	/// </summary>
	public abstract class TokenAuthClient : AuthClient
	{
		protected TokenAuthClient(IWithAttributes store) : base(store)
		{
		}

		public object TargetApiOption
		{
			get { return GetValue(nameof(TargetApiOption)); }
			set { SetValues(new Dictionary<string, object> { [nameof(TargetApiOption)] = value }); }
		}
	}
}
