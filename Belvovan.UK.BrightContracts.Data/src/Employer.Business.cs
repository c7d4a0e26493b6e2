/*
 * Adds behaviour to the Employer entity: a constructor that fills required defaults, a formatter
 * that joins the name and address lines, and two pairs of calls that wrap a change to the handbook
 * or privacy-policy section definitions. Each Prepare call first reads the Id attributes from the
 * current definition XML into an internal list, then stores the new XML and clears the matching
 * overriding date. The list stays readable by other code in the assembly until the matching Finish
 * call sets it back to null.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Xml;

using Belvovan.UK.BrightContracts.Data;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightContracts.Data
{
    partial class Employer
    {
        public Employer()
            : base()
        {
            // Every new employer starts at version 6 with a fresh identifier in "N" format (32 hex
            // digits, no hyphens), so the non-nullable Guid column is filled before the entity is
            // ever saved.
            DatabaseVersion = 6;
            Guid = System.Guid.NewGuid().ToString("N");
        }

        private long _MostRecentHandbookSectionId = -1; // This should be retrieved after the definition is updated in the database.
        private long _MostRecentPrivacyPolicySectionId = -1; // This should be retrieved after the definition is updated in the database.

        /// <summary>
        /// Get the Employer's name and address as a single field, avoidng empty fields and separating fields with the
        /// supplied delimiter.
        /// </summary>
        /// <param name="fieldDelimiter"></param>
        /// <param name="isNameIncluded">Indicates if the Name should be included.</param>
        /// <returns></returns>
        public string GetNameAndAddress(string fieldDelimiter, bool isNameIncluded)
        {
            // Each non-empty line is prefixed by the delimiter, so when the name is left out the
            // result begins with the delimiter: delimiter ", ", AddressLine1 "1 High St" and
            // Postcode "AB1 2CD" give ", 1 High St, AB1 2CD"; null or empty lines are skipped.
            string nameAndAddress = isNameIncluded ? Name.ToXmlString() : string.Empty;
            if (!string.IsNullOrEmpty(AddressLine1)) { nameAndAddress += fieldDelimiter + AddressLine1.ToXmlString(); }
            if (!string.IsNullOrEmpty(AddressLine2)) { nameAndAddress += fieldDelimiter + AddressLine2.ToXmlString(); }
            if (!string.IsNullOrEmpty(AddressLine3)) { nameAndAddress += fieldDelimiter + AddressLine3.ToXmlString(); }
            if (!string.IsNullOrEmpty(AddressLine4)) { nameAndAddress += fieldDelimiter + AddressLine4.ToXmlString(); }
            if (!string.IsNullOrEmpty(Postcode)) { nameAndAddress += fieldDelimiter + Postcode.ToXmlString(); }
            return nameAndAddress;
        }

        #region HandbookSectionsDefinition and PrivacyPolicySectionsDefinition callers

        internal List<Int32> PreviousHandbookAdminIds { get; private set; }

        public void PrepareHandbookSectionsDefinitionUpdate(string xml)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // The ids are read from the stored definition before it is replaced below; swapping
            // the order would record the new ids instead. Invalid XML throws here, before the
            // definition is touched.
            xmlDoc.LoadXml(HandbookSectionsDefinition);

            PreviousHandbookAdminIds = new List<Int32>();
            foreach (XmlElement element in xmlDoc.SelectNodes("//HandbookSection[@Id]"))
            {
                // A non-integer or out-of-range Id throws here, after the list has been created,
                // so the list may be left partly filled.
                PreviousHandbookAdminIds.Add(Int32.Parse(element.GetAttribute("Id")));
            }

            HandbookSectionsDefinition = xml;
            OverridingHandbookSectionsDefinitionDate = null;
        }

        public void FinishHandbookSectionsDefinitionUpdate()
        {
            PreviousHandbookAdminIds = null;
        }

        internal List<Int32> PreviousPrivacyPolicyAdminIds { get; private set; }

        public void PreparePrivacyPolicySectionsDefinitionUpdate(string xml)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(PrivacyPolicySectionsDefinition);

            PreviousPrivacyPolicyAdminIds = new List<Int32>();
            foreach (XmlElement element in xmlDoc.SelectNodes("//PrivacyPolicySection[@Id]"))
            {
                PreviousPrivacyPolicyAdminIds.Add(Int32.Parse(element.GetAttribute("Id")));
            }

            PrivacyPolicySectionsDefinition = xml;
            OverridingPrivacyPolicySectionsDefinitionDate = null;
        }

        public void FinishPrivacyPolicySectionsDefinitionUpdate()
        {
            PreviousPrivacyPolicyAdminIds = null;
        }

        #endregion
    }
}
