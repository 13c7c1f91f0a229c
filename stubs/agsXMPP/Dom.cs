// Stand-in for agsXMPP's XML DOM (agsXMPP.Xml.Dom): the element tree that stanzas are built from and parsed into.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text;

namespace agsXMPP.Xml
{
    public delegate void StreamHandler(object sender, Dom.Node e);
}

namespace agsXMPP.Xml.Dom
{
    public abstract class Node
    {
        public Element Parent { get; internal set; }
        internal abstract void Write(StringBuilder sb, string parentNs);
        public override string ToString() { var sb = new StringBuilder(); Write(sb, Parent?.Namespace); return sb.ToString(); }
    }

    internal class Text : Node
    {
        public string Value;
        public Text(string value) { Value = value; }
        internal override void Write(StringBuilder sb, string parentNs) { sb.Append(SecurityElement.Escape(Value)); }
    }

    public class Element : Node
    {
        public string TagName;
        public string Namespace;
        readonly List<KeyValuePair<string, string>> attributes = new List<KeyValuePair<string, string>>();
        public readonly List<Node> ChildNodes = new List<Node>();

        public Element(string tagName, string ns = null) { TagName = tagName; Namespace = ns; }

        public Node LastNode => ChildNodes.LastOrDefault();
        /// <summary>
        /// Read-only in this stub and taken from the direct text children only, whereas agsXMPP's
        /// Element.Value can also be set.
        /// </summary>
        public string Value => string.Concat(ChildNodes.OfType<Text>().Select(t => t.Value));

        public string GetAttribute(string name) => attributes.FirstOrDefault(a => a.Key == name).Value;
        public void SetAttribute(string name, string value)
        {
            attributes.RemoveAll(a => a.Key == name);
            if (value != null) attributes.Add(new KeyValuePair<string, string>(name, value));
        }

        public Node AddChild(Node child) { child.Parent = this; ChildNodes.Add(child); return child; }
        public IEnumerable<Element> Elements => ChildNodes.OfType<Element>();
        public Element SelectSingleElement(string name) => Elements.FirstOrDefault(e => e.TagName == name);
        public Element SelectSingleElement(Type type) => Elements.FirstOrDefault(type.IsInstanceOfType);
        public bool HasTag(Type type) => SelectSingleElement(type) != null;

        /// <summary>Text of the child element <paramref name="name"/>, null when there is none.</summary>
        public string GetTag(string name) => SelectSingleElement(name)?.Value;
        /// <summary>Sets the text of the child element <paramref name="name"/> (null removes it).</summary>
        public void SetTag(string name, string value)
        {
            ChildNodes.RemoveAll(n => (n as Element)?.TagName == name);
            if (value != null) ((Element)AddChild(new Element(name, Namespace))).AddChild(new Text(value));
        }

        internal override void Write(StringBuilder sb, string parentNs)
        {
            sb.Append('<').Append(TagName);
            if (Namespace != null && Namespace != parentNs) sb.Append(" xmlns='").Append(SecurityElement.Escape(Namespace)).Append('\'');
            foreach (var a in attributes) sb.Append(' ').Append(a.Key).Append("='").Append(SecurityElement.Escape(a.Value)).Append('\'');
            if (ChildNodes.Count == 0) { sb.Append("/>"); return; }
            sb.Append('>');
            foreach (var c in ChildNodes) c.Write(sb, Namespace);
            sb.Append("</").Append(TagName).Append('>');
        }
    }
}
