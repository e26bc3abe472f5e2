// Stands in for Aspose.Email.Mapi (MapiMessage and the MAPI property types MessagingHelper uses), which needs a paid
// licence and is not used here. MapiMessage.Save writes the Outlook .msg with MsgKit; the HTML of an RTF body comes from
// RtfPipe. Properties MsgKit knows by tag are written through it; others (and the creation and modification times,
// which MsgKit sets itself) stay in the message but are not written.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using MsgKit.Enums;

namespace Aspose.Email.Mapi
{
    public enum BodyContentType { PlainText, Html, Rtf }

    public enum OutlookMessageFormat { Ascii, Unicode }

    [Flags]
    public enum MapiMessageFlags : uint
    {
        MSGFLAG_READ = 0x1,
        MSGFLAG_UNMODIFIED = 0x2,
        MSGFLAG_SUBMIT = 0x4,
        MSGFLAG_UNSENT = 0x8,
        MSGFLAG_HASATTACH = 0x10,
    }

    /// <summary>MAPI property tags (id in the high word, type in the low word).</summary>
    public static class MapiPropertyTag
    {
        public const long PR_SENSITIVITY = 0x00360003;
        public const long PR_TRANSPORT_MESSAGE_HEADERS = 0x007D001F;
        public const long PR_HTML = 0x10130102;
        public const long PR_CREATION_TIME = 0x30070040;
        public const long PR_LAST_MODIFICATION_TIME = 0x30080040;
    }

    public class MapiProperty
    {
        public long Tag { get; }
        public byte[] Data { get; }

        public MapiProperty(long tag, byte[] data)
        {
            Tag = tag;
            Data = data;
        }
    }

    public class MapiPropertyCollection : Dictionary<long, MapiProperty>
    {
    }

    public class MapiConversionOptions
    {
        public bool UseBodyCompression { get; set; }
        public OutlookMessageFormat Format { get; set; }

        public static MapiConversionOptions UnicodeFormat
        {
            get { return new MapiConversionOptions { Format = OutlookMessageFormat.Unicode }; }
        }
    }

    public class MapiMessage : IDisposable
    {
        private MailMessage m_source;
        private bool m_compressRtf;
        private string m_bodyText;
        private string m_bodyRtf;

        public MapiPropertyCollection Properties { get; } = new MapiPropertyCollection();
        public MapiMessageFlags Flags { get; private set; } = MapiMessageFlags.MSGFLAG_UNSENT;
        public string[] Categories { get; set; }
        public string SentRepresentingEmailAddress { get; set; }
        public string SentRepresentingName { get; set; }
        public DateTime ClientSubmitTime { get; set; }
        public DateTime DeliveryTime { get; set; }

        public static MapiMessage FromMailMessage(MailMessage message, MapiConversionOptions options)
        {
            MapiMessage msg = new MapiMessage();
            // The stub keeps a reference to the MailMessage and reads its sender, subject,
            // recipients, headers and attachments only in Save. Changes made to the MailMessage
            // after conversion therefore still reach the .msg, unlike Aspose.Email, which copies
            // them into the MapiMessage when it is created.
            msg.m_source = message;
            // Only UseBodyCompression is taken from the options. Format is ignored, so Ascii and
            // Unicode give the same file here, unlike Aspose.Email, which writes the .msg in the
            // format asked for.
            msg.m_compressRtf = options.UseBodyCompression;
            msg.m_bodyText = message.Mime.TextBody;
            if (message.Mime.HtmlBody != null)
                msg.SetBodyContent(message.Mime.HtmlBody, BodyContentType.Html);
            if (message.Date != DateTime.MinValue)
                msg.ClientSubmitTime = message.Date;
            return msg;
        }

        public string BodyHtml
        {
            get { return HtmlProperty() ?? (m_bodyRtf == null ? null : RtfPipe.Rtf.ToHtml(m_bodyRtf)); }
        }

        private string HtmlProperty()
        {
            return Properties.TryGetValue(MapiPropertyTag.PR_HTML, out MapiProperty html) ? Encoding.UTF8.GetString(html.Data) : null;
        }

        public void SetBodyContent(string content, BodyContentType contentType)
        {
            switch (contentType)
            {
                case BodyContentType.PlainText:
                    m_bodyText = content;
                    break;
                case BodyContentType.Html:
                    SetProperty(new MapiProperty(MapiPropertyTag.PR_HTML, Encoding.UTF8.GetBytes(content)));
                    break;
                case BodyContentType.Rtf:
                    m_bodyRtf = content;
                    Properties.Remove(MapiPropertyTag.PR_HTML);
                    break;
            }
        }

        public void SetProperty(MapiProperty property)
        {
            Properties[property.Tag] = property;
        }

        public void SetMessageFlags(MapiMessageFlags flags)
        {
            Flags = flags;
        }

        public void Save(string fileName)
        {
            MailMessage source = m_source ?? new MailMessage();
            MailAddress from = source.From ?? new MailAddress("", "", true);
            MsgKit.Sender sender = new MsgKit.Sender(from.Address, from.DisplayName, AddressType.Smtp, MessageFormat.TextAndHtml, false, false);
            MsgKit.Representing representing = string.IsNullOrEmpty(SentRepresentingEmailAddress) && string.IsNullOrEmpty(SentRepresentingName)
                ? null
                : new MsgKit.Representing(SentRepresentingEmailAddress, SentRepresentingName, AddressType.Smtp);
            bool draft = (Flags & MapiMessageFlags.MSGFLAG_UNSENT) != 0;

            using (MsgKit.Email email = new MsgKit.Email(sender, representing, source.Subject, draft, false, false))
            {
                foreach (MailAddress to in source.To)
                    email.Recipients.AddTo(to.Address, to.DisplayName, AddressType.Smtp, MapiObjectType.MAPI_MAILUSER, RecipientRowDisplayType.MessagingUser);
                foreach (MailAddress cc in source.CC)
                    email.Recipients.AddCc(cc.Address, cc.DisplayName, AddressType.Smtp, MapiObjectType.MAPI_MAILUSER, RecipientRowDisplayType.MessagingUser);
                foreach (MailAddress bcc in source.Bcc)
                    email.Recipients.AddBcc(bcc.Address, bcc.DisplayName, AddressType.Smtp, MapiObjectType.MAPI_MAILUSER, RecipientRowDisplayType.MessagingUser);

                email.InternetMessageId = string.IsNullOrEmpty(source.MessageId) ? null : "<" + source.MessageId + ">";
                email.Importance = source.Priority == MailPriority.Low ? MessageImportance.IMPORTANCE_LOW
                    : source.Priority == MailPriority.High ? MessageImportance.IMPORTANCE_HIGH : MessageImportance.IMPORTANCE_NORMAL;
                if (ClientSubmitTime != DateTime.MinValue)
                    email.SentOn = ClientSubmitTime.ToUniversalTime();
                if (DeliveryTime != DateTime.MinValue)
                    email.ReceivedOn = DeliveryTime.ToUniversalTime();
                // without explicit transport headers, the message's own header lines are its transport headers
                email.TransportMessageHeadersText = source.Headers.ToString();

                email.BodyText = m_bodyText;
                email.BodyHtml = HtmlProperty();
                if (m_bodyRtf != null)
                {
                    email.BodyRtf = m_bodyRtf;
                    email.BodyRtfCompressed = m_compressRtf;
                }

                foreach (Attachment attachment in source.Attachments)
                {
                    bool inline = attachment.ContentDisposition.Inline;
                    email.Attachments.Add(new System.IO.MemoryStream(attachment.Data), attachment.Name, inline ? 0 : -1, inline, attachment.ContentId);
                }

                // MsgKit writes named properties by number only: the categories go to PidLidCategories, not to the
                // string-named "Keywords" that some readers look for
                if (Categories != null && Categories.Length > 0)
                    email.AddProperty(MsgKit.NamedPropertyTags.PidLidCategories, Categories);

                foreach (MapiProperty property in Properties.Values)
                {
                    // MsgKit writes the creation and modification time of the saving itself: these two stay here only
                    if (property.Tag == MapiPropertyTag.PR_HTML || property.Tag == MapiPropertyTag.PR_CREATION_TIME
                        || property.Tag == MapiPropertyTag.PR_LAST_MODIFICATION_TIME)
                        continue;
                    if (property.Tag == MapiPropertyTag.PR_TRANSPORT_MESSAGE_HEADERS)
                    {
                        email.TransportMessageHeadersText = Encoding.Unicode.GetString(property.Data);
                        continue;
                    }
                    MsgKit.PropertyTags.PropertyTag tag = FindMsgKitTag(property.Tag);
                    if (tag != null)
                        email.AddProperty(tag, ToValue(tag.Type, property.Data), PropertyFlags.PROPATTR_READABLE | PropertyFlags.PROPATTR_WRITABLE);
                }

                email.Save(fileName);
            }
        }

        // the MsgKit tag of the same id and type, if MsgKit names one
        private static MsgKit.PropertyTags.PropertyTag FindMsgKitTag(long tag)
        {
            return typeof(MsgKit.PropertyTags).GetProperties(BindingFlags.Public | BindingFlags.Static)
                .Where(p => p.PropertyType == typeof(MsgKit.PropertyTags.PropertyTag))
                .Select(p => (MsgKit.PropertyTags.PropertyTag)p.GetValue(null))
                .FirstOrDefault(t => t.Id == (ushort)(tag >> 16) && (ushort)t.Type == (ushort)(tag & 0xFFFF));
        }

        private static object ToValue(PropertyType type, byte[] data)
        {
            switch (type)
            {
                case PropertyType.PT_LONG: return BitConverter.ToInt32(data, 0);
                case PropertyType.PT_SYSTIME: return DateTime.FromFileTimeUtc(BitConverter.ToInt64(data, 0));
                case PropertyType.PT_UNICODE: return Encoding.Unicode.GetString(data);
                default: return data;
            }
        }

        public void Dispose() { }
    }
}
