using System;

namespace Belvovan.Utilities.Documents
{
	/// <summary>
	/// The XML element name a document class is written under, when it differs from the class name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, Inherited = false)]
	public class XmlNodeNameAttribute : Attribute
	{
		public string Name { get; private set; }

		public XmlNodeNameAttribute(string name)
		{
			Name = name;
		}
	}
}
