using System.Linq;
using System.Reflection;

namespace Belvovan.BrightPay.Cloud.Common
{
    public static class ReflectionUtility
    {
        // gets string value of property with propName from object o
        public static string GetStringValue(object o, string propName)
        {
            string propValue = null;
            // Returns null when no public property has this name; a non-string value throws on the
            // cast.
            PropertyInfo prop = o.GetType().GetProperty(propName); 
            if (prop != null)
                propValue = (string)prop.GetValue(o, null);        
            return propValue;    
        }

    }
}
