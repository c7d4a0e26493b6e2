using System.Collections.Generic;
using System.Xml;

namespace Belvovan.Utilities.Documents
{
    [XmlNodeName("P")]
    public class Paragraph : InlineContainer
    {
        /// <summary>
        /// The cast selects the params overload with a null array, which ends in an empty
        /// paragraph.
        /// </summary>
        public Paragraph() : this(null as Inline[])
        {
        }

        public Paragraph(string text) : this(new Inline(text))
        {
        }

        public Paragraph(Inline inline) : base(inline)
        {
        }

        public Paragraph(params Inline[] inlines) : this(inlines as IEnumerable<Inline>)
        {
        }

        public Paragraph(IEnumerable<Inline>? inlines) : base(inlines)
        {
        }

        /// <summary>
        /// Applies one or more <paramref name="declarations"/> within the element. <para />
        /// For more information about the <paramref name="declarations"/> format check out <see cref="StyleSet"/>.
        /// </summary>
        /// <param name="declarations"></param>
        /// <returns></returns>
        public new Paragraph WithStyles(string declarations) => (Paragraph)base.WithStyles(declarations);

        /// <summary>
        /// Applies one or more <paramref name="styles"/> within the element.
        /// </summary>
        /// <param name="styles"></param>
        /// <returns></returns>
        public new Paragraph WithStyles(Dictionary<string, string> styles) => (Paragraph)base.WithStyles(styles);

        /// <summary>
        /// Applies one or more <paramref name="styles"/> within the element.
        /// </summary>
        /// <param name="styles"></param>
        /// <returns></returns>
        public new Paragraph WithStyles(Dictionary<Style, string> styles) => (Paragraph)base.WithStyles(styles);

        /// <summary>
        /// Applies an existing CSS style class <paramref name="name"/> to the element.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public new Paragraph WithClass(string name) => (Paragraph)base.WithClass(name);

        internal override string HtmlTagName => "p";

        internal override string XamlTagName => "Paragraph";

        internal override void WriteAsHtml(FlowDocumentStringBuilder sb)
        {
            // Unlike InlineContainer, the p tag is always written, styled or not, and the closing
            // tag ends the line.
            WriteHtmlStartTag(sb, AppendAction.None);
            foreach (var inline in Inlines)
            {
                inline.WriteAsHtml(sb);
            }
            WriteHtmlEndTag(sb, AppendAction.LineBreak);
        }

        internal override void WriteAsXaml(FlowDocumentStringBuilder sb)
        {
            WriteXamlStartTag(sb, AppendAction.None);
            foreach (var inline in Inlines)
            {
                inline.WriteAsXaml(sb);
            }
            WriteXamlEndTag(sb, AppendAction.LineBreak);
        }

        internal override void WriteAsText(FlowDocumentStringBuilder sb)
        {
            // Paragraphs are separated by a blank line, except at the start of output and inside a
            // ListItem, which already starts the line with " - ".
            if (sb.Length > 0 &&
                Parent.GetType() != typeof(ListItem))
            {
                sb.AppendLine();
                sb.AppendLine();
            }
            foreach (var inline in Inlines)
            {
                inline.WriteAsText(sb);
            }
        }

        // P

        internal static new Paragraph Parse(XmlElement xe)
        {
            // Statics cannot be overridden, so this hides InlineContainer.Parse. It reuses
            // ParseInlines, so every child element is read as an inline.
            ValidateBeforeParse(xe, typeof(Paragraph));
            var p = new Paragraph();
            ParseClassName(p, xe);
            ParseStyles(p, xe);
            ParseInlines(p, xe);
            return p;
        }
    }
}
