using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;

namespace Belvovan.Utilities.Documents {
    /// <summary>
    /// Represents a text-level component of a flow document.
    /// </summary>
    [XmlNodeName("I")]
    public class Inline : Content {
        /// <summary>
        /// Set only as a side effect of reading HtmlTagName or XamlTagName. The writers reset it
        /// first, then read the tag, then check it, so that order must be kept.
        /// </summary>
        private bool _isStyleTagged;

        /// <summary>
        /// The element in the object graph that contains this one.
        /// </summary>
        public InlineContainer Parent { get; internal set; }

        /// <summary>
        /// The textual content of this element.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Instantiates a new instance of the <see cref="Inline"/> class.
        /// </summary>
        public Inline()
            : this(null) {
        }

        /// <summary>
        /// Instantiates a new instance of the <see cref="Inline"/> class.
        /// </summary>
        public Inline(string text) {
            Text = text;
        }

        /// <summary>
        /// Adds a set of style/value pairs to the initial collection of 
        /// pairs viewable from the <see cref="Content.Styles"/> property. Return type is
        /// <see cref="Inline"/> to support call chaining.
        /// </summary>
        /// <param name="declarations">
        /// A string containing one or more styles, separated by semicolons, and in the form of
        /// <c>style: value</c>, e.g. "color: red; font-style: italic",
        /// </param>
        public new Inline WithStyles(string declarations) {
            return (Inline)base.WithStyles(declarations);
        }

        /// <summary>
        /// Adds a set of style/value pairs to the initial collection of 
        /// pairs viewable from the <see cref="Content.Styles"/> 
        /// property. Return type is <see cref="Inline"/> to support call
        /// chaining.
        /// </summary>
        /// <param name="styles">
        /// A dictionary of style/value pairs.
        /// </param>
        public new Inline WithStyles(Dictionary<string, string> styles) {
            return (Inline)base.WithStyles(styles);
        }

        /// <summary>
        /// Adds a set of style/value pairs to the initial collection of 
        /// pairs viewable from the <see cref="Content.Styles"/> 
        /// property. Return type is <see cref="Inline"/> to support call
        /// chaining.
        /// </summary>
        /// <param name="styles">
        /// A dictionary of style/value pairs.
        /// </param>
        public new Inline WithStyles(Dictionary<Style, string> styles) {
            return (Inline)base.WithStyles(styles);
        }

        /// <summary>
        /// Adds a class name to the collection viewable from the <see 
        /// cref="Content.Classes"/> collection, and sets its value 
        /// to the <see cref="Content.ClassName"/> property. Return 
        /// type is <see cref="Inline"/> to support call chaining.
        /// </summary>
        public new Inline WithClass(string name) {
            return (Inline)base.WithClass(name);
        }

        internal override string HtmlTagName {
            get {
                // Only an exact single style maps to a tag. Bold plus a colour has a count of 2,
                // so it falls back to "span".
                if (Styles.Count == 1) {
                    var pair = Styles.First();
                    if (pair.Key == Style.FontWeight && string.Equals(pair.Value, "bold", StringComparison.OrdinalIgnoreCase)) {
                        // Tells WriteAsHtml that the tag already expresses the style, so the style
                        // attribute is left out.
                        _isStyleTagged = true;
                        return "b";
                    }
                    if (pair.Key == Style.FontStyle && string.Equals(pair.Value, "italic", StringComparison.OrdinalIgnoreCase)) {
                        _isStyleTagged = true;
                        return "i";
                    }
                }

                return "span";
            }
        }
        internal override string XamlTagName {
            get {
                if (Styles.Count == 1) {
                    var pair = Styles.First();
                    if (pair.Key == Style.FontWeight && string.Equals(pair.Value, "bold", StringComparison.OrdinalIgnoreCase)) {
                        // Same flag as the HTML path, read by WriteAsXaml to leave out the style
                        // attributes.
                        _isStyleTagged = true;
                        return "Bold";
                    }
                    if (pair.Key == Style.FontStyle && string.Equals(pair.Value, "italic", StringComparison.OrdinalIgnoreCase)) {
                        _isStyleTagged = true;
                        return "Italic";
                    }
                }

                return "Run";
            }
        }
        internal override void WriteAsXml(FlowDocumentStringBuilder sb) {
            var attributes = new Dictionary<string, string>();
            SetXmlAttributes(attributes, sb.IsAbbreviationEnabled);

            WriteXmlStartTag(sb, attributes);
            sb.Append(Text == null ? null : Text.ToXmlString(XmlEncodeOptions.DoNotEncodeQuotes));
            WriteXmlEndTag(sb, AppendAction.LineBreak);
        }
        internal virtual void SetXmlAttributes(Dictionary<string, string> attributes, bool useAbbreviation) {
            if (!string.IsNullOrEmpty(Text)) {
                // Leading or trailing spaces, doubled spaces or line breaks may be collapsed by
                // XML readers unless xml:space is preserve. Single inner spaces need no marker.
                if (Text.StartsWith(" ") || Text.EndsWith(" ") || Text.Contains("  ") || Text.Contains(Environment.NewLine)) {
                    attributes.Add("xml:space", "preserve");
                }
            }
        }
        internal override void WriteAsHtml(FlowDocumentStringBuilder sb) {
            // Encoding runs before the line-break swap so the inserted "<br />" is not escaped
            // itself.
            string output = Text == null ? null : WebUtility.HtmlEncode(Text).Replace(Environment.NewLine, "<br />");
            // Reset before the HtmlTagName read below, because a previous write may have left it
            // set.
            _isStyleTagged = false;

            // A plain Inline with no class and no styles is written as bare text. Derived types
            // always get a tag so their own attributes have a place to go.
            if (!string.IsNullOrEmpty(ClassName) || HasStyles() || GetType() != typeof(Inline)) {
                string tag = HtmlTagName;
                sb.Append("<" + tag);
                WriteClassNameAsHtmlAttribute(sb);
                WriteHtmlAttributes(sb);
                // Repeating a bold or italic style already carried by "b" or "i" would duplicate
                // it.
                if (!_isStyleTagged) {
                    WriteStylesAsHtmlAttribute(sb);
                }
                sb.Append(">");
                sb.Append(output);
                sb.Append("</" + tag + ">");
            }
            else {
                sb.Append(output);
            }
        }
        internal virtual void WriteHtmlAttributes(FlowDocumentStringBuilder sb) {
        }
        internal override void WriteAsXaml(FlowDocumentStringBuilder sb) {
            // Text is XML-escaped with quotes left as they are, because it goes into element
            // content and not into an attribute value.
            string output = Text?.ToXmlString(XmlEncodeOptions.DoNotEncodeQuotes);

            var paragraph = Parent as Paragraph;
            // Line breaks become LineBreak elements unless the parent is a Paragraph whose
            // white-space style is "preserve". A non-paragraph or missing parent always converts
            // them.
            if (paragraph == null || !paragraph.HasStyle(Style.WhiteSpace) || !string.Equals(paragraph.Styles[Style.WhiteSpace], "preserve", StringComparison.OrdinalIgnoreCase)) {
                output = output?.Replace(Environment.NewLine, "<LineBreak />");
            }

            // Reset before reading XamlTagName, for the same reason as the HTML path.
            _isStyleTagged = false;
            if (!string.IsNullOrEmpty(ClassName) || HasStyles() || GetType() != typeof(Inline)) {
                string tag = XamlTagName;
                sb.Append("<" + tag);
                WriteClassNameAsXamlAttribute(sb);
                WriteXamlAttributes(sb);
                if (!_isStyleTagged) {
                    WriteStylesAsXamlAttributes(sb);
                }
                sb.Append(">");
                sb.Append(output);
                sb.Append("</" + tag + ">");
            }
            else {
                sb.Append(output);
            }
        }
        internal virtual void WriteXamlAttributes(FlowDocumentStringBuilder sb) {
        }
        internal override void WriteAsText(FlowDocumentStringBuilder sb) {
            sb.Append(Text);
        }

        internal static new Inline Parse(XmlElement xe) {
            // Hyperlinks are recognised by the literal name or by the node name declared on
            // Hyperlink, both compared without regard to case. They are handed off before
            // validation, which checks against the Inline type.
            if (string.Equals(xe.Name, "Hyperlink", StringComparison.OrdinalIgnoreCase) || string.Equals(xe.Name, (typeof(Hyperlink).GetCustomAttributes(typeof(XmlNodeNameAttribute), false).FirstOrDefault() as XmlNodeNameAttribute)?.Name, StringComparison.OrdinalIgnoreCase)) {
                return Hyperlink.Parse(xe);
            }

            // Validation runs before any class, style or text is read.
            StyleSet.ValidateBeforeParse(xe, typeof(Inline));

            var inline = new Inline();
            Content.ParseClassName(inline, xe);
            StyleSet.ParseStyles(inline, xe);
            ParseText(inline, xe);

            return inline;
        }
        protected static void ParseText(Inline inline, XmlElement xeInline) {
            // With no child nodes, Text keeps the null set by the parameterless constructor.
            if (xeInline.ChildNodes.Count == 0) {
                return;
            }

            var sb = new StringBuilder();
            for (int i = 0; i < xeInline.ChildNodes.Count; i++) {
                var node = xeInline.ChildNodes[i];
                // Only text and whitespace nodes are joined. Child elements and comments are
                // ignored, so nested markup loses its text.
                if (node.NodeType == XmlNodeType.Text || node.NodeType == XmlNodeType.SignificantWhitespace || node.NodeType == XmlNodeType.Whitespace) {
                    sb.Append(node.Value);
                }
            }

            // An element whose text nodes are all empty leaves Text null rather than an empty
            // string.
            if (sb.Length > 0) {
                inline.Text = sb.ToString();
            }
        }
    }
}
