/*
 * Specialises a style class for one content type T. It takes T's tag and node names from a fresh T
 * instance whenever one is needed, and adds the XML, HTML and XAML details that depend on T.
 */
using System;
using System.Linq;

namespace Belvovan.Utilities.Documents
{
    public class Class<T> : Class where T : Content
    {
        internal Class() : base()
        {
        }

        public Class(string declarations)
            : this(null, declarations, false)
        {
        }

        public Class(string name, string declarations, bool isHtmlTag = false)
            : base(name, declarations, isHtmlTag)
        {
        }

        protected override string XamlType
        {
            get
            {
                // Activator.CreateInstance<T> needs a public parameterless constructor on T, and a
                // new instance is made on every read.
                return Activator.CreateInstance<T>().XamlTagName;
            }
        }

        internal override void WriteXmlAttributes(FlowDocumentStringBuilder sb)
        {
            base.WriteXmlAttributes(sb);

            sb.Append(" ForType=\"" + Activator.CreateInstance<T>().GetXmlNodeName(false) + "\"", AppendAction.None);
        }

        internal override void WriteAsHtml(FlowDocumentStringBuilder sb)
        {
            // Unless the class is itself an HTML tag, T's tag name is written before the base
            // output, for example div for BlockContainer.
            if (!this.IsHtmlTag)
            {
                sb.Append(Activator.CreateInstance<T>().HtmlTagName, AppendAction.None);
            }

            base.WriteAsHtml(sb);
        }

        internal override void WriteXamlAttributes(FlowDocumentStringBuilder sb)
        {
            base.WriteXamlAttributes(sb);

            // Unnamed classes never get BasedOn, so the unnamed class for T is the root that named
            // classes point to.
            if (!String.IsNullOrEmpty(Name))
            {
                // A named class is based on the unnamed class for the same type, if there is one
                if (Document.Classes.Any(e => e is Class<T> && String.IsNullOrEmpty(e.Name)))
                {
                    sb.Append(" BasedOn=\"{StaticResource {x:Type " + XamlType + "}}\"", AppendAction.None);
                }
            }
        }

        internal override void WriteAdditionalXamlSetters(FlowDocumentStringBuilder sb)
        {
            base.WriteAdditionalXamlSetters(sb);

            if (typeof(T) == typeof(Paragraph))
            {
                sb.Append("<Setter Property=\"LineStackingStrategy\" Value=\"BlockLineHeight\" />", AppendAction.LineBreak);
            }
        }
    }
}
