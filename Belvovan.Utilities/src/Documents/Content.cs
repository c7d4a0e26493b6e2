/*
 * Base behaviour shared by every content node, for XML, HTML and XAML output. The Document getter
 * finds the node's owning FlowDocument by walking Block and Inline parent links, and caches it.
 * The tag writers emit a start tag with the class name and style attributes, and a matching end
 * tag. In HTML the tag name can be replaced by the class name when the document holds a Class
 * flagged as an HTML tag. That choice is kept in a field until the end tag is written, so start
 * and end tags must be written in pairs, start first. ParseClassName reads the class name back
 * under either its full or its abbreviated attribute name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Xml;

namespace Belvovan.Utilities.Documents
{
   /// <summary>Abstract class representing base behaviour for a content element.</summary>
   public abstract class Content : StyleSet
   {
      /// <summary>
      /// Owning document found by the Document getter; once set, it is returned without walking the
      /// parents again.
      /// </summary>
      private FlowDocument _document;
      /// <summary>
      /// Tag name picked by WriteHtmlStartTag, so that WriteHtmlEndTag closes the same tag. Null
      /// means HtmlTagName is used, and WriteHtmlEndTag sets it back to null.
      /// </summary>
      private string _overridingHtmlTagName;

      #region Abstract properties

      internal abstract string HtmlTagName { get; }
      internal abstract string XamlTagName { get; }

      #endregion

      #region Public properties

      /// <summary>
      /// Gets or sets the name to be used for referencing a matching <see cref="Class"/>.
      /// </summary>
      [XmlNodeName("C")]
      public string ClassName { get; set; }

      #endregion

      #region Internal properties

      /// <summary>
      /// Climbs from this node through Block.Parent or Inline.Parent until it reaches a
      /// FlowDocument, and a FlowDocument returns itself. A null parent, or a node that is neither
      /// Block nor Inline, ends the walk with null. A null result is not cached, so a later call
      /// walks again, for example after the node has been attached.
      /// </summary>
      internal FlowDocument Document
      {
         get
         {
            if (this._document != null) return this._document;
            Content node = this;
            while (node != null)
            {
               // The assignment caches the document, and the same value is returned.
               if (node is FlowDocument document) return this._document = document;
               if (node is Block block) node = block.Parent;
               else if (node is Inline inline) node = inline.Parent;
               else node = null;
            }
            return null;
         }
      }

      #endregion

      #region Fluent setters

      /// <summary>
      /// Sets <see cref="ClassName"/>.
      /// </summary>
      /// <param name="name">The name to be used for referencing a matching class.</param>
      public Content WithClass(string name)
      {
         this.ClassName = name;
         return this;
      }

      #endregion

      #region Methods - Internal

      #region Writing

      #region Attributes

      /// <summary>
      /// The attribute name is what XmlSerialisable.GetXmlNodeName gives for ClassName, which
      /// depends on sb.IsAbbreviationEnabled. An empty class name writes nothing.
      /// </summary>
      internal void WriteClassNameAsXmlAttribute(FlowDocumentStringBuilder sb)
      {
         if (string.IsNullOrEmpty(this.ClassName)) return;
         sb.Append($" {XmlSerialisable.GetXmlNodeName(this.GetType().GetProperty(nameof(ClassName)), sb.IsAbbreviationEnabled)}=\"{this.ClassName}\"", AppendAction.None);
      }
      internal void WriteClassNameAsHtmlAttribute(FlowDocumentStringBuilder sb)
      {
         if (string.IsNullOrEmpty(this.ClassName)) return;
         sb.Append($" class=\"{WebUtility.HtmlEncode(this.ClassName)}\"", AppendAction.None);
      }
      internal void WriteClassNameAsXamlAttribute(FlowDocumentStringBuilder sb)
      {
         if (string.IsNullOrEmpty(this.ClassName)) return;
         // Points at the Style resource whose x:Key equals the class name; Class.WriteAsXaml
         // writes those keys inside the document's resources.
         sb.Append($" Style=\"{{StaticResource {this.ClassName}}}\"", AppendAction.None);
      }

      #endregion

      #region Writing tags

      internal virtual void WriteXmlStartTag(FlowDocumentStringBuilder sb, AppendAction appendAction = AppendAction.IndentAfter)
      {
         this.WriteXmlStartTag(sb, null, appendAction);
      }

      internal virtual void WriteXmlStartTag(FlowDocumentStringBuilder sb, Dictionary<string, string> attributes, AppendAction appendAction = AppendAction.IndentAfter)
      {
         this.WriteXmlStartTag(sb, this.GetType(), attributes, appendAction);
      }

      /// <summary>
      /// The type argument picks the tag name, so a caller can write another type's tag. Attributes
      /// with null or empty values are left out and the rest are XML-escaped. FlowDocument relies
      /// on this by passing null for IsRepeatTableHeaders when it is false.
      /// </summary>
      internal virtual void WriteXmlStartTag(FlowDocumentStringBuilder sb, Type type, Dictionary<string, string> attributes, AppendAction appendAction = AppendAction.IndentAfter)
      {
         sb.Append($"<{XmlSerialisable.GetXmlNodeName(type, sb.IsAbbreviationEnabled)}", AppendAction.None);
         this.WriteClassNameAsXmlAttribute(sb);
         this.WriteStylesAsXmlAttribute(sb);
         if (attributes != null)
         {
            foreach (var name in attributes.Keys)
            {
               if (!string.IsNullOrEmpty(attributes[name])) sb.Append($" {name}=\"{StringUtilities.ToXmlString(attributes[name])}\"", AppendAction.None);
            }
         }
         sb.Append(">", appendAction);
      }

      internal virtual void WriteXmlEndTag(FlowDocumentStringBuilder sb, AppendAction appendAction = AppendAction.LineBreak | AppendAction.OutdentBefore)
      {
         this.WriteXmlEndTag(sb, this.GetType(), appendAction);
      }

      internal virtual void WriteXmlEndTag(FlowDocumentStringBuilder sb, Type type, AppendAction appendAction = AppendAction.LineBreak | AppendAction.OutdentBefore)
      {
         sb.Append($"</{XmlSerialisable.GetXmlNodeName(type, sb.IsAbbreviationEnabled)}>", appendAction);
      }

      /// <summary>
      /// Example: ClassName "pre", and the document holds a Class named "PRE" with IsHtmlTag true.
      /// The name match ignores case, so this writes &lt;pre ...&gt; instead of HtmlTagName.
      /// Without an owning document or a matching class, HtmlTagName is kept.
      /// </summary>
      internal virtual void WriteHtmlStartTag(FlowDocumentStringBuilder sb, AppendAction appendAction = AppendAction.IndentAfter)
      {
         // ClassName may override HtmlTagName (e.g. for replacing Paragraph tag with
         // pre, div, etc. HTML tag; or to just change the appearance of an HTML tag
         // like strong, em, etc. by using ClassName as an equivalent of CSS id)
         if (!string.IsNullOrEmpty(this.ClassName)
            && (this.Document?.Classes?.FirstOrDefault(e => string.Equals(e.Name, this.ClassName, StringComparison.OrdinalIgnoreCase))?.IsHtmlTag ?? false))
            this._overridingHtmlTagName = this.ClassName;
         sb.Append($"<{this._overridingHtmlTagName ?? this.HtmlTagName}", AppendAction.None);
         // With a tag override the class attribute is dropped, because Class.WriteAsHtml selects
         // such a class by the bare tag name.
         if (this._overridingHtmlTagName == null)
            this.WriteClassNameAsHtmlAttribute(sb);
         this.WriteStylesAsHtmlAttribute(sb);
         sb.Append(">", appendAction);
      }

      internal virtual void WriteHtmlEndTag(FlowDocumentStringBuilder sb, AppendAction appendAction = AppendAction.LineBreak | AppendAction.OutdentBefore)
      {
         sb.Append($"</{this._overridingHtmlTagName ?? this.HtmlTagName}>", appendAction);
         // The reset makes the next render of this node decide its tag name afresh.
         this._overridingHtmlTagName = null;
      }

      internal virtual void WriteXamlStartTag(FlowDocumentStringBuilder sb, AppendAction appendAction = AppendAction.IndentAfter)
      {
         sb.Append($"<{this.XamlTagName}", AppendAction.None);
         this.WriteXamlStartTagAttributes(sb);
         sb.Append(">", appendAction);
      }

      /// <summary>
      /// Overridable list of the attributes that go between the tag name and '&gt;'. It passes null
      /// as the font resolver to WriteStylesAsXamlAttributes.
      /// </summary>
      internal virtual void WriteXamlStartTagAttributes(FlowDocumentStringBuilder sb)
      {
         this.WriteClassNameAsXamlAttribute(sb);
         this.WriteStylesAsXamlAttributes(sb, null);
      }

      internal virtual void WriteXamlEndTag(FlowDocumentStringBuilder sb, AppendAction appendAction = AppendAction.LineBreak | AppendAction.OutdentBefore)
      {
         sb.Append($"</{this.XamlTagName}>", appendAction);
      }

      #endregion

      #endregion

      #region Parsing

      protected static void ParseClassName(Content content, XmlElement xeContent)
      {
         // The XPath union matches either the full or the abbreviated attribute name, so both
         // forms of XML read back. Only the first match is used, and if neither is present
         // ClassName is left unchanged.
         if (xeContent.SelectSingleNode($"@{nameof(ClassName)}|@{XmlSerialisable.GetXmlNodeName(typeof(Content).GetProperty(nameof(ClassName)), true)}") is XmlAttribute xaClassName)
            content.ClassName = xaClassName.Value;
      }

      #endregion

      #region Rendering methods

      /// <summary>Write content as XML.</summary>
      /// <param name="sb">String builder wrapper to write to.</param>
      internal abstract void WriteAsXml(FlowDocumentStringBuilder sb);

      /// <summary>Write content as HTML.</summary>
      /// <param name="sb">String builder wrapper to write to.</param>
      internal abstract void WriteAsHtml(FlowDocumentStringBuilder sb);

      /// <summary>Write content as XAML.</summary>
      /// <param name="sb">String builder wrapper to write to.</param>
      internal abstract void WriteAsXaml(FlowDocumentStringBuilder sb);

      /// <summary>Write content as (plain) text.</summary>
      /// <param name="sb">String builder wrapper to write to.</param>
      internal abstract void WriteAsText(FlowDocumentStringBuilder sb);

      #endregion

      #endregion
   }
}
