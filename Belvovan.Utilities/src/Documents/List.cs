using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Belvovan.Utilities.Documents
{
    /// <summary>
    /// Bulleted list, "L" in XML. OrderedList reuses all of this and changes only the HTML tag and
    /// the XAML marker.
    /// </summary>
    [XmlNodeName("L")]
    public class List : Block, IContainer
    {
        /// <summary>
        /// Gets the collection of list items assigned.
        /// </summary>
        protected List<ListItem> Items = [];

        public List() : base()
        {
        }

        public List(ListItem item) : this([item])
        {
        }

        public List(params string[] items) : this(items as IEnumerable<string>)
        {
        }

        /// <summary>
        /// Each string becomes one ListItem; a null sequence yields an empty list.
        /// </summary>
        public List(IEnumerable<string>? items) : this(items?.Select(e => new ListItem(e)))
        {
        }

        public List(params ListItem[] items) : this(items as IEnumerable<ListItem>)
        {
        }

        public List(IEnumerable<ListItem>? items) : base()
        {
            if (items != null)
            {
                // Null items are dropped here only; AddRange adds whatever it is given.
                AddRange(items.Where(e => e != null));
            }
        }

        /// <summary>
        /// Applies one or more <paramref name="declarations"/> within the element. <para />
        /// For more information about the <paramref name="declarations"/> format check out <see cref="StyleSet"/>.
        /// </summary>
        /// <param name="declarations"></param>
        /// <returns></returns>
        public new List WithStyles(string declarations) => (List)base.WithStyles(declarations);

        /// <summary>
        /// Applies one or more <paramref name="styles"/> within the element.
        /// </summary>
        /// <param name="styles"></param>
        /// <returns></returns>
        public new List WithStyles(Dictionary<string, string> styles) => (List)base.WithStyles(styles);

        /// <summary>
        /// Applies one or more <paramref name="styles"/> within the element.
        /// </summary>
        /// <param name="styles"></param>
        /// <returns></returns>
        public new List WithStyles(Dictionary<Style, string> styles) => (List)base.WithStyles(styles);

        /// <summary>
        /// Applies an existing CSS style class <paramref name="name"/> to the element.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public new List WithClass(string name) => (List)base.WithClass(name);

        /// <summary>
        /// Adds a <see cref="ListItem"/> to the list.
        /// </summary>
        /// <param name="item"></param>
        public void Add(ListItem item) => AddRange(item);

        /// <summary>
        /// Adds a collection of <see cref="ListItem"/> to the list.
        /// </summary>
        /// <param name="items"></param>
        public void AddRange(params ListItem[] items) => AddRange(items as IEnumerable<ListItem>);

        /// <summary>
        /// Adds a collection of <see cref="ListItem"/> to the list.
        /// </summary>
        /// <param name="items"></param>
        public void AddRange(IEnumerable<ListItem> items)
        {
            foreach (var item in items)
            {
                Items.Add(item);
                item.Parent = this;
            }
        }

        /// <summary>
        /// Clears the entire list of <see cref="ListItem"/>.
        /// </summary>
        public void Clear()
        {
            // Works on a copy because Items changes inside the loop. Each item's own Clear is also
            // called, unlike InlineContainer.Clear, which leaves removed inlines intact.
            foreach (var item in Items.ToList())
            {
                item.Parent = null;
                item.Clear();
                Items.Remove(item);
            }
        }

        /// <summary>
        /// OrderedList overrides this with "ol". XamlTagName is shared, so in XAML the numbering
        /// comes from a MarkerStyle attribute.
        /// </summary>
        internal override string HtmlTagName => "ul";

        internal override string XamlTagName => "List";

        internal override void WriteAsXml(FlowDocumentStringBuilder sb)
        {
            WriteXmlStartTag(sb, AppendAction.IndentAfter);
            foreach (var item in Items)
            {
                item.WriteAsXml(sb);
            }
            WriteXmlEndTag(sb, AppendAction.LineBreak | AppendAction.OutdentBefore);
        }

        internal override void WriteAsHtml(FlowDocumentStringBuilder sb)
        {
            WriteHtmlStartTag(sb, AppendAction.IndentAfter);
            foreach (var item in Items)
            {
                item.WriteAsHtml(sb);
            }
            WriteHtmlEndTag(sb, AppendAction.LineBreak | AppendAction.OutdentBefore);
        }

        internal override void WriteAsXaml(FlowDocumentStringBuilder sb)
        {
            WriteXamlStartTag(sb, AppendAction.IndentAfter);
            foreach (var item in Items)
            {
                item.WriteAsXaml(sb);
            }
            WriteXamlEndTag(sb, AppendAction.LineBreak | AppendAction.OutdentBefore);
        }

        internal override void WriteAsText(FlowDocumentStringBuilder sb)
        {
            // Breaks the line only when something was written before, so output that starts with a
            // list has no leading empty line. Each item adds its own line break per block.
            if (sb.Length > 0)
            {
                sb.AppendLine();
            }
            foreach (var item in Items)
            {
                item.WriteAsText(sb);
            }
        }

        // L

        internal static List Parse(XmlElement xe)
        {
            ValidateBeforeParse(xe, typeof(List));
            var list = new List();
            ParseClassName(list, xe);
            ParseStyles(list, xe);
            ParseListItems(list, xe);
            return list;
        }

        protected static void ParseListItems(List list, XmlElement xeList)
        {
            // Names come from the ListItem XmlNodeName attribute plus the literal "ListItem". The
            // XPath union selects only matching direct children, so other child elements are
            // ignored.
            var node = typeof(ListItem).GetCustomAttributes(typeof(XmlNodeNameAttribute), false).FirstOrDefault() as XmlNodeNameAttribute;
            var xNodes = xeList.SelectNodes("ListItem|" + node?.Name);
            foreach (var xee in xNodes.OfType<XmlElement>())
            {
                list.Add(ListItem.Parse(xee));
            }
        }
    }
}
