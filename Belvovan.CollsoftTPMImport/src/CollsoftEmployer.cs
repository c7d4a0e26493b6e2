/*
 * Pairs a GUID string with a name; the constructor stores both as given, and both stay settable
 * afterwards.
 */
using System;
using System.Xml.XPath;

namespace Belvovan.CollsoftTPMImport
{
    class CollsoftEmployer
    {
        public string Guid { get; set; }
        public string Name { get; set; }

        public CollsoftEmployer(string guid, string name)
        {
            Guid = guid;
            Name = name;
        }
    }

}
