using System.Collections.Generic;
using System.Xml;

namespace Belvovan.Utilities.Documents
{
    /// <summary>
    /// Numbered list, "OL" in XML. Only the HTML tag and the XAML marker style differ from List;
    /// plain text still uses " - " bullets.
    /// </summary>
    [XmlNodeName("OL")]
    public class OrderedList : List
    {
        public OrderedList() : base()
        {
        }

        public OrderedList(ListItem item) : this([item])
        {
        }

        public OrderedList(params ListItem[] items) : this(items as IEnumerable<ListItem>)
        {
        }

        public OrderedList(IEnumerable<ListItem>? items) : base(items)
        {
        }

        internal override string HtmlTagName => "ol";

        /// <summary>
        /// Applies one or more <paramref name="declarations"/> within the element. <para />
        /// For more information about the <paramref name="declarations"/> format check out <see cref="StyleSet"/>.
        /// </summary>
        /// <param name="declarations"></param>
        /// <returns></returns>
        public new OrderedList WithStyles(string declarations) => (OrderedList)base.WithStyles(declarations);

        /// <summary>
        /// Applies one or more <paramref name="styles"/> within the element.
        /// </summary>
        /// <param name="styles"></param>
        /// <returns></returns>
        public new OrderedList WithStyles(Dictionary<string, string> styles) => (OrderedList)base.WithStyles(styles);

        /// <summary>
        /// Applies one or more <paramref name="styles"/> within the element.
        /// </summary>
        /// <param name="styles"></param>
        /// <returns></returns>
        public new OrderedList WithStyles(Dictionary<Style, string> styles) => (OrderedList)base.WithStyles(styles);

        /// <summary>
        /// Applies an existing CSS style class <paramref name="name"/> to the element.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public new OrderedList WithClass(string name) => (OrderedList)base.WithClass(name);

        internal override void WriteXamlStartTagAttributes(FlowDocumentStringBuilder sb)
        {
            // XAML uses the same List element as the bulleted list, so this attribute alone makes
            // the list numbered. It is written before the base attributes.
            sb.Append(" MarkerStyle=\"Decimal\"", AppendAction.None);
            base.WriteXamlStartTagAttributes(sb);
        }

        // OL

        internal static new List Parse(XmlElement xe)
        {
            // Declared as returning List because it hides the static List.Parse; the instance is
            // always an OrderedList.
            ValidateBeforeParse(xe, typeof(OrderedList));
            var ol = new OrderedList();
            ParseClassName(ol, xe);
            ParseStyles(ol, xe);
            ParseListItems(ol, xe);
            return ol;
        }
    }
}
