// Stand-in for the NSoup HTML parser (a jsoup port, not served on NuGet), written from the callers
// in 010 with only the members they use. HtmlAgilityPack does the parsing; this keeps the behaviour
// the callers rely on: Text() collapses white space, Children holds elements only while ChildNodes
// holds text nodes too, and Node.ToString() gives the outer HTML.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HtmlAgilityPack;
using NSoup.Helper;
using NSoup.Nodes;

namespace NSoup
{
    public static class NSoupClient
    {
        public static Document Parse(string html)
        {
            HtmlDocument htmlDoc = new HtmlDocument();
            htmlDoc.LoadHtml(html);
            return new Document(htmlDoc.DocumentNode);
        }
    }
}

namespace NSoup.Nodes
{
    /// <summary>
    /// A node of the page: element, text, comment…
    /// </summary>
    public class Node
    {
        protected readonly HtmlNode node;

        internal Node(HtmlNode node)
        {
            this.node = node;
        }

        internal static Node Wrap(HtmlNode n)
        {
            if (n.NodeType == HtmlNodeType.Element) return new Element(n);
            if (n.NodeType == HtmlNodeType.Text) return new TextNode(n);
            return new Node(n);
        }

        /// <summary>
        /// 所有子节点，文本节点也在内
        /// </summary>
        public IList<Node> ChildNodes
        {
            get { return node.ChildNodes.Select(Wrap).ToList(); }
        }

        public Attributes Attributes
        {
            get { return new Attributes(node); }
        }

        /// <summary>
        /// 属性值，没有时为 ""
        /// </summary>
        public string Attr(string key)
        {
            return Attributes[key];
        }

        /// <summary>
        /// 外部HTML
        /// </summary>
        public override string ToString()
        {
            return node.OuterHtml;
        }
    }

    public class TextNode : Node
    {
        internal TextNode(HtmlNode node) : base(node) { }
    }

    public class Attributes
    {
        private readonly HtmlNode node;

        internal Attributes(HtmlNode node)
        {
            this.node = node;
        }

        public string this[string key]
        {
            get { return HtmlEntity.DeEntitize(node.GetAttributeValue(key, "")); }
        }
    }

    public class Element : Node
    {
        internal Element(HtmlNode node) : base(node) { }

        /// <summary>
        /// 子元素（不含文本节点）
        /// </summary>
        public NSoup.Select.Elements Children
        {
            get { return new NSoup.Select.Elements(node.ChildNodes.Where(c => c.NodeType == HtmlNodeType.Element).Select(c => new Element(c))); }
        }

        public Element GetElementById(string id)
        {
            return SelfAndDescendants().FirstOrDefault(c => c.GetAttributeValue("id", null) == id) is HtmlNode n ? new Element(n) : null;
        }

        public NSoup.Select.Elements GetElementsByAttribute(string key)
        {
            return Collect(c => c.Attributes.Contains(key));
        }

        public NSoup.Select.Elements GetElementsByClass(string className)
        {
            return Collect(c => c.GetAttributeValue("class", "")
                .Split(new[] { ' ', '\t', '\r', '\n', '\f' }, StringSplitOptions.RemoveEmptyEntries)
                .Any(s => s.Equals(className, StringComparison.OrdinalIgnoreCase)));
        }

        public NSoup.Select.Elements GetElementsByTag(string tagName)
        {
            return Collect(c => c.Name.Equals(tagName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// 元素及其后代的文本，空白合并为一个空格，首尾去空白；块元素和 br 之间隔一个空格
        /// </summary>
        public string Text()
        {
            StringBuilder sb = new StringBuilder();
            AppendText(node, sb);
            return StringUtil.NormaliseWhitespace(sb.ToString());
        }

        internal string InnerHtml()
        {
            return node.InnerHtml;
        }

        private static void AppendText(HtmlNode n, StringBuilder sb)
        {
            foreach (HtmlNode c in n.ChildNodes)
            {
                if (c.NodeType == HtmlNodeType.Text)
                {
                    sb.Append(HtmlEntity.DeEntitize(((HtmlTextNode)c).Text));
                }
                else if (c.NodeType == HtmlNodeType.Element)
                {
                    bool block = StringUtil.IsBlock(c.Name);
                    if (block) sb.Append(' ');
                    if (c.Name != "script" && c.Name != "style") AppendText(c, sb);
                    if (block) sb.Append(' ');
                }
            }
        }

        private IEnumerable<HtmlNode> SelfAndDescendants()
        {
            return new[] { node }.Concat(node.Descendants()).Where(c => c.NodeType == HtmlNodeType.Element || c.NodeType == HtmlNodeType.Document);
        }

        private NSoup.Select.Elements Collect(Func<HtmlNode, bool> match)
        {
            return new NSoup.Select.Elements(SelfAndDescendants().Where(c => c.NodeType == HtmlNodeType.Element && match(c)).Select(c => new Element(c)));
        }
    }

    public class Document : Element
    {
        internal Document(HtmlNode node) : base(node) { }

        /// <summary>
        /// body 元素（片段没有 body 时为整个文档）
        /// </summary>
        public Element Body
        {
            get
            {
                HtmlNode body = node.Descendants("body").FirstOrDefault();
                // With no body element, the whole document stands in. NSoup, like jsoup, always
                // builds html, head and body while parsing, so its Body is never missing.
                return body == null ? (Element)this : new Element(body);
            }
        }
    }
}

namespace NSoup.Select
{
    public class Elements : List<Element>
    {
        public Elements(IEnumerable<Element> list) : base(list) { }

        /// <summary>
        /// 第一个元素，没有时为 null
        /// </summary>
        public Element First
        {
            get { return Count > 0 ? this[0] : null; }
        }

        /// <summary>
        /// 各元素的文本，以空格相连
        /// </summary>
        public string Text
        {
            get { return string.Join(" ", this.Select(c => c.Text()).Where(s => s.Length > 0)); }
        }

        /// <summary>
        /// 各元素的内部HTML，以换行相连
        /// </summary>
        public string Html()
        {
            return string.Join("\n", this.Select(c => c.InnerHtml()));
        }
    }
}

namespace NSoup.Helper
{
    internal static class StringUtil
    {
        private static readonly HashSet<string> blockTags = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "html", "head", "body", "p", "div", "br", "h1", "h2", "h3", "h4", "h5", "h6", "ul", "ol", "li",
            "dl", "dt", "dd", "pre", "blockquote", "hr", "form", "table", "caption", "thead", "tbody",
            "tfoot", "tr", "th", "td", "section", "article", "header", "footer", "nav", "aside", "main"
        };

        internal static bool IsBlock(string tagName)
        {
            return blockTags.Contains(tagName);
        }

        internal static string NormaliseWhitespace(string str)
        {
            StringBuilder sb = new StringBuilder(str.Length);
            bool lastWhite = false;
            foreach (char c in str)
            {
                if (char.IsWhiteSpace(c))
                {
                    if (!lastWhite) sb.Append(' ');
                    lastWhite = true;
                }
                else
                {
                    sb.Append(c);
                    lastWhite = false;
                }
            }
            return sb.ToString().Trim();
        }
    }
}
