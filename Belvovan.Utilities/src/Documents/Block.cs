/*
 * Chooses which block type to build from an XML element by matching the element name against each
 * type's long name or its XmlNodeName attribute, then hands the element to that type's own Parse.
 * The parsed block records its enclosing container through Parent, which the container's add and
 * insert methods set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Belvovan.Utilities.Documents
{
    public abstract class Block : Content
    {
        /// <summary>
        /// Set by BlockContainer when a block is added or inserted, and reset to null when it is
        /// removed or cleared; the internal setter keeps outside code from changing it.
        /// </summary>
        public Block Parent { get; internal set; }

        /// <summary>
        /// Tests the candidate types in a fixed order and returns the first match. Both checks
        /// ignore case, so "bc", "BC" and "BlockContainer" all select BlockContainer. Where a type
        /// has no XmlNodeName attribute, the ?. yields null and String.Equals against null is
        /// false, so only the long name can match.
        /// </summary>
        internal static Block Parse(XmlElement xe)
        {
            if
            (
                String.Equals(xe.Name, "BlockContainer", StringComparison.OrdinalIgnoreCase) ||
                String.Equals(xe.Name, (typeof(BlockContainer).GetCustomAttributes(typeof(XmlNodeNameAttribute), false).FirstOrDefault() as XmlNodeNameAttribute)?.Name, StringComparison.OrdinalIgnoreCase)
            )
            {
                return BlockContainer.Parse(xe);
            }
            else if
            (
                String.Equals(xe.Name, "InlineContainer", StringComparison.OrdinalIgnoreCase) ||
                String.Equals(xe.Name, (typeof(InlineContainer).GetCustomAttributes(typeof(XmlNodeNameAttribute), false).FirstOrDefault() as XmlNodeNameAttribute)?.Name, StringComparison.OrdinalIgnoreCase)
            )
            {
                return InlineContainer.Parse(xe);
            }
            else if
            (
                String.Equals(xe.Name, "Paragraph", StringComparison.OrdinalIgnoreCase) ||
                String.Equals(xe.Name, (typeof(Paragraph).GetCustomAttributes(typeof(XmlNodeNameAttribute), false).FirstOrDefault() as XmlNodeNameAttribute)?.Name, StringComparison.OrdinalIgnoreCase)
            )
            {
                return Paragraph.Parse(xe);
            }
            else if
            (
                String.Equals(xe.Name, "List", StringComparison.OrdinalIgnoreCase) ||
                String.Equals(xe.Name, (typeof(List).GetCustomAttributes(typeof(XmlNodeNameAttribute), false).FirstOrDefault() as XmlNodeNameAttribute)?.Name, StringComparison.OrdinalIgnoreCase)
            )
            {
                return List.Parse(xe);
            }
            else if
            (
                String.Equals(xe.Name, "OrderedList", StringComparison.OrdinalIgnoreCase) ||
                String.Equals(xe.Name, (typeof(OrderedList).GetCustomAttributes(typeof(XmlNodeNameAttribute), false).FirstOrDefault() as XmlNodeNameAttribute)?.Name, StringComparison.OrdinalIgnoreCase)
            )
            {
                return OrderedList.Parse(xe);
            }
            else if
            (
                String.Equals(xe.Name, "Table", StringComparison.OrdinalIgnoreCase) ||
                String.Equals(xe.Name, (typeof(Table).GetCustomAttributes(typeof(XmlNodeNameAttribute), false).FirstOrDefault() as XmlNodeNameAttribute)?.Name, StringComparison.OrdinalIgnoreCase)
            )
            {
                return Table.Parse(xe);
            }
            else
            {
                // Any other name aborts the whole parse; the message names <BlockContainer>
                // whatever the actual parent element was.
                throw new Exception("<" + xe.Name + "> is not a recognised child of <BlockContainer>.");
            }
        }
    }
}
