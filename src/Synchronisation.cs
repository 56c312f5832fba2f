/*
 * Keeps one synchronisation group in step with its XML element. Loading reads the group's four
 * attributes and builds a SynchronisationSetting for each child element. Add and Remove change the
 * element's children together with the in-memory list. A group made with the empty constructor has
 * no element or handler until XmlNode and XMLHandler are assigned, and Add and Remove both need
 * them. Save writes only the group's own attributes before asking the handler to save, and each
 * setting saves its own.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace QuickSync {
    /// <summary>
    /// One saved synchronisation group: a Synchronisation element holding its SynchronisationSetting elements.
    /// </summary>
    public class Synchronisation : IEnumerable<SynchronisationSetting> {
        private List<SynchronisationSetting> settings = new List<SynchronisationSetting>();

        public Synchronisation() {
        }
        /// <summary>
        /// All four attributes must be present, because a missing one makes the attribute indexer
        /// return null and reading Value throws.
        /// </summary>
        public Synchronisation(Synchronisations _synchronisations, XmlNode _xmlNode) {
            XmlNode = _xmlNode;
            XMLHandler = _synchronisations.XMLHandler;
            Name = _xmlNode.Attributes["name"].Value;
            LastRun = _xmlNode.Attributes["lastRun"].Value;
            Interval = _xmlNode.Attributes["interval"].Value;
            Date = _xmlNode.Attributes["date"].Value;
            foreach (XmlNode setting in XMLHandler.GetMultipleNodes("SynchronisationSetting", _xmlNode)) {
                settings.Add(new SynchronisationSetting(XMLHandler, setting));
            }
        }
        public void Save() {
            XmlNode.Attributes["name"].Value = Name;
            XmlNode.Attributes["lastRun"].Value = LastRun;
            XmlNode.Attributes["interval"].Value = Interval;
            XmlNode.Attributes["date"].Value = Date;
            XMLHandler.Save();
        }
        public string Name { get; set; }
        public string LastRun { get; set; }
        public string Interval { get; set; }
        public string Date { get; set; }
        public XmlNode XmlNode { get; set; }
        public XMLHandler XMLHandler { get; set; }

        /// <summary>
        /// Linear search by exact, case-sensitive source text; the first match wins, and null comes
        /// back when nothing matches.
        /// </summary>
        public SynchronisationSetting this[string source] {
            get {
                foreach (SynchronisationSetting setting in settings) {
                    if (setting.Source == source)
                        return setting;
                }
                return null;
            }
        }
        public void Add(SynchronisationSetting item) {
            // The setting's element is created under this group's element with all nine attributes
            // before the item is listed, so the XML and the list hold the same settings.
            item.XmlNode = XMLHandler.CreateNode("SynchronisationSetting",
                new string[] { "source", "destination", "ask", "backupPath", "interval", "matchBinary", "isFile", "date", "lastRun" },
                new string[] { item.Source, item.Destination, item.Ask, item.BackupPath, item.Interval, item.MatchBinary, item.IsFile, item.Date, item.LastRun },
                XmlNode);
            item.XMLHandler = XMLHandler;
            settings.Add(item);
        }
        public bool Remove(SynchronisationSetting item) {
            // The element is matched on source and destination only, and the caller gets the
            // list's own removal result.
            XMLHandler.DeleteNode("SynchronisationSetting",
                new string[] { "source", "destination" },
                new string[] { item.Source, item.Destination },
                XmlNode);
            return settings.Remove(item);
        }
        public void RemoveAt(int index) {
            Remove(settings[index]);
        }
        public int Count {
            get { return settings.Count; }
        }

        public IEnumerator<SynchronisationSetting> GetEnumerator() {
            return settings.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return settings.GetEnumerator();
        }
    }
}
