using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Belvovan.Windows.Documents
{
    /// <summary>
    /// Turns the simple HTML of document sections (p, div, h1-h6, br, b/strong, i/em, u, a, span,
    /// ul/ol/li, table/tr/td/th) into flow document XAML: a FlowDocument, or with asFlowDocument
    /// false the blocks alone, to be placed inside one. Unknown tags keep their text; unclosed
    /// tags are closed at the end of their parent.
    /// </summary>
    public static class HtmlToXamlConverter
    {
        private static readonly XNamespace Ns = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        private static readonly Regex TokenRegex = new Regex(@"<!--.*?-->|<(/?)([a-zA-Z][a-zA-Z0-9]*)([^>]*)>|[^<]+|<", RegexOptions.Singleline);
        private static readonly Regex AttributeRegex = new Regex(@"([a-zA-Z-]+)\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+))");
        private static readonly HashSet<string> VoidTags = new HashSet<string> { "br", "img", "hr", "meta", "link", "input" };
        private static readonly HashSet<string> BlockTags = new HashSet<string> { "p", "div", "h1", "h2", "h3", "h4", "h5", "h6", "ul", "ol", "li", "table", "tbody", "thead", "tr", "td", "th", "blockquote", "hr" };

        private class Node
        {
            public string Tag;
            public string Text;
            public Dictionary<string, string> Attributes = new Dictionary<string, string>();
            public List<Node> Children = new List<Node>();
        }

        public static string ConvertHtmlToXaml(string html, bool asFlowDocument = true)
        {
            List<XElement> blocks = RenderBlocks(Parse(html ?? string.Empty).Children);
            if (asFlowDocument)
                return new XElement(Ns + "FlowDocument", blocks).ToString(SaveOptions.DisableFormatting);
            return string.Concat(blocks.Select(e => e.ToString(SaveOptions.DisableFormatting)));
        }

        private static Node Parse(string html)
        {
            var root = new Node { Tag = "#root" };
            var stack = new List<Node> { root };
            foreach (Match match in TokenRegex.Matches(html))
            {
                if (match.Value.StartsWith("<!--"))
                    continue;
                if (!match.Groups[2].Success)
                {
                    stack.Last().Children.Add(new Node { Text = WebUtility.HtmlDecode(match.Value) });
                    continue;
                }
                string tag = match.Groups[2].Value.ToLowerInvariant();
                if (match.Groups[1].Value == "/")
                {
                    int index = stack.FindLastIndex(e => e.Tag == tag);
                    if (index > 0)
                        stack.RemoveRange(index, stack.Count - index);
                    continue;
                }
                // A new paragraph, item, row or cell closes the one still open at the same level.
                string[] closes = tag == "li" ? new[] { "li" } : tag == "tr" ? new[] { "td", "th", "tr" } : tag == "td" || tag == "th" ? new[] { "td", "th" } : BlockTags.Contains(tag) ? new[] { "p" } : new string[0];
                while (stack.Count > 1 && closes.Contains(stack.Last().Tag))
                    stack.RemoveAt(stack.Count - 1);
                var node = new Node { Tag = tag };
                foreach (Match attribute in AttributeRegex.Matches(match.Groups[3].Value))
                    node.Attributes[attribute.Groups[1].Value.ToLowerInvariant()] = WebUtility.HtmlDecode(attribute.Groups[2].Success ? attribute.Groups[2].Value : attribute.Groups[3].Success ? attribute.Groups[3].Value : attribute.Groups[4].Value);
                stack.Last().Children.Add(node);
                if (!VoidTags.Contains(tag) && !match.Groups[3].Value.TrimEnd().EndsWith("/"))
                    stack.Add(node);
            }
            return root;
        }

        private static List<XElement> RenderBlocks(IEnumerable<Node> nodes)
        {
            var blocks = new List<XElement>();
            XElement paragraph = null;
            foreach (Node node in nodes)
            {
                if (node.Tag == null || !BlockTags.Contains(node.Tag))
                {
                    List<object> inlines = RenderInlines(node);
                    if (paragraph == null && inlines.All(e => e is XText text && string.IsNullOrWhiteSpace(text.Value)))
                        continue;
                    if (paragraph == null)
                        blocks.Add(paragraph = new XElement(Ns + "Paragraph"));
                    paragraph.Add(inlines);
                    continue;
                }
                paragraph = null;
                blocks.Add(RenderBlock(node));
            }
            return blocks;
        }

        private static XElement RenderBlock(Node node)
        {
            switch (node.Tag)
            {
                case "p":
                    return new XElement(Ns + "Paragraph", node.Children.SelectMany(RenderInlines));
                case "h1":
                case "h2":
                case "h3":
                case "h4":
                case "h5":
                case "h6":
                    var fontSizes = new Dictionary<string, int> { ["h1"] = 24, ["h2"] = 20, ["h3"] = 16, ["h4"] = 14, ["h5"] = 13, ["h6"] = 12 };
                    return new XElement(Ns + "Paragraph", new XAttribute("FontSize", fontSizes[node.Tag]), new XAttribute("FontWeight", "Bold"), node.Children.SelectMany(RenderInlines));
                case "ul":
                case "ol":
                    return new XElement(Ns + "List", new XAttribute("MarkerStyle", node.Tag == "ol" ? "Decimal" : "Disc"),
                        node.Children.Where(e => e.Tag != null).Select(e => new XElement(Ns + "ListItem", e.Tag == "li" ? RenderBlocks(e.Children) : new List<XElement> { RenderBlock(e) })));
                case "table":
                case "tbody":
                case "thead":
                    IEnumerable<Node> rows = node.Children.Where(e => e.Tag == "tr").Concat(node.Children.Where(e => e.Tag == "tbody" || e.Tag == "thead").SelectMany(e => e.Children.Where(r => r.Tag == "tr")));
                    return new XElement(Ns + "Table", new XAttribute("CellSpacing", 0), new XElement(Ns + "TableRowGroup",
                        rows.Select(row => new XElement(Ns + "TableRow", row.Children.Where(e => e.Tag == "td" || e.Tag == "th").Select(cell =>
                            new XElement(Ns + "TableCell", cell.Tag == "th" ? new XAttribute("FontWeight", "Bold") : null, RenderBlocks(cell.Children)))))));
                case "hr":
                    return new XElement(Ns + "Paragraph", new XAttribute("BorderBrush", "Black"), new XAttribute("BorderThickness", "0,0,0,1"));
                default:
                    // div, blockquote, and a stray li, tr or cell: its content as a section.
                    return new XElement(Ns + "Section", node.Tag == "blockquote" ? new XAttribute("Margin", "24,0,0,0") : null, RenderBlocks(node.Children));
            }
        }

        private static List<object> RenderInlines(Node node)
        {
            if (node.Tag == null)
                return new List<object> { new XText(Regex.Replace(node.Text, @"\s+", " ")) };
            List<object> children = node.Children.SelectMany(RenderInlines).ToList();
            switch (node.Tag)
            {
                case "br":
                    return new List<object> { new XElement(Ns + "LineBreak") };
                case "b":
                case "strong":
                    return new List<object> { new XElement(Ns + "Bold", children) };
                case "i":
                case "em":
                    return new List<object> { new XElement(Ns + "Italic", children) };
                case "u":
                    return new List<object> { new XElement(Ns + "Underline", children) };
                case "a":
                    return new List<object> { node.Attributes.TryGetValue("href", out string href) && Uri.IsWellFormedUriString(href, UriKind.Absolute) ? new XElement(Ns + "Hyperlink", new XAttribute("NavigateUri", href), children) : new XElement(Ns + "Span", children) };
                default:
                    // span, font and tags with no flow equivalent keep their text; a block met
                    // inside text ends its line.
                    if (BlockTags.Contains(node.Tag))
                        children.Add(new XElement(Ns + "LineBreak"));
                    return new List<object> { new XElement(Ns + "Span", children) };
            }
        }
    }
}
