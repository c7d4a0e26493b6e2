/*
 	# public access, anyone can access
	+ protected access, class members and inheritors can access
	~ internal access, only the assembly can access
	- private access, only members of the class can access
	/ protected internal access, either inheritors or within the assembly can access
	** readOnly
	*/
using System.Collections.Generic;
using System.Xml.Xsl;
using System.Xml.XPath;
using Belvovan.BrightPay.Cloud.Client.Async;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;


namespace Belvovan.UK.BrightPay.OSX.Support
{
    public static class Utilities
    {
        #region selectable<T>

        /// <summary>
        /// Wraps every item with the same starting selection; an empty input gives an empty list,
        /// and the items are enumerated once.
        /// </summary>
        public static List<Selectable<T>> MakeSelectable<T>(IEnumerable<T> items, bool isSelected = true)
        {
            var retVal = new List<Selectable<T>>();

            foreach (var item in items)
                retVal.Add(new Selectable<T>(item, isSelected));

            return retVal;
        }

        #endregion
    }
}
