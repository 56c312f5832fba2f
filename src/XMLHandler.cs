/*
 * Wraps one XmlDocument loaded from a path, resolving nodes relative to a given node or to the
 * "configuration" root. CreateNode and DeleteNode change the tree and save to the path at once.
 * Deletion finds its target with an XPath predicate built from attribute name/value pairs.
 */
using System;
using System.Xml;
using System.Text;

namespace QuickSync {
    public class XMLHandler {
        private XmlDocument xmlDocument;
        public XMLHandler(string _path) {
            xmlDocument = new XmlDocument();
            xmlDocument.Load(_path);
            SynchronisationPath = _path;
        }
        public string SynchronisationPath { get; set; }
 
        public XmlNode GetNode(string _nodesName, XmlNode _fromNode) {
            // Selects a direct child only. It returns null when none matches, and throws if
            // _fromNode is null, which happens when the document lacks a "configuration" root.
            return _fromNode.SelectSingleNode("./" + _nodesName);
        }
        public XmlNode GetNode(string _nodesName) {
            return GetNode(_nodesName, xmlDocument.SelectSingleNode("configuration"));
        }
        public XmlNodeList GetMultipleNodes(string _nodesName, XmlNode _fromNode) {
            return _fromNode.SelectNodes("./" + _nodesName);
        }
        public XmlNodeList GetMultipleNodes(string _nodesName) {
            return GetMultipleNodes(_nodesName, xmlDocument.SelectSingleNode("configuration"));
        }
        /// <summary>
        /// Attribute names and values pair by index, so _values must be at least as long as
        /// _attributes.
        /// </summary>
        public XmlNode CreateNode(string _nodeName, string[] _attributes, string[] _values, XmlNode _xmlNode) {
            XmlElement motherNodeElement = xmlDocument.CreateElement(_nodeName);
            for (int i = 0; i < _attributes.Length; i++) {
                XmlAttribute attribute = xmlDocument.CreateAttribute(_attributes[i]);
                attribute.Value = _values[i];
                motherNodeElement.Attributes.Append(attribute);
            }
            _xmlNode.AppendChild(motherNodeElement);
            xmlDocument.Save(SynchronisationPath);
            return motherNodeElement;
        }
        public XmlNode CreateNode(string _nodeName, string[] _attributes, string[] _values) {
            return CreateNode(_nodeName, _attributes, _values, xmlDocument.SelectSingleNode("configuration"));
        }
        public bool DeleteNode(string _nodeName, string[] _attributeNames, string[] _attributeValues, XmlNode _xmlNode) {
            string attributeString = CreateAttributeString(_attributeNames, _attributeValues);
            // Only the first matching direct child is removed.
            XmlNode nodeToBeDeleted = _xmlNode.SelectSingleNode("./" + _nodeName + "[" + attributeString + "]");
            if (nodeToBeDeleted == null)
                return false;
            _xmlNode.RemoveChild(nodeToBeDeleted);
            xmlDocument.Save(SynchronisationPath);
            return true;
        }
        private string CreateAttributeString(string[] _attributeNames, string[] _attributeValues) {
            StringBuilder attributes = new StringBuilder();
            for (int i = 0; i < _attributeNames.Length; i++) {
                // Names {"name","date"} with values {"a","b"} give @name='a' and @date='b'.
                attributes.Append("@" + _attributeNames[i] + "=" + ToXPathLiteral(_attributeValues[i]));
                if (i != _attributeNames.Length - 1)
                    attributes.Append(" and ");
            }
            return attributes.ToString();
        }
        private static string ToXPathLiteral(string _value) {
            // A null value compares as the empty literal ''.
            string value = _value ?? string.Empty;
            if (!value.Contains("'"))
                return "'" + value + "'";
            if (!value.Contains("\""))
                return "\"" + value + "\"";
            // For a'b"c the result is concat('a', "'", 'b"c'), because neither quote style alone
            // can hold both characters.
            return "concat('" + value.Replace("'", "', \"'\", '") + "')";
        }

        internal void Save() {
            xmlDocument.Save(SynchronisationPath);
        }
    }
}
