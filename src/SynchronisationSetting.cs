/*
 * Mirrors one SynchronisationSetting element as nine string properties: the loading constructor
 * copies each attribute, and Save writes all nine back before asking the shared handler to save.
 */
using System;
using System.Xml;

namespace QuickSync {
    /// <summary>
    /// One source/destination pair of a group, kept as the text of its SynchronisationSetting element.
    /// </summary>
    public class SynchronisationSetting {
        public SynchronisationSetting() {
        }
        /// <summary>
        /// Each of the nine attributes must exist on the element, or reading its Value throws.
        /// </summary>
        public SynchronisationSetting(XMLHandler _xmlHandler, XmlNode _xmlNode) {
            XMLHandler = _xmlHandler;
            XmlNode = _xmlNode;
            Source = _xmlNode.Attributes["source"].Value;
            Destination = _xmlNode.Attributes["destination"].Value;
            Ask = _xmlNode.Attributes["ask"].Value;
            BackupPath = _xmlNode.Attributes["backupPath"].Value;
            Interval = _xmlNode.Attributes["interval"].Value;
            MatchBinary = _xmlNode.Attributes["matchBinary"].Value;
            IsFile = _xmlNode.Attributes["isFile"].Value;
            Date = _xmlNode.Attributes["date"].Value;
            LastRun = _xmlNode.Attributes["lastRun"].Value;
        }
        /// <summary>
        /// Needs XmlNode and XMLHandler set, either by the loading constructor or by
        /// Synchronisation.Add.
        /// </summary>
        public void Save() {
            XmlNode.Attributes["source"].Value = Source;
            XmlNode.Attributes["destination"].Value = Destination;
            XmlNode.Attributes["ask"].Value = Ask;
            XmlNode.Attributes["backupPath"].Value = BackupPath;
            XmlNode.Attributes["interval"].Value = Interval;
            XmlNode.Attributes["matchBinary"].Value = MatchBinary;
            XmlNode.Attributes["isFile"].Value = IsFile;
            XmlNode.Attributes["date"].Value = Date;
            XmlNode.Attributes["lastRun"].Value = LastRun;
            XMLHandler.Save();
        }
        public string Source { get; set; }
        public string Destination { get; set; }
        /// <summary>
        /// Values are kept as text; the tests use Yes, No and Ask for Ask, and True or False for
        /// IsFile and MatchBinary.
        /// </summary>
        public string Ask { get; set; }
        public string BackupPath { get; set; }
        public string Interval { get; set; }
        public string MatchBinary { get; set; }
        public string IsFile { get; set; }
        public string Date { get; set; }
        public string LastRun { get; set; }
        public XmlNode XmlNode { get; set; }
        public XMLHandler XMLHandler { get; set; }
    }
}
