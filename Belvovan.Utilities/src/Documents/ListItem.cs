using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Belvovan.Utilities.Documents
{
    [XmlNodeName("LI")]
    public class ListItem : BlockContainer
    {
        public ListItem() : base()
        {
        }

        public ListItem(string text) : this(new Inline(text))
        {
        }

        public ListItem(Inline inline) : this(new Inline[] { inline })
        {
        }

        /// <summary>
        /// All inlines go into one new InlineContainer block, which drops nulls. Every inline Add
        /// or AddRange makes a new block, so Add("a") then Add("b") gives two blocks and, as text,
        /// two " - " lines.
        /// </summary>
        public ListItem(IEnumerable<Inline>? inlines) : base()
        {
            if (inlines != null)
            {
                AddRange(inlines);
            }
        }

        public ListItem(Block block) : this(new Block[] { block })
        {
        }

        /// <summary>
        /// base.AddRange is needed because this class hides AddRange with an inline-only version.
        /// Nulls are dropped.
        /// </summary>
        public ListItem(IEnumerable<Block>? blocks) : base()
        {
            if (blocks != null)
            {
                base.AddRange(blocks.Where(e => e != null));
            }
        }

        /// <summary>
        /// Applies one or more <paramref name="declarations"/> within the element. <para />
        /// For more information about the <paramref name="declarations"/> format check out <see cref="StyleSet"/>.
        /// </summary>
        /// <param name="declarations"></param>
        /// <returns></returns>
        public new ListItem WithStyles(string declarations) => (ListItem)base.WithStyles(declarations);

        /// <summary>
        /// Applies one or more <paramref name="styles"/> within the element.
        /// </summary>
        /// <param name="styles"></param>
        /// <returns></returns>
        public new ListItem WithStyles(Dictionary<string, string> styles) => (ListItem)base.WithStyles(styles);

        /// <summary>
        /// Applies one or more <paramref name="styles"/> within the element.
        /// </summary>
        /// <param name="styles"></param>
        /// <returns></returns>
        public new ListItem WithStyles(Dictionary<Style, string> styles) => (ListItem)base.WithStyles(styles);

        /// <summary>
        /// Applies an existing CSS style class <paramref name="name"/> to the element.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public new ListItem WithClass(string name) => (ListItem)base.WithClass(name);

        /// <summary>
        /// Adds a text as inline.
        /// </summary>
        /// <param name="text"></param>
        public new void Add(string text) => Add(new Inline(text));

        /// <summary>
        /// Adds a <see cref="Documents.Inline"/> instance to the element.
        /// </summary>
        /// <param name="inline"></param>
        public new void Add(Inline inline) => AddRange(inline);

        /// <summary>
        /// Adds a collection of <see cref="Documents.Inline"/> instances to the element.
        /// </summary>
        /// <param name="inlines"></param>
        public new void AddRange(params Inline[] inlines) => AddRange(inlines as IEnumerable<Inline>);

        /// <summary>
        /// Adds a collection of <see cref="Documents.Inline"/> instances to the element.
        /// </summary>
        /// <param name="inlines"></param>
        public new void AddRange(IEnumerable<Inline> inlines) => Add(new InlineContainer(inlines));

        internal override string HtmlTagName => "li";

        internal override string XamlTagName => "ListItem";

        internal override void WriteAsHtml(FlowDocumentStringBuilder sb)
        {
            // <LI> stays on the same line as its content unless the first block is something other than inline text.
            var startsWithBlock = Blocks.Count > 0 && Blocks[0].GetType() != typeof(InlineContainer);

            // The check uses the exact type, so a Paragraph, though a subclass of InlineContainer,
            // counts as a block and moves the content onto its own indented line.
            WriteHtmlStartTag(sb, startsWithBlock ? AppendAction.IndentAfter : AppendAction.None);
            foreach (var block in Blocks)
            {
                block.WriteAsHtml(sb);
            }
            WriteHtmlEndTag(sb, startsWithBlock ? AppendAction.LineBreak | AppendAction.OutdentBefore : AppendAction.LineBreak);
        }

        internal override void WriteAsXaml(FlowDocumentStringBuilder sb)
        {
            WriteXamlStartTag(sb, AppendAction.IndentAfter);
            foreach (var block in Blocks)
            {
                // WPF ListItem content must be blocks, so a bare InlineContainer is wrapped in
                // Paragraph tags and its own styles and class are not written. Because the type
                // match is exact, Paragraph and other blocks write themselves.
                if (block.GetType() == typeof(InlineContainer))
                {
                    sb.Append("<Paragraph>", AppendAction.None);
                    foreach (var inline in ((InlineContainer)block).Inlines)
                    {
                        inline.WriteAsXaml(sb);
                    }
                    sb.Append("</Paragraph>", AppendAction.LineBreak);
                }
                else
                {
                    block.WriteAsXaml(sb);
                }
            }
            WriteXamlEndTag(sb, AppendAction.LineBreak | AppendAction.OutdentBefore);
        }

        internal override void WriteAsText(FlowDocumentStringBuilder sb)
        {
            // Each block starts a new line with " - ". Paragraph skips its blank-line separator
            // under a ListItem so the prefix stays on the same line as its text.
            foreach (var block in Blocks)
            {
                sb.AppendLine();
                sb.Append(" - ", AppendAction.None);
                block.WriteAsText(sb);
            }
        }

        // LI

        internal static ListItem Parse(XmlElement xe)
        {
            ValidateBeforeParse(xe, typeof(ListItem));
            var li = new ListItem();
            ParseClassName(li, xe);
            ParseStyles(li, xe);
            ParseBlocks(li, xe);
            return li;
        }
    }
}
