using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Xml;

namespace Belvovan.Utilities.Documents
{
   /// <summary>
   /// Represents a content container for content that can be displayed in a:
   ///   <para>1. XML representation of the content</para>
   ///   <para>2. HTML (web page) viewer using only native html elements and in-line HTML attributes for styling</para>
   ///   <para>3. XAML (WPF) viewer using only native .NET WPF control elements and in-line properties for styling</para>
   ///   <para>4. text viewer using only primitive .NET string</para>
   /// </summary>
   [XmlNodeName("FD")]
   public class FlowDocument : BlockContainer
   {
      #region Public properties

      public string Title { get; set; }
      public bool IsRepeatTableHeaders { get; set; }

      #endregion

      #region Internal properties - Not settable externally

      internal List<Class> Classes = new List<Class>();
      internal List<string> HtmlSpecificCssDeclarations = new List<string>();
      internal Dictionary<string, string> XamlFontResolver = new Dictionary<string, string>();

      #endregion

      #region Constructors

      public FlowDocument() { }

      public FlowDocument(params Block[] blocks)
          : this((IEnumerable<Block>)blocks) { }

      public FlowDocument(IEnumerable<Block> blocks)
         : base(blocks) { }

      #endregion

      #region Fluent setters

      public new FlowDocument WithStyles(string declarations)
         => (FlowDocument)base.WithStyles(declarations);

      public new FlowDocument WithStyles(Dictionary<string, string> styles)
         => (FlowDocument)base.WithStyles(styles);

      public new FlowDocument WithStyles(Dictionary<Style, string> styles)
         => (FlowDocument)base.WithStyles(styles);

      public new FlowDocument WithClass(string name)
         => (FlowDocument)base.WithClass(name);

      #endregion

      #region Methods - Public

      /// <summary>Removes all content from the <see cref="FlowDocument"/>.</summary>
      public override void Clear()
      {
         base.Clear();
         foreach (var c in this.Classes) c.Document = null;
         this.Classes.Clear();
         this.HtmlSpecificCssDeclarations.Clear();
         this.XamlFontResolver.Clear();
      }

      #region Adding or setting Class objects

      /// <summary>Set <see cref="Class"/> objects.</summary>
      /// <param name="classes"><see cref="Class"/> objects to add or set value for.</param>
      public void SetClasses(params Class[] classes)
         => this.SetClasses((IEnumerable<Class>)classes);

      /// <summary>Set <see cref="Class"/> objects.</summary>
      /// <param name="classes"><see cref="Class"/> objects to add or set value for.</param>
      public void SetClasses(IEnumerable<Class> classes)
      {
         if (classes == null) return;
         foreach (var newClass in classes.Where(e => e != null))
         {
            var cssClass = this.Classes.FirstOrDefault(e => e.GetType() == newClass.GetType()
               && ((e.Name == null && newClass.Name == null) || string.Equals(e.Name, newClass.Name, StringComparison.OrdinalIgnoreCase)));
            if (cssClass != null) // If exists, set declarations
            {
               cssClass.SetStyles(newClass.Styles);
            }
            else // If not, add and set
            {
               newClass.Document = this;
               this.Classes.Add(newClass);
            }
         }
      }

      /// <summary>Adds or sets <see cref="Class"/> objects.</summary>
      /// <param name="classes">The classes to add.</param>
      public FlowDocument WithClasses(params Class[] classes)
      {
         SetClasses(classes);
         return this;
      }

      /// <summary>Adds or sets <see cref="Class"/> objects.</summary>
      /// <param name="classes">The classes to add.</param>
      public FlowDocument WithClasses(IEnumerable<Class> classes)
      {
         SetClasses(classes);
         return this;
      }

      #endregion

      #region Formatting-specific property setters

      public FlowDocument WithHtmlSpecificCssDeclarations(IEnumerable<string> cssDeclarations)
      {
         this.AddHtmlSpecificCssDeclarations(cssDeclarations);
         return this;
      }
      public void AddHtmlSpecificCssDeclarations(IEnumerable<string> cssDeclarations)
      {
         this.HtmlSpecificCssDeclarations.AddRange(cssDeclarations);
      }

      public void ResolveXamlFont(string fontName, string path)
      {
         if (string.IsNullOrEmpty(fontName)) return;
         this.XamlFontResolver[fontName] = path;
      }
      public void UnresolveXamlFont(string fontName)
      {
         if (string.IsNullOrEmpty(fontName)) return;
         this.XamlFontResolver.Remove(fontName);
      }

      public FlowDocument WithXamlFontResolver(Dictionary<string,string> xamlFontResolver)
      {
         if (xamlFontResolver != null)
         {
            foreach (var fontName in xamlFontResolver.Keys)
            {
               this.ResolveXamlFont(fontName, xamlFontResolver[fontName]);
            }
         }
         return this;
      }

      #endregion

      #region Get methods

      /// <summary>
      /// Returns the content as XML code.
      /// </summary>
      /// <param name="isIndentationEnabled">Whether or not any indentation is included in the XML code for readability.</param>
      /// <param name="isAbbreviationEnabled">
      /// Whether or not abbreviated tags are used to make XML as token-efficient as possible.
      /// <para/>Longer tag names are retained for all descendents of a <see cref="Class"/> object.
      /// </param>
      public string GetXml(bool isIndentationEnabled = false, bool isAbbreviationEnabled = true)
      {
         var sb = new FlowDocumentStringBuilder(isIndentationEnabled, isAbbreviationEnabled);
         this.WriteAsXml(sb);
         return sb.ToString();
      }
      /// <summary>
      /// Returns the content as XML code.
      /// </summary>
      /// <param name="isIndentationEnabled">Whether or not any indentation is included in the XML code for readability.</param>
      /// <param name="isAbbreviationEnabled">
      /// Whether or not abbreviated tags are used to make XML as token-efficient as possible.
      /// <para/>Longer tag names are retained for all descendents of a <see cref="Class"/> object.
      /// </param>
      public async Task<string> GetXmlAsync(bool isIndentationEnabled = false, bool isAbbreviationEnabled = true)
      {
         return await Task.Run(() => this.GetXml(isIndentationEnabled, isAbbreviationEnabled));
      }

      /// <summary>
      /// Returns the content as HTML code.
      /// </summary>
      /// <param name="isIndentationEnabled">Whether or not any indentation is included in the HTML code for readability.</param>
      public string GetHtml(bool isIndentationEnabled = false)
      {
         var sb = new FlowDocumentStringBuilder(isIndentationEnabled);
         this.WriteAsHtml(sb);
         return sb.ToString();
      }
      /// <summary>
      /// Returns the content as HTML code.
      /// </summary>
      /// <param name="isIndentationEnabled">Whether or not any indentation is included in the HTML code for readability.</param>
      public async Task<string> GetHtmlAsync(bool isIndentationEnabled = false)
      {
         return await Task.Run(() => this.GetHtml(isIndentationEnabled));
      }

      /// <summary>
      /// Returns the content as XAML code.
      /// </summary>
      /// <param name="isIndentationEnabled">Whether or not any indentation is included in the XAML code for readability.</param>
      public string GetXaml(bool isIndentationEnabled = false)
      {
         var sb = new FlowDocumentStringBuilder(isIndentationEnabled);
         this.WriteAsXaml(sb);
         return sb.ToString();
      }
      /// <summary>
      /// Returns the content as XAML code.
      /// </summary>
      /// <param name="isIndentationEnabled">Whether or not any indentation is included in the XAML code for readability.</param>
      public async Task<string> GetXamlAsync(bool isIndentationEnabled = false)
      {
         return await Task.Run(() => this.GetXaml(isIndentationEnabled));
      }

      /// <summary>
      /// Returns the content as plain text.
      /// </summary>
      public string GetPlainText()
      {
         var sb = new FlowDocumentStringBuilder();
         this.WriteAsText(sb);
         return sb.ToString();
      }
      /// <summary>
      /// Returns the content as plain text.
      /// </summary>
      public async Task<string> GetPlainTextAsync()
      {
         return await Task.Run(() => this.GetPlainText());
      }

      #endregion

      #endregion

      #region Methods - Internal

      #region Rendering methods

      internal override string HtmlTagName => "body";
      internal override string XamlTagName => nameof(FlowDocument);

      internal override void WriteAsXml(FlowDocumentStringBuilder sb)
      {
         // Write <FlowDocument>
         sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>", AppendAction.LineBreak);
         this.WriteXmlStartTag(sb, typeof(FlowDocument), new Dictionary<string, string>
            {
               { nameof(Title), this.Title },
               { nameof(IsRepeatTableHeaders), this.IsRepeatTableHeaders ? bool.TrueString : null }
            });
         var xmlClassesName = $"{XmlSerialisable.GetXmlNodeName(typeof(FlowDocument), sb.IsAbbreviationEnabled)}.Classes";
         var xmlHtmlSpecificCssDeclarationsName = $"{XmlSerialisable.GetXmlNodeName(typeof(FlowDocument), sb.IsAbbreviationEnabled)}.HtmlSpecificCssDeclarations";
         var xmlXamlFontResolverName = $"{XmlSerialisable.GetXmlNodeName(typeof(FlowDocument), sb.IsAbbreviationEnabled)}.XamlFontResolver";
         // Write wrapper <FlowDocument.Classes>
         if (this.Classes.Count > 0)
         {
            sb.Append($"<{xmlClassesName}>", AppendAction.IndentAfter);
            foreach (var cssClass in this.Classes) cssClass.WriteAsXml(sb);
            sb.Append($"</{xmlClassesName}>", AppendAction.LineBreak | AppendAction.OutdentBefore);
         }
         // Write wrapper <FlowDocument.HtmlSpecificCssDeclarations>
         if (this.HtmlSpecificCssDeclarations.Count > 0)
         {
            sb.Append($"<{xmlHtmlSpecificCssDeclarationsName}>", AppendAction.IndentAfter);
            foreach (var declaration in this.HtmlSpecificCssDeclarations) sb.Append($"<Value>{StringUtilities.ToXmlString(declaration, XmlEncodeOptions.DoNotEncodeQuotes)}</Value>", AppendAction.LineBreak);
            sb.Append($"</{xmlHtmlSpecificCssDeclarationsName}>", AppendAction.LineBreak | AppendAction.OutdentBefore);
         }
         // Write wrapper <FlowDocument.XamlFontResolver>
         if (this.XamlFontResolver.Count > 0)
         {
            sb.Append($"<{xmlXamlFontResolverName}>", AppendAction.IndentAfter);
            foreach (var fontName in this.XamlFontResolver.Keys) sb.Append($"<XamlFont FontName=\"{StringUtilities.ToXmlString(fontName)}\" Path=\"{StringUtilities.ToXmlString(this.XamlFontResolver[fontName])}\" />", AppendAction.LineBreak);
            sb.Append($"</{xmlXamlFontResolverName}>", AppendAction.LineBreak | AppendAction.OutdentBefore);
         }
         // Write Block objects
         foreach (var block in this.Blocks) block.WriteAsXml(sb);
         // Write </FlowDocument>
         this.WriteXmlEndTag(sb, typeof(FlowDocument));
      }

      internal override void WriteAsHtml(FlowDocumentStringBuilder sb)
      {
         sb.Append("<!DOCTYPE html>", AppendAction.LineBreak);
         sb.Append($"<html>", AppendAction.IndentAfter);
         // Write <head>
         sb.Append($"<head>", AppendAction.IndentAfter);
         // Write <meta charset="UTF-8">
         sb.Append("<meta charset=\"UTF-8\">", AppendAction.LineBreak);
         // Write <title>
         if (!string.IsNullOrEmpty(this.Title)) sb.Append($"<title>{WebUtility.HtmlEncode(this.Title)}</title>", AppendAction.LineBreak);
         // Write <style>
         if (this.Classes.Count > 0)
         {
            sb.Append("<style type=\"text/css\">", AppendAction.IndentAfter);
            foreach (var declaration in this.HtmlSpecificCssDeclarations.Where(e => !string.IsNullOrEmpty(e))) sb.Append(declaration, AppendAction.LineBreak);
            foreach (var cssClass in this.Classes) cssClass.WriteAsHtml(sb);
            sb.Append("</style>", AppendAction.LineBreak | AppendAction.OutdentBefore);
         }
         sb.Append("</head>", AppendAction.LineBreak | AppendAction.OutdentBefore);
         // Write <body> (with optional Class name)
         this.WriteHtmlStartTag(sb);
         // Write Block objects
         foreach (var block in this.Blocks) block.WriteAsHtml(sb);
         // Write </body>
         this.WriteHtmlEndTag(sb);
         sb.Append($"</html>", AppendAction.OutdentBefore);
      }

      internal override void WriteAsXaml(FlowDocumentStringBuilder sb)
      {
         // Write <FlowDocument>
         sb.Append($"<{this.XamlTagName} xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\"", AppendAction.None);
         this.WriteStylesAsXamlAttributes(sb, null);
         sb.Append(">", AppendAction.IndentAfter);
         // Write Class objects
         if (this.Classes.Count > 0)
         {
            sb.Append($"<{this.XamlTagName}.Resources>", AppendAction.IndentAfter);
            foreach (var cssClass in this.Classes)
               cssClass.WriteAsXaml(sb, this.XamlFontResolver);
            sb.Append($"</{this.XamlTagName}.Resources>", AppendAction.LineBreak | AppendAction.OutdentBefore);
         }
         // Write Block objects
         foreach (var block in this.Blocks) block.WriteAsXaml(sb);
         // Write </FlowDocument>
         sb.Append($"</{this.XamlTagName}>", AppendAction.OutdentBefore);
      }

      #endregion

      #endregion

      #region Parsing methods

      public static FlowDocument ParseFile(string fileName)
      {
         var xmlDocument = new XmlDocument { XmlResolver = null };
         xmlDocument.Load(fileName);
         return Parse(xmlDocument.DocumentElement);
      }

      public static FlowDocument Parse(string xml)
      {
         var xmlDocument = new XmlDocument { XmlResolver = null };
         xmlDocument.LoadXml(xml);
         return Parse(xmlDocument.DocumentElement);
      }

      public static FlowDocument Parse(XmlDocument xmlDocument) => Parse(xmlDocument.DocumentElement);

      private static FlowDocument Parse(XmlElement xe)
      {
         ValidateBeforeParse(xe, typeof(FlowDocument));

         var flowDocument = new FlowDocument();
         if (xe.HasAttribute(nameof(Title))) flowDocument.Title = xe.GetAttribute(nameof(Title));
         if (xe.HasAttribute(nameof(IsRepeatTableHeaders))) flowDocument.IsRepeatTableHeaders = bool.Parse(xe.GetAttribute(nameof(IsRepeatTableHeaders)));
         ParseClassName(flowDocument, xe);
         ParseStyles(flowDocument, xe);
         var xeClasses = xe.SelectSingleNode($"{xe.Name}.Classes");
         if (xeClasses != null)
         {
            foreach (XmlElement xeClass in xeClasses.SelectNodes("Class"))
            {
               var c = Class.Parse(xeClass);
               c.Document = flowDocument;
               flowDocument.Classes.Add(c);
            }
         }

         var xeHtmlSpecificCssDeclarations = xe.SelectSingleNode($"{xe.Name}.HtmlSpecificCssDeclarations");
         if (xeHtmlSpecificCssDeclarations != null)
         {
            foreach (XmlElement xeDeclaration in xeHtmlSpecificCssDeclarations.SelectNodes("Value"))
            {
               flowDocument.HtmlSpecificCssDeclarations.Add(xeDeclaration.InnerText);
            }
         }

         var xeXamlFontResolver = xe.SelectSingleNode($"{xe.Name}.XamlFontResolver");
         if (xeXamlFontResolver != null)
         {
            foreach (XmlElement xeFonts in xeXamlFontResolver.SelectNodes("XamlFont"))
            {
               flowDocument.XamlFontResolver[xeFonts.GetAttribute("FontName")] = xeFonts.GetAttribute("Path");
            }
         }
         ParseBlocks(flowDocument, xe);
         return flowDocument;
      }

      #endregion
   }
}
