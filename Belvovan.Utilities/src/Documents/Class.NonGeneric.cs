using System;
using System.Linq;
using System.Reflection;

namespace Belvovan.Utilities.Documents
{
   /// <summary>
   /// Style rule that content elements reference by ClassName. When IsHtmlTag is set, the HTML
   /// output uses Name as a tag selector instead of a class selector.
   /// </summary>
   public class Class : StyleSet
   {
      /// <summary>
      /// Gets or sets the name to be referenced by formatting classes.
      /// </summary>
      public string Name { get; set; }
      /// <summary>
      /// Gets or sets whether or not <see cref="Name"/> is an HTML tag.
      /// <para/>Only applies to classes of type <see cref="Class{T}"/> requiring to replace tags.
      /// </summary>
      public bool IsHtmlTag { get; set; }

      #region Internal properties

      internal FlowDocument Document { get; set; }

      #endregion

      #region Constructors

      /// <summary>
      /// Used by Parse, which creates the instance first and then fills it from the element's
      /// attributes.
      /// </summary>
      internal Class() { }

      /// <summary>
      /// Initialises a new <see cref="Class"/>.
      /// </summary>
      /// <param name="name">The name to be referenced by formatting classes.</param>
      /// <param name="declarations">The CSS-style declarations to be set.</param>
      /// <param name="isHtmlTag">Whether or not <paramref name="name"/> is an HTML tag.
      /// <para/>Only applies to classes of type <see cref="Class{T}"/> requiring to replace tags.</param>
      public Class(string name, string declarations, bool isHtmlTag = false)
      {
         Name = name;
         IsHtmlTag = isHtmlTag;
         SetStyles(declarations);
      }

      #endregion

      #region Rendering methods

      /// <summary>Gets the type name to be used in XAML.</summary>
      protected virtual string XamlType => "TextElement";

      internal virtual void WriteAsXml(FlowDocumentStringBuilder sb)
      {
         sb.Append($"<{nameof(Class)}", AppendAction.None);
         WriteXmlAttributes(sb);
         if (!string.IsNullOrEmpty(Name)) sb.Append($" {nameof(Name)}=\"{Name}\"", AppendAction.None);
         if (IsHtmlTag) sb.Append($" {nameof(IsHtmlTag)}=\"{bool.TrueString}\"", AppendAction.None);
         WriteStylesAsXmlAttribute(sb);
         sb.Append(" />", AppendAction.LineBreak);
      }

      internal virtual void WriteAsHtml(FlowDocumentStringBuilder sb)
      {
         if (!string.IsNullOrEmpty(Name))
            // Select by the HTML tag itself, else by CSS class name
            sb.Append(IsHtmlTag ? Name : "." + Name, AppendAction.None);
         sb.Append(" {", AppendAction.None);
         WriteStylesAsInlineCss(sb);
         sb.Append("}", AppendAction.LineBreak);
         // Applies only when the class has a name and page-break-before is enabled. The value is
         // compared to "True" case-insensitively.
         if (!string.IsNullOrEmpty(Name)
            && Styles.Any(e => e.Key == Style.PageBreakBeforeEnabled && string.Equals(e.Value, bool.TrueString, StringComparison.OrdinalIgnoreCase)))
         {
            // Only the first element of this class avoids the break before it. Later ones keep the
            // break when printed.
            sb.Append($"{(IsHtmlTag ? Name : "." + Name)}:first-of-type {{page-break-before:avoid;}}", AppendAction.LineBreak);
            // Screens ignore page breaks, so later elements get a top margin to stand in for the
            // break.
            sb.Append($"@media screen {{ {(IsHtmlTag ? Name : "." + Name)}:not(:first-of-type) {{margin-top:50px;}} }}", AppendAction.LineBreak);
         }
      }

      internal virtual void WriteAsXaml(FlowDocumentStringBuilder sb, System.Collections.Generic.Dictionary<string, string> xamlFontResolver)
      {
         sb.Append("<Style", AppendAction.None);
         // Without a name no x:Key is written, which makes the WPF style implicit for its
         // TargetType.
         if (!string.IsNullOrEmpty(Name)) sb.Append($" x:Key=\"{Name}\"", AppendAction.None);
         sb.Append($" TargetType=\"{{x:Type {XamlType}}}\"", AppendAction.None);
         WriteXamlAttributes(sb);
         sb.Append(">", AppendAction.IndentAfter);
         WriteStylesAsXamlSetters(sb, xamlFontResolver);
         WriteAdditionalXamlSetters(sb);
         sb.Append("</Style>", AppendAction.LineBreak | AppendAction.OutdentBefore);
      }

      internal virtual void WriteXmlAttributes(FlowDocumentStringBuilder sb) { }

      internal virtual void WriteXamlAttributes(FlowDocumentStringBuilder sb) { }

      internal virtual void WriteAdditionalXamlSetters(FlowDocumentStringBuilder sb) { }

      #endregion

      #region Parsing methods

      internal static Class Parse(System.Xml.XmlElement xe)
      {
         ValidateBeforeParse(xe, typeof(Class));

         Class c;
         if (xe.HasAttribute("ForType"))
         {
            // Builds the type name by swapping ".Class" for "." plus the ForType value. For
            // example, "Paragraph" becomes Belvovan.Utilities.Documents.Paragraph, looked up only
            // in this assembly.
            var type = Assembly.GetExecutingAssembly().GetType(typeof(Class).FullName.Replace(".Class", "." + xe.GetAttribute("ForType")));
            if (type == null)
            {
               throw new Exception($"'{xe.GetAttribute("ForType")}' is not a valid type and so cannot be used for @ForType.");
            }
            // The true argument lets Activator use a non-public parameterless constructor.
            c = (Class)Activator.CreateInstance(typeof(Class<>).MakeGenericType(type), true);
         }
         else
         {
            c = new Class();
         }

         if (xe.HasAttribute(nameof(Name))) c.Name = xe.GetAttribute(nameof(Name));
         if (xe.HasAttribute(nameof(IsHtmlTag)))
         {
            // Only "True" or "False" in any casing parse. Any other value throws instead of
            // falling back to false.
            if (!bool.TryParse(xe.GetAttribute(nameof(IsHtmlTag)), out var isHtmlTag))
            {
               throw new Exception($"'{xe.GetAttribute(nameof(IsHtmlTag))}' is not a valid value for @{nameof(IsHtmlTag)}.");
            }
            c.IsHtmlTag = isHtmlTag;
         }
         ParseStyles(c, xe);

         return c;
      }

      #endregion
   }
}
