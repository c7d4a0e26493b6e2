using System;
using System.Xml;

namespace Belvovan.Utilities
{
	/// <summary>
	/// Writes SOAP envelopes.
	/// </summary>
	public static class SOAPClient
	{
		/// <summary>
		/// A SOAP 1.2 envelope (with the xsi and xsd prefixes declared) whose Header and Body
		/// elements are written by the given actions; no Header element when header is null.
		/// </summary>
		public static string SOAPEnvelope_1_2(Action<XmlWriter> header, Action<XmlWriter> body)
		{
			const string soap = "http://www.w3.org/2003/05/soap-envelope";
			using (var stringWriter = new Utf8StringWriter())
			{
				using (XmlWriter xw = XmlWriter.Create(stringWriter))
				{
					xw.WriteStartElement("soap12", "Envelope", soap);
					xw.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
					xw.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
					if (header != null)
					{
						xw.WriteStartElement("Header", soap);
						header(xw);
						xw.WriteEndElement();
					}
					xw.WriteStartElement("Body", soap);
					body(xw);
					xw.WriteEndElement();
					xw.WriteEndElement();
				}
				return stringWriter.ToString();
			}
		}
	}
}
