// Stands in for Aspose.Email (namespace Aspose.Email: MailMessage, MailAddress, Attachment, License ...), which needs a
// paid licence and is not used here. Only the members MessagingHelper calls. A MailMessage holds a MimeKit message
// (headers, subject, date, Message-ID, and the body of a loaded EML); MapiMessage.FromMailMessage turns it into a .msg.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using MimeKit;

namespace Aspose.Email
{
    public enum MailPriority { Low, Normal, High }

    public class EmlLoadOptions { }

    public class SaveOptions
    {
        public static readonly SaveOptions DefaultMsgUnicode = new SaveOptions();
    }

    /// <summary>Licence of the real library. This stand-in has none to give: SetLicense always refuses.</summary>
    public class License
    {
        public void SetLicense(string licenseName)
        {
            throw new InvalidOperationException("Aspose.Email stand-in: no licence can be set (" + licenseName + ")");
        }
    }

    public class MailAddress
    {
        public string Address { get; }
        public string DisplayName { get; }

        public MailAddress(string address) : this(address, null, false) { }
        public MailAddress(string address, bool ignoreValidation) : this(address, null, ignoreValidation) { }
        public MailAddress(string address, string displayName) : this(address, displayName, false) { }

        public MailAddress(string address, string displayName, bool ignoreValidation)
        {
            if (!ignoreValidation)
            {
                // "Name <a@b>" or "a@b"; MimeKit throws ParseException when it is no address
                MailboxAddress parsed = MailboxAddress.Parse(address);
                address = parsed.Address;
                if (string.IsNullOrEmpty(displayName))
                    displayName = parsed.Name;
            }
            Address = address;
            DisplayName = displayName;
        }
    }

    public class MailAddressCollection : List<MailAddress>
    {
        public void Add(string addresses)
        {
            foreach (MailboxAddress mailbox in InternetAddressList.Parse(addresses).Mailboxes)
                Add(new MailAddress(mailbox.Address, mailbox.Name, true));
        }
    }

    public class ContentDisposition
    {
        public string FileName { get; set; }
        public bool Inline { get; set; }
        public DateTime CreationDate { get; set; }
        public long Size { get; set; }
    }

    public class Attachment : IDisposable
    {
        public string Name { get; set; }
        public string ContentId { get; set; }
        public ContentDisposition ContentDisposition { get; } = new ContentDisposition();
        internal byte[] Data { get; }

        public Attachment(string fileName)
        {
            Data = File.ReadAllBytes(fileName);
            Name = Path.GetFileName(fileName);
        }

        internal Attachment(byte[] data, string name)
        {
            Data = data;
            Name = name;
        }

        /// <summary>
        /// Dispose does nothing in this stub, unlike Aspose.Email, whose Attachment releases its
        /// content stream.
        /// </summary>
        public void Dispose() { }
    }

    /// <summary>The message's header lines (the MimeKit message's headers).</summary>
    public class HeaderCollection
    {
        private readonly HeaderList m_headers;

        internal HeaderCollection(HeaderList headers) { m_headers = headers; }

        public void Add_(string name, string value)
        {
            m_headers.Add(name, value);
        }

        public override string ToString()
        {
            StringBuilder text = new StringBuilder();
            foreach (Header header in m_headers)
                text.Append(header.Field).Append(": ").Append(header.Value).Append("\r\n");
            return text.ToString();
        }
    }

    public class MailMessage : IDisposable
    {
        internal MimeMessage Mime { get; }
        public HeaderCollection Headers { get; }
        public MailAddress From { get; set; }
        public MailAddressCollection To { get; } = new MailAddressCollection();
        public MailAddressCollection CC { get; } = new MailAddressCollection();
        public MailAddressCollection Bcc { get; } = new MailAddressCollection();
        public List<Attachment> Attachments { get; } = new List<Attachment>();
        public MailPriority Priority { get; set; } = MailPriority.Normal;
        public Encoding BodyEncoding { get; set; }

        public MailMessage() : this(new MimeMessage()) { }

        private MailMessage(MimeMessage mime)
        {
            Mime = mime;
            Headers = new HeaderCollection(mime.Headers);
        }

        public string Subject
        {
            get { return Mime.Subject; }
            set { Mime.Subject = value; }
        }

        public DateTime Date
        {
            get { return Mime.Date.DateTime; }
            set { Mime.Date = value == DateTime.MinValue ? DateTimeOffset.MinValue : new DateTimeOffset(value); }
        }

        public string MessageId
        {
            get { return Mime.MessageId; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    Mime.Headers.Remove(HeaderId.MessageId);
                else
                    Mime.MessageId = value;
            }
        }

        /// <summary>
        /// The options argument is ignored in this stub, unlike Aspose.Email, which applies the
        /// settings in EmlLoadOptions while loading.
        /// </summary>
        public static MailMessage Load(string fileName, EmlLoadOptions options)
        {
            MailMessage message = new MailMessage(MimeMessage.Load(fileName));
            MimeMessage mime = message.Mime;
            MailboxAddress from = mime.From.Mailboxes.FirstOrDefault();
            if (from != null)
                message.From = new MailAddress(from.Address, from.Name, true);
            AddAll(message.To, mime.To);
            AddAll(message.CC, mime.Cc);
            AddAll(message.Bcc, mime.Bcc);
            foreach (MimeEntity entity in mime.Attachments)
            {
                using (MemoryStream data = new MemoryStream())
                {
                    if (entity is MessagePart messagePart)
                        messagePart.Message.WriteTo(data);
                    else
                        ((MimePart)entity).Content.DecodeTo(data);
                    Attachment attachment = new Attachment(data.ToArray(), entity.ContentDisposition?.FileName ?? entity.ContentType.Name);
                    attachment.ContentId = entity.ContentId;
                    message.Attachments.Add(attachment);
                }
            }
            return message;
        }

        private static void AddAll(MailAddressCollection target, InternetAddressList source)
        {
            foreach (MailboxAddress mailbox in source.Mailboxes)
                target.Add(new MailAddress(mailbox.Address, mailbox.Name, true));
        }

        /// <summary>
        /// The options argument is ignored in this stub, which always writes an Outlook .msg
        /// through MapiMessage. Aspose.Email instead picks the output format, such as EML, MSG or
        /// MHTML, from the SaveOptions it is given.
        /// </summary>
        public void Save(string fileName, SaveOptions options)
        {
            using (Mapi.MapiMessage msg = Mapi.MapiMessage.FromMailMessage(this, Mapi.MapiConversionOptions.UnicodeFormat))
                msg.Save(fileName);
        }

        public void Dispose() { }
    }
}
