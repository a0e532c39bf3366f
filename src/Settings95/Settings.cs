/*
 * Keeps two pieces of shared static state, layout indicators keyed by layout id and the AKBD
 * hotkey table, and moves them to and from one XML document under a settings root. Load always
 * starts from fresh empty objects, so a missing file leaves nothing behind from an earlier load.
 * Save rebuilds the whole document and writes it over the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Settings95
{
    /// <summary>
    /// The per-layout indicators and the hotkeys, kept in one XML file in the settings folder.
    /// </summary>
    static class Settings
    {
        public static Dictionary<UIntPtr, cLayout> Layouts = new Dictionary<UIntPtr, cLayout>();
        public static AKBD Hotkeys = new AKBD();

        static string FileName
        {
            // Rebuilt on every use rather than cached.
            get { return Path.Combine(Utils.GetSettingsFolder(), "Settings.xml"); }
        }

        /// <summary>
        /// Without a file the settings stay empty.
        /// </summary>
        public static void Load()
        {
            Layouts = new Dictionary<UIntPtr, cLayout>();
            Hotkeys = new AKBD();
            if (!File.Exists(FileName))
                return;
            XmlDocument doc = new XmlDocument();
            doc.Load(FileName);
            foreach (XmlNode node in doc.SelectNodes("/settings/layout"))
            {
                cLayout l = new cLayout(node);
                // Keyed by the id read from the node itself, so a later element with the same id
                // replaces an earlier one.
                Layouts[l.id] = l;
            }
            foreach (XmlNode node in doc.SelectNodes("/settings/hotkey"))
                Hotkeys.Add(XML.GetAttr(node, "key", 0U), XML.GetAttr(node, "layout", UIntPtr.Zero));
        }

        public static void Save()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("settings");
            doc.AppendChild(root);
            foreach (cLayout l in Layouts.Values)
            {
                XmlElement node = doc.CreateElement("layout");
                l.Save(node);
                root.AppendChild(node);
            }
            // Writes one hotkey element per key and layout pair, both in hex. A key whose list is
            // empty writes nothing, and Load re-adds the pairs in document order.
            foreach (KeyValuePair<uint, List<UIntPtr>> hotkey in Hotkeys.hotkeys)
                foreach (UIntPtr id in hotkey.Value)
                {
                    XmlElement node = doc.CreateElement("hotkey");
                    XML.SetAttr(node, "key", hotkey.Key);
                    XML.SetAttr(node, "layout", id);
                    root.AppendChild(node);
                }
            doc.Save(FileName);
        }
    }
}
