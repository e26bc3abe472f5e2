// Stands in for the MAPI objects that Redemption (Dimastr's Outlook/MAPI COM library) hands out - folders, messages of
// every kind, attachments, user properties, recipients, distribution-list members, recurrence patterns - and for
// their collections (Folders, Items, Attachments, UserProperties, Recipients). Each is a property bag behind a
// transparent proxy that casts to the Redemption interface it stands for and receives every call by name, so the
// hundreds of item members need no code: every value set is kept and read back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text.RegularExpressions;
using MimeKit;

namespace Redemption
{
    internal abstract class MapiProxy : RealProxy, IRemotingTypeInfo
    {
        internal readonly Type m_type;

        protected MapiProxy(Type p_type) : base(p_type) { m_type = p_type; }

        public string TypeName { get { return m_type.FullName; } set { } }

        public virtual bool CanCastTo(Type p_toType, object p_obj)
        {
            return p_toType.IsAssignableFrom(m_type);
        }

        public override IMessage Invoke(IMessage p_msg)
        {
            var call = (IMethodCallMessage)p_msg;
            try
            {
                object result = Call(call.MethodName, call.Args, ((MethodInfo)call.MethodBase).ReturnType);
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
            catch (Exception ex)
            {
                return new ReturnMessage(ex, call);
            }
        }

        protected abstract object Call(string p_name, object[] p_args, Type p_returnType);

        protected static bool Given(object p_arg)
        {
            return p_arg != null && p_arg != Missing.Value;
        }
    }

    internal class MapiObject : MapiProxy
    {
        internal readonly Dictionary<string, object> m_props = new Dictionary<string, object>();
        internal readonly Dictionary<string, List<MapiObject>> m_lists = new Dictionary<string, List<MapiObject>>();
        internal readonly MapiObject m_parent;
        internal readonly PstStore m_store;
        // The list a new item joins when it is saved (an item added to a folder but never saved is not in the folder).
        internal List<MapiObject> m_pendingIn;

        internal MapiObject(Type p_type, MapiObject p_parent, PstStore p_store) : base(p_type)
        {
            m_parent = p_parent;
            m_store = p_store;
        }

        internal object Proxy { get { return GetTransparentProxy(); } }

        internal string Name { get { return this["Name"] as string; } }

        internal object this[string p_key]
        {
            get { object value; return m_props.TryGetValue(p_key, out value) ? value : null; }
            set
            {
                if (value == null) m_props.Remove(p_key);
                else m_props[p_key] = value is Enum ? Convert.ToInt32(value) : value;
            }
        }

        internal List<MapiObject> List(string p_role)
        {
            List<MapiObject> list;
            if (!m_lists.TryGetValue(p_role, out list))
                m_lists[p_role] = list = new List<MapiObject>();
            return list;
        }

        internal MapiObject AddChild(string p_role, Type p_type)
        {
            var child = new MapiObject(p_type, this, m_store);
            List(p_role).Add(child);
            return child;
        }

        public override bool CanCastTo(Type p_toType, object p_obj)
        {
            // A message of any kind is also an RDOMail, as every Redemption message object is.
            return base.CanCastTo(p_toType, p_obj) || (p_toType == typeof(RDOMail) && typeof(IRDOMail).IsAssignableFrom(m_type));
        }

        protected override object Call(string p_name, object[] p_args, Type p_returnType)
        {
            switch (p_name)
            {
                case "get_Fields":
                    return As(this[FieldName(p_args[0])], p_returnType);
                case "set_Fields":
                    this[FieldName(p_args[0])] = p_args[1];
                    return null;
                case "get_Parent":
                    return m_parent == null ? null : m_parent.Proxy;
                case "set_Sender":
                case "set_SentOnBehalfOf":
                    // Setting the address entry sets the name, address and address type it carries.
                    var entry = (RDOAddressEntry)p_args[0];
                    string prefix = p_name.Substring(4);
                    this[prefix + "Name"] = entry.Name;
                    this[prefix + "EmailAddress"] = entry.Address;
                    this[prefix + "EmailType"] = entry.Type;
                    return null;
                case "Save":
                    if (m_pendingIn != null)
                    {
                        m_pendingIn.Add(this);
                        m_pendingIn = null;
                    }
                    m_store.Save();
                    return null;
                case "SaveAs":
                    // The second argument, the save format, is ignored: the item is always written
                    // as this stub's own XML form, whereas Redemption's SaveAs writes the format
                    // it is given, such as MSG, RFC822 or HTML.
                    PstStore.ToXml(this).Save((string)p_args[0]);
                    return null;
                case "Import":
                    Import((string)p_args[0], Convert.ToInt32(p_args[1]));
                    return null;
                case "GetRecurrencePattern":
                    List<MapiObject> pattern = List("RecurrencePattern");
                    // The first call creates the pattern and later calls return that same pattern,
                    // but the item's IsRecurring property is not set here. Outlook and Redemption
                    // make an appointment recurring as soon as its pattern is fetched.
                    return (pattern.Count > 0 ? pattern[0] : AddChild("RecurrencePattern", p_returnType)).Proxy;
                case "AddMemberEx":
                    MapiObject member = AddChild("Members", typeof(RDOAddressEntry));
                    member["Name"] = p_args[0];
                    member["Address"] = p_args[1];
                    member["Type"] = p_args[2];
                    return null;
                case "AddPicture":
                    this["Picture"] = File.ReadAllBytes((string)p_args[0]);
                    return null;
            }
            if (p_name.StartsWith("get_") && p_args.Length == 0)
            {
                string key = p_name.Substring(4);
                if (p_returnType.IsInterface && typeof(IEnumerable).IsAssignableFrom(p_returnType))
                    return new MapiList(this, key, p_returnType).GetTransparentProxy();
                return As(this[key], p_returnType);
            }
            if (p_name.StartsWith("set_") && p_args.Length == 1)
            {
                this[p_name.Substring(4)] = p_args[0];
                return null;
            }
            throw new NotSupportedException(m_type.Name + "." + p_name);
        }

        /// <summary>A property named by text must be a DASL name, a URI that starts with its scheme ("http:", "urn:", "DAV:"); any other name is refused.</summary>
        private static string FieldName(object p_name)
        {
            string name = Convert.ToString(p_name);
            if (p_name is string && !Regex.IsMatch(name, "^[A-Za-z][A-Za-z0-9+.-]*:"))
                throw new ArgumentException("The property name is not valid: '" + name + "'");
            return name;
        }

        internal static object As(object p_value, Type p_type)
        {
            // Nothing set: a text property reads as empty text, a value as its default.
            if (p_value == null)
                return p_type == typeof(string) ? "" : p_type.IsValueType && p_type != typeof(void) ? Activator.CreateInstance(p_type) : null;
            if (p_type.IsInstanceOfType(p_value))
                return p_value;
            if (p_type.IsEnum)
                return Enum.ToObject(p_type, p_value);
            return Convert.ChangeType(p_value, p_type, CultureInfo.InvariantCulture);
        }

        /// <summary>Reads the file into this item: iCal and vCard files are kept as text, anything else is read as an RFC822 mail.</summary>
        private void Import(string p_path, int p_format)
        {
            // Imported iCal and vCard files are only kept as raw text under "ImportedText" and
            // fill no item properties, whereas Redemption parses them into the appointment or
            // contact fields. Every other format, MSG included, is read here by MimeKit as an
            // RFC822 message.
            if (p_format == (int)rdoSaveAsType.olICal || p_format == (int)rdoSaveAsType.olVCard)
            {
                this["ImportedText"] = File.ReadAllText(p_path);
                return;
            }
            MimeMessage message = MimeMessage.Load(p_path);
            this["Size"] = (int)new FileInfo(p_path).Length;
            this["Subject"] = message.Subject;
            MailboxAddress sender = message.Sender ?? message.From.Mailboxes.FirstOrDefault();
            if (sender != null)
            {
                this["SenderName"] = string.IsNullOrEmpty(sender.Name) ? sender.Address : sender.Name;
                this["SenderEmailAddress"] = sender.Address;
                this["SenderEmailType"] = "SMTP";
            }
            if (message.Date != DateTimeOffset.MinValue)
                this["SentOn"] = message.Date.LocalDateTime;
            AddRecipients("To", message.To, 1);
            AddRecipients("CC", message.Cc, 2);
            AddRecipients("BCC", message.Bcc, 3);
            this["Body"] = message.TextBody;
            this["HTMLBody"] = message.HtmlBody;
            foreach (MimeEntity entity in message.Attachments)
            {
                var data = new MemoryStream();
                string fileName;
                if (entity is MessagePart)
                {
                    ((MessagePart)entity).Message.WriteTo(data);
                    fileName = (entity.ContentDisposition != null ? entity.ContentDisposition.FileName : null) ?? "Untitled.eml";
                }
                else
                {
                    ((MimePart)entity).Content.DecodeTo(data);
                    fileName = ((MimePart)entity).FileName;
                }
                MapiObject attachment = AddChild("Attachments", typeof(RDOAttachment));
                attachment["FileName"] = fileName;
                attachment["DisplayName"] = fileName;
                attachment["Data"] = data.ToArray();
            }
        }

        private void AddRecipients(string p_field, InternetAddressList p_list, int p_type)
        {
            var names = new List<string>();
            foreach (MailboxAddress mailbox in p_list.Mailboxes)
            {
                MapiObject recipient = AddChild("Recipients", typeof(RDOAddressEntry));
                recipient["Name"] = string.IsNullOrEmpty(mailbox.Name) ? mailbox.Address : mailbox.Name;
                recipient["Address"] = mailbox.Address;
                recipient["Type"] = p_type;
                names.Add((string)recipient["Name"]);
            }
            this[p_field] = names.Count > 0 ? string.Join("; ", names) : null;
        }
    }

    /// <summary>A collection of a MAPI object (its Folders, Items, Attachments, UserProperties or Recipients); indexes are 1-based.</summary>
    internal class MapiList : MapiProxy
    {
        private readonly MapiObject m_owner;
        private readonly string m_role;

        internal MapiList(MapiObject p_owner, string p_role, Type p_type) : base(p_type)
        {
            m_owner = p_owner;
            m_role = p_role;
        }

        protected override object Call(string p_name, object[] p_args, Type p_returnType)
        {
            List<MapiObject> list = m_owner.List(m_role);
            switch (p_name)
            {
                case "get_Count":
                    return list.Count;
                case "GetEnumerator":
                    return list.Select(o => o.Proxy).ToList().GetEnumerator();
                case "get__Item":
                case "Item":
                    return list[Convert.ToInt32(p_args[0]) - 1].Proxy;
                case "Remove":
                    list.RemoveAt(Convert.ToInt32(p_args[0]) - 1);
                    return null;
                case "Find":
                    MapiObject found = list.FirstOrDefault(p => p.Name == (string)p_args[0]);
                    return found == null ? null : found.Proxy;
                case "Add":
                    return Add(list, p_args, p_returnType).Proxy;
            }
            throw new NotSupportedException(m_type.Name + "." + p_name);
        }

        private MapiObject Add(List<MapiObject> p_list, object[] p_args, Type p_returnType)
        {
            MapiObject added;
            switch (m_role)
            {
                case "Folders":
                    string name = (string)p_args[0];
                    if (p_list.Any(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase)))
                        throw new COMException("MAPI_E_COLLISION: folder '" + name + "' already exists");
                    added = m_owner.AddChild(m_role, typeof(RDOFolder));
                    added["Name"] = name;
                    added["DefaultItemType"] = DefaultItemType(Given(p_args[1]) ? Convert.ToInt32(p_args[1]) : 0);
                    return added;
                case "Items":
                    int kind = Given(p_args[0]) ? Convert.ToInt32(p_args[0]) : Convert.ToInt32(m_owner["DefaultItemType"]);
                    Type itemType;
                    string messageClass;
                    ItemKind((rdoItemType)kind, out itemType, out messageClass);
                    added = new MapiObject(itemType, m_owner, m_owner.m_store) { m_pendingIn = p_list };
                    added["MessageClass"] = messageClass;
                    return added;
                case "Attachments":
                    // Only a file path is accepted as the source, and the file is read right away.
                    // Redemption also takes a message or other item object as the source.
                    string source = (string)p_args[0];
                    added = new MapiObject(typeof(RDOAttachment), m_owner, m_owner.m_store);
                    added["FileName"] = Path.GetFileName(source);
                    added["Data"] = File.ReadAllBytes(source);
                    added["Type"] = Given(p_args[1]) ? p_args[1] : null;
                    added["Position"] = Given(p_args[2]) ? p_args[2] : null;
                    added["DisplayName"] = Given(p_args[3]) ? p_args[3] : added["FileName"];
                    p_list.Add(added);
                    return added;
                case "UserProperties":
                    added = m_owner.AddChild(m_role, typeof(RDOUserProperty));
                    added["Name"] = p_args[0];
                    added["Type"] = p_args[1];
                    return added;
                default: // Recipients
                    added = m_owner.AddChild(m_role, typeof(RDOAddressEntry));
                    added["Name"] = p_args[0];
                    added["Type"] = 1;
                    return added;
            }
        }

        /// <summary>The kind of item a folder made for the given default folder holds.</summary>
        private static int DefaultItemType(int p_defaultFolder)
        {
            switch ((rdoDefaultFolders)p_defaultFolder)
            {
                case rdoDefaultFolders.olFolderCalendar: return (int)rdoItemType.olAppointmentItem;
                case rdoDefaultFolders.olFolderContacts: return (int)rdoItemType.olContactItem;
                case rdoDefaultFolders.olFolderTasks: return (int)rdoItemType.olTaskItem;
                case rdoDefaultFolders.olFolderJournal: return (int)rdoItemType.olJournalItem;
                case rdoDefaultFolders.olFolderNotes: return (int)rdoItemType.olNoteItem;
                default: return (int)rdoItemType.olMailItem;
            }
        }

        private static void ItemKind(rdoItemType p_kind, out Type p_type, out string p_messageClass)
        {
            switch (p_kind)
            {
                case rdoItemType.olAppointmentItem: p_type = typeof(RDOAppointmentItem); p_messageClass = "IPM.Appointment"; break;
                case rdoItemType.olContactItem: p_type = typeof(RDOContactItem); p_messageClass = "IPM.Contact"; break;
                case rdoItemType.olTaskItem: p_type = typeof(RDOTaskItem); p_messageClass = "IPM.Task"; break;
                case rdoItemType.olJournalItem: p_type = typeof(RDOJournalItem); p_messageClass = "IPM.Activity"; break;
                case rdoItemType.olNoteItem: p_type = typeof(RDONoteItem); p_messageClass = "IPM.StickyNote"; break;
                case rdoItemType.olDistributionListItem: p_type = typeof(RDODistListItem); p_messageClass = "IPM.DistList"; break;
                default: p_type = typeof(RDOMail); p_messageClass = "IPM.Note"; break;
            }
        }
    }
}
