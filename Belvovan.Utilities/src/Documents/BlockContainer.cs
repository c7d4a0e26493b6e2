/*
 * Holds an ordered list of child blocks, keeps each child's Parent pointing back at the container,
 * and writes the children out as XML, HTML, XAML or plain text. Children arrive through the
 * constructors, Add, AddRange, Insert or Parse, and each of these paths drops nulls. Removal
 * clears the child's Parent and empties any nested container. On output the XML form always wraps
 * the children in a tag, HTML and XAML wrap them only when a class name or styles are set, and
 * text never does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Belvovan.Utilities.Documents
{
    [XmlNodeName("BC")]
    public class BlockContainer : Block, IContainer
    {
        /// <summary>
        /// Kept in insertion order; the add and insert methods set Parent on each block they put
        /// here.
        /// </summary>
        protected List<Block> Blocks = new List<Block>();

        public BlockContainer()
        {
        }

        public BlockContainer(Block block)
            : this(new[] { block })
        {
        }

        public BlockContainer(params Block[] blocks)
            : this((IEnumerable<Block>)blocks)
        {
        }

        /// <summary>
        /// A null sequence gives an empty container; null items are filtered here and again inside
        /// AddRange.
        /// </summary>
        public BlockContainer(IEnumerable<Block> blocks)
        {
            if (blocks != null)
                AddRange(blocks.Where(e => e != null));
        }


        /// <summary>
        /// Hides the base method so fluent calls keep the BlockContainer type; the cast throws
        /// unless the base returns a BlockContainer.
        /// </summary>
        public new BlockContainer WithStyles(string declarations)
        {
            return (BlockContainer)base.WithStyles(declarations);
        }

        public new BlockContainer WithStyles(Dictionary<string, string> styles)
        {
            return (BlockContainer)base.WithStyles(styles);
        }

        public new BlockContainer WithStyles(Dictionary<Style, string> styles)
        {
            return (BlockContainer)base.WithStyles(styles);
        }

        public new BlockContainer WithClass(string name)
        {
            return (BlockContainer)base.WithClass(name);
        }

        public void Add(Block block)
        {
            AddRange(new[] { block });
        }

        public void AddRange(params Block[] blocks)
        {
            AddRange((IEnumerable<Block>)blocks);
        }

        public void AddRange(IEnumerable<Block> blocks)
        {
            foreach (var block in blocks)
            {
                if (block != null)
                {
                    Blocks.Add(block);
                    block.Parent = this;
                }
            }
        }

        /// <summary>
        /// Clamps the index into 0..Count, so -3 becomes 0, and 10 on a two-block list becomes 2,
        /// which appends. A null block is ignored.
        /// </summary>
        public void Insert(int index, Block block)
        {
            if (block == null) return;
            Blocks.Insert(Math.Max(0, Math.Min(index, Blocks.Count)), block);
            block.Parent = this;
        }

        /// <summary>
        /// Unlike Insert, the index is not clamped, so an out-of-range index throws from the list
        /// indexer. A removed container is emptied, which also detaches all of its descendants.
        /// </summary>
        public void RemoveAt(int index)
        {
            Blocks[index].Parent = null;

            if (Blocks[index] is IContainer container)
                container.Clear();

            Blocks.RemoveAt(index);
        }

        /// <summary>
        /// Detaches every child and recursively empties nested containers, so a whole subtree is
        /// released in one call.
        /// </summary>
        public virtual void Clear()
        {
            foreach (var block in Blocks.ToList()) // Use ToList() to create a new list since the actual list is being modified
            {
                block.Parent = null;

                if (block is IContainer container)
                    container.Clear();

                Blocks.Remove(block);
            }
        }


        internal override string HtmlTagName
        {
            get
            {
                return "div";
            }
        }

        internal override string XamlTagName
        {
            get
            {
                return "Section";
            }
        }


        /// <summary>
        /// Always writes the start and end tags, even with no class or styles; IndentAfter and
        /// OutdentBefore place the children one level deeper.
        /// </summary>
        internal override void WriteAsXml(FlowDocumentStringBuilder sb)
        {
            WriteXmlStartTag(sb, AppendAction.IndentAfter);

            foreach (var block in Blocks)
            {
                block.WriteAsXml(sb);
            }

            WriteXmlEndTag(sb, AppendAction.LineBreak | AppendAction.OutdentBefore);
        }

        internal override void WriteAsHtml(FlowDocumentStringBuilder sb)
        {
            // With no class and no styles the tag is skipped, and the children are written
            // directly at the current indent.
            var wroteTag = !String.IsNullOrEmpty(this.ClassName) || this.HasStyles();

            if (wroteTag)
            {
                WriteHtmlStartTag(sb, AppendAction.IndentAfter);
            }

            foreach (var block in Blocks)
            {
                block.WriteAsHtml(sb);
            }

            if (wroteTag)
            {
                WriteHtmlEndTag(sb, AppendAction.LineBreak | AppendAction.OutdentBefore);
            }
        }

        internal override void WriteAsXaml(FlowDocumentStringBuilder sb)
        {
            // Same rule as HTML: a Section is written only when a class name or styles are
            // present.
            var wroteTag = !String.IsNullOrEmpty(this.ClassName) || this.HasStyles();

            if (wroteTag)
            {
                WriteXamlStartTag(sb, AppendAction.IndentAfter);
            }

            foreach (var block in Blocks)
            {
                block.WriteAsXaml(sb);
            }

            if (wroteTag)
            {
                WriteXamlEndTag(sb, AppendAction.LineBreak | AppendAction.OutdentBefore);
            }
        }

        /// <summary>
        /// Text output has no wrapper; each child writes its own text in order.
        /// </summary>
        internal override void WriteAsText(FlowDocumentStringBuilder sb)
        {
            foreach (var block in Blocks)
            {
                block.WriteAsText(sb);
            }
        }


        /// <summary>
        /// Validation runs before anything is built; then the class name, styles and child blocks
        /// are read, in that order.
        /// </summary>
        internal new static BlockContainer Parse(XmlElement xe)
        {
            StyleSet.ValidateBeforeParse(xe, typeof(BlockContainer));

            var blockContainer = new BlockContainer();

            ParseClassName(blockContainer, xe);
            ParseStyles(blockContainer, xe);
            ParseBlocks(blockContainer, xe);

            return blockContainer;
        }

        protected static void ParseBlocks(BlockContainer container, XmlElement xeBlockContainer)
        {
            foreach (var xe in xeBlockContainer.ChildNodes.OfType<XmlElement>())
            {
                // Element names containing a dot are not treated as child blocks and are skipped.
                // Every other element must be a known block type, or Block.Parse throws and the
                // whole parse fails.
                if (xe.Name.IndexOf('.') > -1)
                    continue;

                container.Add(Block.Parse(xe));
            }
        }
    }
}
