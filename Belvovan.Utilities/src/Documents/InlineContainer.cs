using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Belvovan.Utilities.Documents
{
    /// <summary>
    /// Written to and read from XML under the element name "IC"; HTML and XAML use a span instead,
    /// and only when the container has styles.
    /// </summary>
    [XmlNodeName("IC")]
    public class InlineContainer : Block, IContainer
    {
        /// <summary>
        /// Gets the collection of <see cref="Inline"/> which belongs to the inline container.
        /// </summary>
        public List<Inline> Inlines { get; } = [];

        public InlineContainer() : base()
        {
        }

        public InlineContainer(Inline inline) : this([inline])
        {
        }

        public InlineContainer(params Inline[] inlines) : this(inlines as IEnumerable<Inline>)
        {
        }

        /// <summary>
        /// Null entries are dropped here and a null sequence leaves the container empty. AddRange
        /// itself adds every entry it is given.
        /// </summary>
        public InlineContainer(IEnumerable<Inline>? inlines) : base()
        {
            if (inlines != null)
            {
                AddRange(inlines.Where(e => e != null));
            }
        }

        /// <summary>
        /// Applies one or more <paramref name="declarations"/> within the element. <para />
        /// For more information about the <paramref name="declarations"/> format check out <see cref="StyleSet"/>.
        /// </summary>
        /// <param name="declarations"></param>
        /// <returns></returns>
        public new InlineContainer WithStyles(string declarations) => (InlineContainer)base.WithStyles(declarations);

        /// <summary>
        /// Applies one or more <paramref name="styles"/> within the element.
        /// </summary>
        /// <param name="styles"></param>
        /// <returns></returns>
        public new InlineContainer WithStyles(Dictionary<string, string> styles) => (InlineContainer)base.WithStyles(styles);

        /// <summary>
        /// Applies one or more <paramref name="styles"/> within the element.
        /// </summary>
        /// <param name="styles"></param>
        /// <returns></returns>
        public new InlineContainer WithStyles(Dictionary<Style, string> styles) => (InlineContainer)base.WithStyles(styles);

        /// <summary>
        /// Applies an existing CSS style class <paramref name="name"/> to the element.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public new InlineContainer WithClass(string name) => (InlineContainer)base.WithClass(name);

        /// <summary>
        /// Adds text as inline.
        /// </summary>
        /// <param name="text"></param>
        public void Add(string text) => Add(new Inline(text));

        /// <summary>
        /// Adds a <see cref="Documents.Inline"/> instance to the element.
        /// </summary>
        /// <param name="inline"></param>
        public void Add(Inline inline) => AddRange(inline);

        /// <summary>
        /// Adds a collection of <see cref="Documents.Inline"/> instances to the element.
        /// </summary>
        /// <param name="inlines"></param>
        public void AddRange(params Inline[] inlines) => AddRange(inlines as IEnumerable<Inline>);

        /// <summary>
        /// Adds a collection of <see cref="Documents.Inline"/> instances to the element.
        /// </summary>
        /// <param name="inlines"></param>
        public void AddRange(IEnumerable<Inline> inlines)
        {
            // Each inline is re-parented to this container. Only Parent is set, so any earlier
            // container still lists the inline.
            foreach (var inline in inlines)
            {
                Inlines.Add(inline);
                inline.Parent = this;
            }
        }

        /// <summary>
        /// Clears the collection of <see cref="Documents.Inline"/>.
        /// </summary>
        public void Clear()
        {
            // Iterates a copy because removing from Inlines inside a foreach over it would throw
            // InvalidOperationException. Parent is cleared so removed inlines no longer point back
            // here.
            foreach (var inline in Inlines.ToList())
            {
                inline.Parent = null;
                Inlines.Remove(inline);
            }
        }

        internal override string HtmlTagName => "span";

        internal override string XamlTagName => "Span";

        internal override void WriteAsXml(FlowDocumentStringBuilder sb)
        {
            // XML always writes the element, with or without styles, so Parse can rebuild the same
            // container.
            WriteXmlStartTag(sb, AppendAction.IndentAfter);
            foreach (var inline in Inlines)
            {
                inline.WriteAsXml(sb);
            }
            WriteXmlEndTag(sb, AppendAction.LineBreak | AppendAction.OutdentBefore);
        }

        internal override void WriteAsHtml(FlowDocumentStringBuilder sb)
        {
            // without direct styles the span is skipped
            if (HasStyles())
            { 
                WriteHtmlStartTag(sb, AppendAction.None);
            }
            foreach (var inline in Inlines)
            {
                inline.WriteAsHtml(sb);
            }
            // Must test the same condition as the start tag so the opening and closing tags stay
            // balanced.
            if (HasStyles())
            { 
                WriteHtmlEndTag(sb, AppendAction.None);
            }
        }

        internal override void WriteAsXaml(FlowDocumentStringBuilder sb)
        {
            // without direct styles the span is skipped
            if (HasStyles())
            { 
                WriteXamlStartTag(sb, AppendAction.None);
            }
            foreach (var inline in Inlines)
            {
                inline.WriteAsXaml(sb);
            }
            if (HasStyles())
            { 
                WriteXamlEndTag(sb, AppendAction.None);
            }
        }

        /// <summary>
        /// Plain text carries no markup, so only the inline text is written, with no separator
        /// between inlines.
        /// </summary>
        internal override void WriteAsText(FlowDocumentStringBuilder sb)
        {
            foreach (var inline in Inlines)
            {
                inline.WriteAsText(sb);
            }
        }

        // IC

        internal static InlineContainer Parse(XmlElement xe)
        {
            // Validate first, then class and styles, then children, which get this container as
            // Parent as they are added.
            ValidateBeforeParse(xe, typeof(InlineContainer));
            var ic = new InlineContainer();
            ParseClassName(ic, xe);
            ParseStyles(ic, xe);
            ParseInlines(ic, xe);
            return ic;
        }

        protected static void ParseInlines(InlineContainer container, XmlElement xeInlineContainer)
        {
            // Every child element is parsed as an inline whatever its name; text nodes directly
            // under the container are skipped. Paragraph.Parse reuses this.
            foreach (var xee in xeInlineContainer.ChildNodes.OfType<XmlElement>())
            {
                container.Add(Inline.Parse(xee));
            }
        }
    }
}
