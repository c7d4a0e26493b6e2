/*
 * Resolves XML element and attribute names for serialisation. It returns the CLR name normally, or
 * the XmlNodeNameAttribute short name when abbreviation is requested.
 */
using System;
using System.Linq;

namespace Belvovan.Utilities.Documents
{
    public class XmlSerialisable
    {
        internal virtual string GetXmlNodeName(bool useAbbreviation)
        {
            return GetXmlNodeName(GetType(), useAbbreviation);
        }

        internal static string GetXmlNodeName(Type type, bool useAbbreviation)
        {
            if (!useAbbreviation)
            {
                return type.Name;
            }

            // Only attributes declared on the type itself count, so a subclass without its own
            // attribute falls back to its type name.
            var xmlNodeNameAttribute = type.GetCustomAttributes(typeof(XmlNodeNameAttribute), false).FirstOrDefault() as XmlNodeNameAttribute;
            var name = xmlNodeNameAttribute?.Name;
            if (name == null)
            {
                if (!type.IsGenericType)
                {
                    return type.Name;
                }

                // A generic type without the attribute drops its arity suffix. For example,
                // "List`1" becomes "List".
                name = type.Name.Split('`')[0];
            }

            return name;
        }

        internal static string GetXmlNodeName(System.Reflection.PropertyInfo propertyInfo, bool useAbbreviation)
        {
            if (!useAbbreviation)
            {
                return propertyInfo.Name;
            }

            var xmlNodeNameAttribute = propertyInfo.GetCustomAttributes(typeof(XmlNodeNameAttribute), false).FirstOrDefault() as XmlNodeNameAttribute;
            // A property without the attribute keeps its own name, even in abbreviated output.
            return xmlNodeNameAttribute?.Name ?? propertyInfo.Name;
        }
    }
}
