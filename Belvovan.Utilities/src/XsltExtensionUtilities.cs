namespace Belvovan.Utilities
{
	/// <summary>
	/// Extension object bound to the "urn:Utilities" namespace of an XSLT stylesheet; the stylesheet
	/// calls its public methods. No stylesheet in the project calls any, so it holds none.
	/// </summary>
	public class XsltExtensionUtilities
	{
	}
}
