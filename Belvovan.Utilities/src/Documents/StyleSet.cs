/*
 * Holds one element's styles as a dictionary from the Style enum to raw string values, and renders
 * that dictionary as markup. Every setter ends in the enum-keyed SetStyles. Declaration strings
 * are split into pairs first, and string keys are resolved through GetStyle, which cleans CSS-like
 * names, aliases them and caches the result in a static cache shared by all instances. The writers
 * render the same dictionary four ways: as an XML "Styles" attribute, inline CSS, an HTML
 * attribute set or XAML setters/attributes, with names and values converted for each format. The
 * static ParseStyles overload reads the XML attribute back using exact enum names only.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
// ReSharper disable SuggestBaseTypeForParameter
// ReSharper disable IdentifierTypo

namespace Belvovan.Utilities.Documents {

  /// <summary>
  /// <para>Contains a set of element styles to be applied to the <see cref="Block"/>, <see cref="Content"/>,
  /// <see cref="Inline"/> or <see cref="TableCell"/> element. Covers all <see cref="Style"/> enum values.</para></summary>
  public abstract class StyleSet: XmlSerialisable {

    /// <summary>
    /// Cache keys are the raw strings as passed, before cleaning, so "font-size" and "FontSize" get
    /// separate entries that resolve to the same Style.
    /// </summary>
    private static readonly ConcurrentDictionary<string, Style> KeyCache = new ConcurrentDictionary<string, Style>();

    /// <summary>Sets the value of the specified <see cref="Style"/>.</summary>
    public void SetStyle(string style, string value) {
      // The string key is resolved by GetStyle, so an unknown name throws ArgumentException; a
      // null or empty value removes the style instead.
      SetStyles(new Dictionary<string, string> { { style, value } });
    }

    /// <summary>Sets the value of the specified <see cref="Style"/>.</summary>
    public void SetStyle(Style style, string value) {
      SetStyles(new Dictionary<Style, string> { { style, value } });
    }

    /// <summary>Parses the specified value and adds the resulting style/value pairs to the internal style set.</summary>
    public void SetStyles(string styleDeclarations) {
      SetStyles(ParseStyles(styleDeclarations));
    }

    /// <summary>Adds the specified style/value pairs to the internal style set.</summary>
    public void SetStyles(Dictionary<string, string> styles) {
      // ToDictionary throws if two string keys resolve to the same Style, for example "color" and
      // "Foreground" both resolving to Foreground; a null dictionary passes null on, which the
      // next overload ignores.
      SetStyles(styles?.ToDictionary(e => GetStyle(e.Key), e => e.Value));
    }

    /// <summary>Adds the specified style/value pairs to the internal style set.</summary>
    public void SetStyles(Dictionary<Style, string> styles) {
      if (styles == null) return;
      foreach (var pair in styles) {
        // An empty value means "remove", so stored values are never empty when set through here;
        // GetCssValue relies on this when it reads Value[0] for CellSpacing.
        if (string.IsNullOrEmpty(pair.Value)) Styles.Remove(pair.Key);
        else Styles[pair.Key] = pair.Value;
      }
    }

    /// <summary>Removes the specified style from the internal style set.</summary>
    public void RemoveStyle(string style) {
      RemoveStyles(style);
    }

    /// <summary>Removes the specified style from the internal style set.</summary>
    public void RemoveStyle(Style style) {
      RemoveStyles(style);
    }

    /// <summary>Removes the specified styles from the internal style set.</summary>
    public void RemoveStyles(params string[] styles) {
      // ToArray resolves every name before anything is removed, so one unknown name throws and
      // leaves the set untouched.
      RemoveStyles(styles?.Select(GetStyle).ToArray());
    }

    /// <summary>Removes the specified styles from the internal style set.</summary>
    public void RemoveStyles(params Style[] styles) {
      if (styles == null) return;
      foreach (var style in styles) Styles.Remove(style);
    }

    /// <summary>Indicates whether the internal style set contains the specified style.</summary>
    public bool HasStyle(string style) {
      // An unknown name throws here rather than returning false.
      return HasStyle(GetStyle(style));
    }

    /// <summary>Indicates whether the internal style set contains the specified style.</summary>
    public bool HasStyle(Style style) {
      return Styles.ContainsKey(style);
    }

    /// <summary>Indicates whether the internal style set contains any styles.</summary>
    public bool HasStyles() {
      return Styles.Count > 0;
    }

    internal static Dictionary<Style, string> ParseStyles(string styleDeclarations) {
      // Null is returned for no input, which SetStyles treats as a no-op.
      if (string.IsNullOrEmpty(styleDeclarations)) return null;
      var result = new Dictionary<Style, string>();
      var styles = styleDeclarations.Split(';');
      foreach (var style in styles) {
        // A declaration whose value itself holds a colon splits into more than two parts and is
        // skipped. Keys are cleaned by GetStyle, but values keep their spaces:
        // "color:red;font-size: 12" gives Foreground="red" and FontSize=" 12", and a repeated key
        // keeps its last value.
        var keyValuePair = style.Split(':');
        if (keyValuePair.Length == 2 && !string.IsNullOrEmpty(keyValuePair[0])) {
          result[GetStyle(keyValuePair[0])] = keyValuePair[1];
        }
      }
      return result;
    }

    private static Style GetStyle(string key) {
      // Cached keys skip the cleaning and alias steps below.
      if (KeyCache.ContainsKey(key)) return KeyCache[key];
      // Only ASCII letters and digits survive, so "font-size", "font_size" and "Font Size" all
      // become "fontsize", which the case-insensitive TryParse below resolves to FontSize.
      var value = Regex.Replace(key, "[^A-Za-z0-9]", "");
      // CSS property names whose cleaned form differs from the enum name are aliased, for example
      // "background-color" becomes "backgroundcolor" and then Background, and "page-break-after"
      // becomes KeepWithNext.
      if (string.Equals(value, "color", System.StringComparison.OrdinalIgnoreCase)) {
        value = "Foreground";
      } else if (string.Equals(value, "backgroundcolor", System.StringComparison.OrdinalIgnoreCase)) {
        value = "Background";
      } else if (string.Equals(value, "bordercolor", System.StringComparison.OrdinalIgnoreCase)) {
        value = "BorderBrush";
      } else if (string.Equals(value, "borderspacing", System.StringComparison.OrdinalIgnoreCase)) {
        value = "CellSpacing";
      } else if (string.Equals(value, "borderwidth", System.StringComparison.OrdinalIgnoreCase)) {
        value = "BorderThickness";
      } else if (string.Equals(value, "colspan", System.StringComparison.OrdinalIgnoreCase)) {
        value = "ColumnSpan";
      } else if (string.Equals(value, "pagebreakafter", System.StringComparison.OrdinalIgnoreCase)) {
        value = "KeepWithNext";
      } else if (string.Equals(value, "pagebreakbefore", System.StringComparison.OrdinalIgnoreCase)) {
        value = "BreakPageBefore";
      } else if (string.Equals(value, "pagebreakinside", System.StringComparison.OrdinalIgnoreCase)) {
        value = "KeepTogether";
      } else if (string.Equals(value, "textalign", System.StringComparison.OrdinalIgnoreCase)) {
        value = "TextAlignment";
      } else if (string.Equals(value, "textdecoration", System.StringComparison.OrdinalIgnoreCase)) {
        value = "TextDecorations";
      }
      if (System.Enum.TryParse(value, true, out Style result)) {
        // Only keys that resolve are cached, so an invalid key throws again on every call.
        KeyCache.TryAdd(key, result);
        return result;
      }
      // Only keys that parse to no Style reach this point.
      throw new System.ArgumentException($"'{key}' is not a valid style key.", nameof(key));
    }

    /// <summary>Parses the specified value and adds the resulting style/value pairs to the internal style set.
    /// Returns the current style set to support a fluent interface.</summary>
    public StyleSet WithStyles(string declarations) {
      SetStyles(declarations);
      return this;
    }

    /// <summary>Adds the specified style/value pairs to the internal style set.
    /// Returns the current style set to support a fluent interface.</summary>
    public StyleSet WithStyles(Dictionary<string, string> styles) {
      SetStyles(styles);
      return this;
    }

    /// <summary>Adds the specified style/value pairs to the internal style set.
    /// Returns the current style set to support a fluent interface.</summary>
    public StyleSet WithStyles(Dictionary<Style, string> styles) {
      SetStyles(styles);
      return this;
    }

    internal void WriteStylesAsXmlAttribute(FlowDocumentStringBuilder sb) {
      if (!HasStyles()) return;
      // The output looks like Styles="FontSize:12;Foreground:red;", using enum names in the
      // dictionary's enumeration order. Values are XML-escaped, and a value holding ':' is skipped
      // when the static ParseStyles reads it back.
      sb.Append(@" Styles=""", AppendAction.None);
      foreach (var style in Styles.Keys) {
        sb.Append(style.ToString(), AppendAction.None);
        sb.Append(":", AppendAction.None);
        sb.Append(System.Security.SecurityElement.Escape(Styles[style]), AppendAction.None);
        sb.Append(";", AppendAction.None);
      }
      sb.Append(@"""", AppendAction.None);
    }

    internal void WriteStylesAsInlineCss(FlowDocumentStringBuilder sb) {
      // Plain CSS output uses an identity encoder; the HTML attribute path passes HtmlEncode
      // instead.
      WriteStylesAsInlineCss(sb, e => e);
    }

    private void WriteStylesAsInlineCss(FlowDocumentStringBuilder sb, System.Func<string, string> encode) {
      if (!HasStyles()) return;
      foreach (var pair in Styles) {
        // Styles with no CSS name, such as ColumnSpan and RowSpan, are left out here.
        var cssName = GetCssPropertyName(pair.Key);
        if (cssName != null) {
          sb.Append(cssName, AppendAction.None);
          sb.Append(":", AppendAction.None);
          sb.Append(encode(GetCssValue(pair)), AppendAction.None);
          sb.Append(";", AppendAction.None);
        }
      }
      // This is written once, after the loop, when either border colour or width is present,
      // because CSS draws no border while border-style keeps its default of none.
      if (Styles.Any(e => e.Key == Style.BorderBrush || e.Key == Style.BorderThickness)) {
        sb.Append("border-style:solid;", AppendAction.None);
      }
    }

    internal void WriteStylesAsHtmlAttribute(FlowDocumentStringBuilder sb) {
      if (!HasStyles()) return;

      // Column and row spans have no CSS name, so they are written as their own HTML attributes;
      // the dictionary holds at most one entry per key, so First is that entry.
      var start = Styles.Where(e => e.Key == Style.ColumnSpan);
      if (start.Any()) sb.Append(@" colspan=""" + System.Net.WebUtility.HtmlEncode(start.First().Value) + @"""", AppendAction.None);

      var end = Styles.Where(e => e.Key == Style.RowSpan);
      if (end.Any()) sb.Append(@" rowspan=""" + System.Net.WebUtility.HtmlEncode(end.First().Value) + @"""", AppendAction.None);

      // The style attribute is written even when only spans are set, giving style="".
      sb.Append(@" style=""", AppendAction.None);
      WriteStylesAsInlineCss(sb, System.Net.WebUtility.HtmlEncode);
      sb.Append(@"""", AppendAction.None);
    }

    /// <summary>
    /// Each style becomes its own Setter line. The resolver is passed through so FontFamily values
    /// can be swapped for XAML font names.
    /// </summary>
    internal void WriteStylesAsXamlSetters(FlowDocumentStringBuilder sb, Dictionary<string, string> xamlFontResolver) {
      if (!HasStyles()) return;
      foreach (var pair in Styles) {
        sb.Append(@"<Setter Property=""", AppendAction.None);
        sb.Append(GetXamlName(pair.Key), AppendAction.None);
        sb.Append(@""" Value=""", AppendAction.None);
        sb.Append(System.Security.SecurityElement.Escape(GetXamlValue(pair, xamlFontResolver)), AppendAction.None);
        sb.Append(@""" />", AppendAction.LineBreak);
      }
    }

    internal void WriteStylesAsXamlAttributes(FlowDocumentStringBuilder sb, Dictionary<string, string> xamlFontResolver = null) {
      if (!HasStyles()) return;
      foreach (var pair in Styles) {
        sb.Append(" ", AppendAction.None);
        sb.Append(GetXamlName(pair.Key), AppendAction.None);
        sb.Append(@"=""", AppendAction.None);
        // Without an explicit resolver, a Content instance falls back to its document's resolver;
        // any other StyleSet gets null, and its font families pass through unchanged.
        sb.Append(System.Security.SecurityElement.Escape(GetXamlValue(pair, xamlFontResolver ?? (this as Content)?.Document.XamlFontResolver)), AppendAction.None);
        sb.Append(@"""", AppendAction.None);
      }
    }

    /// <summary>
    /// Null tells both inline CSS writers to skip the style.
    /// </summary>
    private static string GetCssPropertyName(Style style) {
      switch (style) {
        // The keep flags map onto the CSS page-break properties, so KeepWithNext is written as
        // page-break-after and KeepTogether as page-break-inside.
        case Style.BreakPageBefore:
          return "page-break-before";
        case Style.KeepWithNext:
          return "page-break-after";
        case Style.KeepTogether:
          return "page-break-inside";
        case Style.Margin:
          return "margin";
        case Style.BorderThickness:
          return "border-width";
        case Style.BorderBrush:
          return "border-color";
        case Style.Padding:
          return "padding";
        case Style.Background:
          return "background-color";
        case Style.Foreground:
          return "color";
        case Style.TextAlignment:
          return "text-align";
        case Style.FontFamily:
          return "font-family";
        case Style.FontSize:
          return "font-size";
        case Style.LineHeight:
          return "line-height";
        case Style.FontWeight:
          return "font-weight";
        case Style.FontStyle:
          return "font-style";
        case Style.TextDecorations:
          return "text-decoration";
        case Style.CellSpacing:
          return "border-spacing";
        case Style.WhiteSpace:
          return "white-space";
      }
      return null;
    }

    private static string GetCssValue(KeyValuePair<Style, string> keyValuePair) {
      // Font family names keep their case, unlike the lowercasing fallback at the end of this
      // method.
      if (keyValuePair.Key == Style.FontFamily) return keyValuePair.Value;
      if (keyValuePair.Key == Style.Background || keyValuePair.Key == Style.BorderBrush || keyValuePair.Key == Style.Foreground) {
        // A 9-character hash colour is taken as #AARRGGBB and reordered to #RRGGBBAA for CSS. For
        // example, "#80FF0000" becomes "#FF000080". Other values pass through unchanged.
        return keyValuePair.Value.Length != 9 || keyValuePair.Value[0] != '#' ? keyValuePair.Value : "#" + keyValuePair.Value.Substring(3) + keyValuePair.Value.Substring(1, 2);
      }
      if (keyValuePair.Key == Style.Margin ||
          keyValuePair.Key == Style.BorderThickness || keyValuePair.Key == Style.Padding ||
          keyValuePair.Key == Style.FontSize || keyValuePair.Key == Style.LineHeight ||
          keyValuePair.Key == Style.CellSpacing) {
        // A spacing value starting with '0' becomes "0px;border-collapse:collapse"; the embedded
        // ';' adds a second declaration, which the writer's trailing ';' closes.
        if (keyValuePair.Key == Style.CellSpacing && keyValuePair.Value[0] == '0') return @"0px;border-collapse:collapse";
        var values = keyValuePair.Value.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
        // Bare integers get a px suffix and anything else is kept, so "10 5" gives "10px 5px",
        // while "1.5" and "2em" stay as they are.
        return string.Join(" ", values.Select(e => Regex.IsMatch(e, "^[0-9]+$") ? e + "px" : e));
      }
      if (keyValuePair.Key == Style.TextDecorations && string.Equals(keyValuePair.Value, "strikethrough", System.StringComparison.OrdinalIgnoreCase)) {
        return "line-through";
      }
      if (keyValuePair.Key == Style.BreakPageBefore) {
        // Only "true" or "always", in any case, give "always"; any other value, such as "false",
        // gives "auto".
        return string.Equals(keyValuePair.Value, "true", System.StringComparison.OrdinalIgnoreCase) || string.Equals(keyValuePair.Value, "always", System.StringComparison.OrdinalIgnoreCase) ? "always" : "auto";
      }
      if (keyValuePair.Key == Style.KeepWithNext) {
        return string.Equals(keyValuePair.Value, "true", System.StringComparison.OrdinalIgnoreCase) || string.Equals(keyValuePair.Value, "avoid", System.StringComparison.OrdinalIgnoreCase) ? "avoid" : "auto";
      }
      if (keyValuePair.Key == Style.KeepTogether) {
        return string.Equals(keyValuePair.Value, "true", System.StringComparison.OrdinalIgnoreCase) || string.Equals(keyValuePair.Value, "avoid", System.StringComparison.OrdinalIgnoreCase) ? "avoid" : "auto";
      }
      // Other WhiteSpace values fall through to the lowercasing below.
      if (keyValuePair.Key == Style.WhiteSpace && string.Equals(keyValuePair.Value, "preserve", System.StringComparison.OrdinalIgnoreCase)) return "pre";

      // Everything else is lowercased, so TextAlignment "Center" gives "center" and Foreground
      // "Red" gives "red".
      return keyValuePair.Value.ToLower();
    }

    private static string GetXamlName(Style style) {
      // WhiteSpace is written as the xml:space attribute, so its value, such as "preserve", passes
      // through unchanged; every other style uses its enum name as the XAML property.
      return style == Style.WhiteSpace ? "xml:space" : style.ToString();
    }

    private static string GetXamlValue(KeyValuePair<Style, string> keyValuePair, Dictionary<string, string> xamlFontResolver) {
      if (keyValuePair.Key == Style.FontWeight || keyValuePair.Key == Style.FontStyle || keyValuePair.Key == Style.TextAlignment) {
        // "bold" becomes "Bold" and "center" becomes "Center"; ToTitleCase leaves all-capital
        // words such as "BOLD" as they are.
        return System.Globalization.CultureInfo.InvariantCulture.TextInfo.ToTitleCase(keyValuePair.Value);
      }
      if (keyValuePair.Key == Style.Margin ||
          keyValuePair.Key == Style.BorderThickness || keyValuePair.Key == Style.Padding) {
        var values = keyValuePair.Value.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
        // CSS side order is turned into XAML Thickness order (left, top, right, bottom). "1 2"
        // gives "2 1", and "1 2 3 4" (top right bottom left) gives "4 1 2 3"; one or three values
        // pass through unchanged.
        return values.Length == 2 ? $@"{values[1]} {values[0]}" : values.Length == 4 ? $@"{values[3]} {values[0]} {values[1]} {values[2]}" : keyValuePair.Value;
      }
      if (keyValuePair.Key == Style.FontFamily && xamlFontResolver != null) {
        // The first name in the comma list that is a resolver key wins: for "A, B", B is tried
        // only if A is missing. If no name matches, the raw value is returned further down.
        var fontNames = keyValuePair.Value.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries).Select(e => e.Trim());
        foreach (var name in fontNames) {
          if (xamlFontResolver.ContainsKey(name)) {
            return xamlFontResolver[name];
          }
        }
      }
      // The three page flags become "True" for their accepting words; anything else, such as
      // "false" or "auto", is returned as written.
      if (keyValuePair.Key == Style.BreakPageBefore &&
          (string.Equals(keyValuePair.Value, "true", System.StringComparison.OrdinalIgnoreCase) || string.Equals(keyValuePair.Value, "always", System.StringComparison.OrdinalIgnoreCase))) {
        return "True";
      }
      if (keyValuePair.Key == Style.KeepWithNext &&
          (string.Equals(keyValuePair.Value, "true", System.StringComparison.OrdinalIgnoreCase) || string.Equals(keyValuePair.Value, "avoid", System.StringComparison.OrdinalIgnoreCase))) {
        return "True";
      }
      if (keyValuePair.Key == Style.KeepTogether &&
          (string.Equals(keyValuePair.Value, "true", System.StringComparison.OrdinalIgnoreCase) || string.Equals(keyValuePair.Value, "avoid", System.StringComparison.OrdinalIgnoreCase))) {
        return "True";
      }
      return keyValuePair.Value;
    }

    internal static void ValidateBeforeParse(XmlElement xe, System.Type type) {
      // The element name must match the type name or its XmlNodeName value, ignoring case, so
      // TableCell accepts both <TableCell> and <TC>; a type without the attribute accepts only its
      // own name.
      if (!string.Equals(xe.Name, type.Name, System.StringComparison.OrdinalIgnoreCase)) {
        var xmlNodeName = type.GetCustomAttributes(typeof(XmlNodeNameAttribute), false).FirstOrDefault() as XmlNodeNameAttribute;
        if (!string.Equals(xe.Name, xmlNodeName?.Name, System.StringComparison.OrdinalIgnoreCase)) {
          throw new System.Exception($"'<{type.Name}'> expected. <{xe.Name}> encountered.");
        }
      }
    }

    /// <summary>Gets the internal style set as key/value pairs.</summary>
    public Dictionary<Style, string> Styles { get; } = new Dictionary<Style, string>();

    /// <summary>Instantiates a new instance of the <see cref="StyleSet"/> class.</summary>
    protected StyleSet() {
    }

    /// <summary>Parses the StyleSet attributes from the specified XML element.</summary>
    protected static void ParseStyles(StyleSet styleSet, XmlElement xeStyleSet) {
      // Reads the format written by WriteStylesAsXmlAttribute. An entry that does not split into
      // exactly a key and a value is skipped, and an empty value removes the style through
      // SetStyle.
      if (!xeStyleSet.HasAttribute("Styles")) return;
      var items = xeStyleSet.GetAttribute("Styles").Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries).Select(e => e.Split(':'));
      foreach (var keyValuePair in items) {
        if (keyValuePair.Length == 2) {
          // Unlike GetStyle, keys must be enum names, matched case-sensitively, with no CSS
          // aliases or cleaning, so "font-size" throws here.
          if (!System.Enum.TryParse(keyValuePair[0], out Style style)) {
            throw new System.Exception($"'{keyValuePair[0]}' is not a valid Style key.");
          }
          styleSet.SetStyle(style, keyValuePair[1]);
        }
      }
    }

  }

}
