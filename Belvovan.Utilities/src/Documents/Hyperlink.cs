/*
 * Inline link that renders its text with Url as an href in HTML and as NavigateUri in XAML. In XML
 * the URL is an attribute named from the Url property, abbreviated or not. In plain text it is
 * written as "text [url]". Parse reads the URL under either attribute name, then the class name,
 * styles and text.
 */
using System.Collections.Generic;
using System.Net;
using System.Xml;

namespace Belvovan.Utilities.Documents
{
   /// <summary>
   /// Represents a hyperlink to <see cref="Url"/> containing text from its own <see cref="Inline.Text"/>.
   /// </summary>
   [XmlNodeName("H")]
   public class Hyperlink : Inline
   {
      /// <summary>Gets or sets the URL to link to when clicked.</summary>
      [XmlNodeName("U")]
      public string Url { get; set; }

      #region Constructors

      public Hyperlink() { }

      /// <summary>
      /// Initialises a new <see cref="Hyperlink"/>.
      /// </summary>
      /// <param name="text">The text to be displayed.</param>
      /// <param name="url">The URL to link to when clicked.</param>
      public Hyperlink(string text, string url)
      {
         this.Text = text;
         this.Url = url;
      }

      #endregion

      #region Fluent setters

      public new Hyperlink WithStyles(string declarations)
         => (Hyperlink)base.WithStyles(declarations);

      public new Hyperlink WithStyles(Dictionary<string, string> styles)
         => (Hyperlink)base.WithStyles(styles);

      public new Hyperlink WithStyles(Dictionary<Style, string> styles)
         => (Hyperlink)base.WithStyles(styles);

      public new Hyperlink WithClass(string name)
         => (Hyperlink)base.WithClass(name);

      #endregion

      #region Methods - Internal

      #region Rendering properties

      internal override string HtmlTagName => "a";
      internal override string XamlTagName => nameof(Hyperlink);

      #endregion
      #region Writing

      /// <summary>
      /// Dictionary.Add throws if a key with the same name is already present. The key is the full
      /// or abbreviated property name, chosen by useAbbreviation.
      /// </summary>
      internal override void SetXmlAttributes(Dictionary<string,string> attributes, bool useAbbreviation)
      {
         attributes.Add(XmlSerialisable.GetXmlNodeName(this.GetType().GetProperty(nameof(Url)), useAbbreviation), Url);
      }

      internal override void WriteHtmlAttributes(FlowDocumentStringBuilder sb)
      {
         sb.Append(" href=\"", AppendAction.None);
         // HTML-encoding keeps quotes in the URL from closing the href attribute.
         sb.Append(WebUtility.HtmlEncode(this.Url), AppendAction.None);
         sb.Append("\"", AppendAction.None);
      }

      internal override void WriteXamlAttributes(FlowDocumentStringBuilder sb)
      {
         sb.Append(" NavigateUri=\"", AppendAction.None);
         // Escaped with StringUtilities.ToXmlString, because the value sits inside a quoted XAML
         // attribute.
         sb.Append(StringUtilities.ToXmlString(this.Url), AppendAction.None);
         sb.Append("\"", AppendAction.None);
      }

      internal override void WriteAsText(FlowDocumentStringBuilder sb)
      {
         // Example: Text "Home" and Url "/index" give "Home [/index]". A null Url gives "Home []".
         sb.Append($"{this.Text} [{this.Url}]", AppendAction.None);
      }

      #endregion
      #region Parsing

      internal static Inline Parse(XmlElement xe)
      {
         ValidateBeforeParse(xe, typeof(Hyperlink));

         var hyperlink = new Hyperlink();
         // Accepts the full or the abbreviated attribute name, and Url stays null when neither is
         // present.
         if (xe.SelectSingleNode($"@{nameof(Url)}|@{XmlSerialisable.GetXmlNodeName(typeof(Hyperlink).GetProperty(nameof(Url)), true)}") is XmlAttribute xaUrl) hyperlink.Url = xaUrl.Value;
         ParseClassName(hyperlink, xe);
         ParseStyles(hyperlink, xe);
         ParseText(hyperlink, xe);
         return hyperlink;
      }

      #endregion

      #endregion
   }
}
