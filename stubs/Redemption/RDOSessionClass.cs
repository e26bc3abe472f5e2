// Stands in for Redemption's (Dimastr's Outlook/MAPI COM library) RDOSession, its PST store and its address book.
// The "PST" is a plain XML file at the .pst path holding the folder tree under the IPM root with every item,
// attachment and property; LogonPstStore creates it or reads it back, and every Save writes the whole store to it.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Redemption
{
    public class RDOSessionClass : RDOSession
    {
        private PstStore m_store;

        public bool LoggedOn { get { return m_store != null; } }

        public RDOAddressBook AddressBook { get { return new AddressBook(); } }

        public void Logoff()
        {
            m_store = null;
        }

        /// <summary>
        /// Format, Password and Encryption are ignored here, while Redemption uses them to choose
        /// the PST format and protect the file. DisplayName only names a newly created store; an
        /// existing file keeps the name saved in it.
        /// </summary>
        public RDOPstStore LogonPstStore(string Path, object Format, object DisplayName, object Password, object Encryption)
        {
            m_store = File.Exists(Path) ? PstStore.Load(Path) : PstStore.Create(Path, DisplayName as string);
            return m_store;
        }

        /// <summary>Finds a folder by its '\'-separated path under the IPM root; a folder name may itself hold '\'.</summary>
        public RDOFolder GetFolderFromPath(string FolderPath)
        {
            if (m_store == null)
                throw new COMException("MAPI_E_NOT_INITIALIZED: not logged on");
            MapiObject folder = m_store.m_root;
            string rest = FolderPath.TrimStart('\\');
            while (rest.Length > 0)
            {
                MapiObject child = folder.List("Folders").OrderByDescending(f => f.Name.Length).FirstOrDefault(f =>
                    rest.Equals(f.Name, StringComparison.OrdinalIgnoreCase) || rest.StartsWith(f.Name + "\\", StringComparison.OrdinalIgnoreCase));
                if (child == null)
                    throw new COMException("MAPI_E_NOT_FOUND: folder '" + FolderPath + "'");
                rest = rest.Substring(Math.Min(rest.Length, child.Name.Length + 1));
                folder = child;
            }
            return (RDOFolder)folder.Proxy;
        }
    }

    internal class PstStore : RDOPstStore
    {
        private readonly string m_path;
        private readonly string m_displayName;
        internal MapiObject m_root;

        private PstStore(string p_path, string p_displayName)
        {
            m_path = p_path;
            m_displayName = p_displayName;
        }

        internal static PstStore Create(string p_path, string p_displayName)
        {
            var store = new PstStore(p_path, p_displayName ?? Path.GetFileNameWithoutExtension(p_path));
            store.m_root = new MapiObject(typeof(RDOFolder), null, store);
            store.Save();
            return store;
        }

        internal static PstStore Load(string p_path)
        {
            XElement root;
            using (XmlReader reader = XmlReader.Create(p_path, new XmlReaderSettings { CheckCharacters = false }))
                root = XElement.Load(reader);
            var store = new PstStore(p_path, (string)root.Attribute("DisplayName"));
            store.m_root = FromXml(root.Elements().First(), null, store);
            return store;
        }

        public RDOFolder IPMRootFolder { get { return (RDOFolder)m_root.Proxy; } }

        /// <summary>The stand-in's store always has its IPM root, and its folders need no other checks.</summary>
        public void ValidateIPMTree() { }

        public void Save()
        {
            using (XmlWriter writer = XmlWriter.Create(m_path, new XmlWriterSettings { Indent = true, CheckCharacters = false, NewLineHandling = NewLineHandling.Entitize }))
                new XElement("PstStore", new XAttribute("DisplayName", m_displayName ?? ""), ToXml(m_root)).Save(writer);
        }

        internal static XElement ToXml(MapiObject p_object)
        {
            return new XElement(p_object.m_type.Name,
                p_object.m_props.Select(p => new XElement("Prop", new XAttribute("Name", p.Key),
                    new XAttribute("Type", p.Value.GetType().FullName), ToText(p.Value))),
                p_object.m_lists.Where(l => l.Value.Count > 0).Select(l => new XElement("List", new XAttribute("Name", l.Key),
                    l.Value.Select(ToXml))));
        }

        private static MapiObject FromXml(XElement p_element, MapiObject p_parent, PstStore p_store)
        {
            var mapiObject = new MapiObject(typeof(RDOFolder).Assembly.GetType("Redemption." + p_element.Name.LocalName, true), p_parent, p_store);
            foreach (XElement prop in p_element.Elements("Prop"))
                mapiObject[(string)prop.Attribute("Name")] = FromText(prop.Value, Type.GetType((string)prop.Attribute("Type"), true));
            foreach (XElement list in p_element.Elements("List"))
                mapiObject.List((string)list.Attribute("Name")).AddRange(list.Elements().Select(e => FromXml(e, mapiObject, p_store)));
            return mapiObject;
        }

        private static string ToText(object p_value)
        {
            if (p_value is byte[])
                return Convert.ToBase64String((byte[])p_value);
            if (p_value is DateTime)
                return XmlConvert.ToString((DateTime)p_value, XmlDateTimeSerializationMode.RoundtripKind);
            return Convert.ToString(p_value, CultureInfo.InvariantCulture);
        }

        private static object FromText(string p_text, Type p_type)
        {
            if (p_type == typeof(byte[]))
                return Convert.FromBase64String(p_text);
            if (p_type == typeof(DateTime))
                return XmlConvert.ToDateTime(p_text, XmlDateTimeSerializationMode.RoundtripKind);
            return Convert.ChangeType(p_text, p_type, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>One-off entry IDs carry the name, address type and address themselves, hex-encoded.</summary>
    internal class AddressBook : RDOAddressBook
    {
        /// <summary>
        /// SendRichInfo and Unicode are ignored. Redemption returns a binary MAPI one-off entry ID
        /// with a provider UID and flags, while this stub's ID is only the three strings joined by
        /// NUL characters and UTF-8 encoded.
        /// </summary>
        public string CreateOneOffEntryID(string Name, string AddressType, string Address, bool SendRichInfo, bool Unicode)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(Name + "\0" + AddressType + "\0" + Address);
            return BitConverter.ToString(bytes).Replace("-", "");
        }

        public RDOAddressEntry GetAddressEntryFromID(string EntryID)
        {
            // Only IDs made by CreateOneOffEntryID decode here, whereas Redemption also resolves
            // other entry IDs through the address book. Here an ID that does not split into at
            // least three NUL-separated parts fails with an index error.
            byte[] bytes = Enumerable.Range(0, EntryID.Length / 2).Select(i => Convert.ToByte(EntryID.Substring(i * 2, 2), 16)).ToArray();
            string[] parts = Encoding.UTF8.GetString(bytes).Split('\0');
            return new AddressEntry { Name = parts[0], Type = parts[1], Address = parts[2] };
        }
    }

    internal class AddressEntry : RDOAddressEntry
    {
        public string Name { get; set; }
        public string Address { get; set; }
        public string Type { get; set; }
    }
}
