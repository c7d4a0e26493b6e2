namespace Belvovan.Utilities
{
	/// <summary>
	/// An IWithAttributes whose attributes hold sign-in details (credentials and tokens) of a web
	/// service.
	/// </summary>
	public interface IWithAttributesProtected : IWithAttributes
	{
	}
}
