using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Common.Factory
{
    /// <summary>
    /// Reads the game's XML tables. Comments are skipped, so every node handed out is an element.
    /// </summary>
    public class XMLFactory
    {
        /// <summary>
        /// The root element of an XML text; null when the text is empty or no XML.
        /// </summary>
        public static XmlNode ParseXML(string xml)
        {
            if (CommonUtils.IsEmpty(xml))
            {
                return null;
            }
            // A byte order mark left at the front of a text resource is not XML.
            xml = xml.TrimStart('\uFEFF', '\u200B');
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreComments = true;
            settings.IgnoreWhitespace = true;
            settings.IgnoreProcessingInstructions = true;
            settings.DtdProcessing = DtdProcessing.Ignore;
            try
            {
                XmlDocument doc = new XmlDocument();
                using (XmlReader reader = XmlReader.Create(new StringReader(xml), settings))
                {
                    doc.Load(reader);
                }
                return doc.DocumentElement;
            }
            catch (XmlException e)
            {
                DebugTool.LogError("[XMLFactory.ParseXML] " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// The child elements of the root of an XML text; empty when there is none.
        /// </summary>
        public static XMLNodeList GetChildNodes(string xml)
        {
            XMLNodeList ret = new XMLNodeList();
            XmlNode root = ParseXML(xml);
            if (root == null)
            {
                return ret;
            }
            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element)
                {
                    ret.Add(node);
                }
            }
            return ret;
        }
    }

    /// <summary>
    /// A list of element nodes that the callers take as an XmlNodeList, an array or a List.
    /// </summary>
    public class XMLNodeList : XmlNodeList
    {
        private List<XmlNode> nodes = new List<XmlNode>();

        internal void Add(XmlNode node)
        {
            nodes.Add(node);
        }

        public override int Count
        {
            get { return nodes.Count; }
        }

        public override XmlNode Item(int index)
        {
            return index >= 0 && index < nodes.Count ? nodes[index] : null;
        }

        public override IEnumerator GetEnumerator()
        {
            return nodes.GetEnumerator();
        }

        public static implicit operator XmlNode[](XMLNodeList list)
        {
            return list == null ? null : list.nodes.ToArray();
        }

        public static implicit operator List<XmlNode>(XMLNodeList list)
        {
            return list == null ? null : new List<XmlNode>(list.nodes);
        }
    }
}
