/*
 * Keeps a list of Synchronisation objects in step with the "Synchronisations" element of the
 * application's .config file, so that list edits also change the XML. Repopulate loads the file
 * through an XMLHandler, creating the element with both flags set to "No" if it is absent. It then
 * builds one Synchronisation per child element. Add and Insert append a child element and Remove
 * deletes one, and each of these writes the file immediately. Save writes back only the two flag
 * attributes before flushing the document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Windows.Forms;

namespace QuickSync {
    public class Synchronisations : IList<Synchronisation> {
        private XMLHandler handler;
        private XmlNode xmlNode;
        private List<Synchronisation> synchronisations = new List<Synchronisation>();

        public Synchronisations() {
            // Construction reads the config file at once, so a missing or malformed file makes the
            // constructor throw.
            Repopulate();
        }
        public void Save() {
            // Writes the enum names back into the attributes and then saves the whole shared
            // document, including any pending edits made through the same handler.
            xmlNode.Attributes["synchroniseOnDrop"].Value = SynchroniseOnDrop.ToString();
            xmlNode.Attributes["dropBackupPath"].Value = DropBackupPath.ToString();
            XMLHandler.Save();
        }
        public void Repopulate() {
            SynchronisationPath = Application.ExecutablePath + ".config";
            handler = new XMLHandler(SynchronisationPath);
            // The property must be set before the null check below, because
            // CreateSynchronisationsNode uses the property rather than the field.
            XMLHandler = handler;
            xmlNode = handler.GetNode("Synchronisations");
            if (xmlNode == null) {
                xmlNode = CreateSynchronisationsNode();
            }
            // Enum.Parse throws if the attribute text is not an Answer name, for example a
            // hand-edited "Maybe".
            SynchroniseOnDrop = (Statics.Answer)Enum.Parse(typeof(Statics.Answer), xmlNode.Attributes["synchroniseOnDrop"].Value);
            DropBackupPath = (Statics.Answer)Enum.Parse(typeof(Statics.Answer), xmlNode.Attributes["dropBackupPath"].Value);

            XmlNodeList synchronisations = handler.GetMultipleNodes("Synchronisation", xmlNode);
            this.synchronisations.Clear();
            foreach (XmlNode synchronisation in synchronisations) {
                this.synchronisations.Add(new Synchronisation(this, synchronisation));
            }

            // Entries with a Count of zero are dropped only from the in-memory list; their XML
            // elements stay in the file. They are collected first because removing during the
            // foreach would break the enumeration.
            List<Synchronisation> nulledSync = new List<Synchronisation>();
            foreach (Synchronisation sync in this.synchronisations) {
                if (sync.Count == 0)
                    nulledSync.Add(sync);
            }
            foreach (Synchronisation sync in nulledSync) {
                this.synchronisations.Remove(sync);
            }
        }
        public XmlNode XmlNode {
            get { return xmlNode; }
            set { xmlNode = value; }
        }
        private XmlNode CreateSynchronisationsNode() {
            return XMLHandler.CreateNode("Synchronisations",
                new string[] { "synchroniseOnDrop", "dropBackupPath" },
                new string[] { "No", "No" });
        }
        public string SynchronisationPath { get; set; }
        public XMLHandler XMLHandler { get; set; }
        public int IndexOf(Synchronisation item) {
            return synchronisations.IndexOf(item);
        }

        public void Insert(int index, Synchronisation item) {
            // The XML element is always appended as the last child, so with an index below Count
            // the file order differs from the list order.
            CreateSynchronisation(xmlNode, item);
            synchronisations.Insert(index, item);
        }

        public void RemoveAt(int index) {
            Remove(synchronisations[index]);
        }

        public Synchronisation this[int index] {
            get { return synchronisations[index]; }
            // Replaces only the in-memory entry; the XML is not touched.
            set { synchronisations[index] = value; }
        }
        /// <summary>
        /// The getter returns the first entry whose Name equals key, or null. The setter replaces
        /// every entry with that name, again only in memory.
        /// </summary>
        public Synchronisation this[string key] {
            get {
                foreach (Synchronisation sync in synchronisations) {
                    if (sync.Name == key)
                        return sync;
                }
                return null;
            }
            set {
                for (int i = 0; i < synchronisations.Count; i++) {
                    if (synchronisations[i].Name == key) {
                        synchronisations[i] = value;
                    }
                }
            }
        }
        public void Add(Synchronisation item) {
            CreateSynchronisation(xmlNode, item);
            synchronisations.Add(item);
        }
        public void Add(Synchronisation item, XMLHandler _xmlHandler, XmlNode _xmlNode) {
            // Both replacements persist, so later Add and Remove calls use this node and handler
            // too.
            xmlNode = _xmlNode;
            XMLHandler = _xmlHandler;
            Add(item);
        }
        private void CreateSynchronisation(XmlNode _xmlNode, Synchronisation item) {
            // The new element is saved to disk before the item joins the list, and the item is
            // bound to the same handler.
            item.XmlNode = XMLHandler.CreateNode("Synchronisation",
                new string[] { "name", "lastRun", "interval", "date" },
                new string[] { item.Name, item.LastRun, item.Interval, item.Date },
                _xmlNode);
            item.XMLHandler = XMLHandler;
        }

        public void Clear() {
            // Iterates over a copy, because Remove changes the list being enumerated.
            foreach (Synchronisation item in synchronisations.ToArray())
                Remove(item);
        }

        public bool Contains(Synchronisation item) {
            return synchronisations.Contains(item);
        }

        public void CopyTo(Synchronisation[] array, int arrayIndex) {
            synchronisations.CopyTo(array, arrayIndex);
        }

        public int Count {
            get { return synchronisations.Count; }
        }

        public bool IsReadOnly {
            get { return false; }
        }

        public bool Remove(Synchronisation item) {
            // Matches on name, interval and date but not lastRun. If no element matches, the item
            // is still removed from the list, and the return value reflects only the list.
            XMLHandler.DeleteNode("Synchronisation", 
                new string[] { "name", "interval", "date" },
                new string[] { item.Name, item.Interval, item.Date },
                XmlNode);
            return synchronisations.Remove(item);
        }

        public System.Collections.Generic.IEnumerator<Synchronisation> GetEnumerator() {
            return synchronisations.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return synchronisations.GetEnumerator();
        }

        public Statics.Answer SynchroniseOnDrop { get; set; }
        public Statics.Answer DropBackupPath { get; set; }
    }
}
