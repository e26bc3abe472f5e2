// Stands in for Chilkat.Email (Chilkat's e-mail object, not served), only the members MessagingHelper calls.
// The message is built and written as an EML by MimeKit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MimeKit;
using MimeKit.Utils;

namespace Chilkat
{
    public class Email : IDisposable
    {
        private readonly List<KeyValuePair<string, string>> m_headerFields = new List<KeyValuePair<string, string>>();
        private readonly List<string> m_to = new List<string>();
        private readonly List<string> m_cc = new List<string>();
        private readonly List<string> m_bcc = new List<string>();
        private readonly BodyBuilder m_body = new BodyBuilder();

        public string From { get; set; }
        public string FromName { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string Charset { get; set; } = "utf-8";
        public DateTime LocalDate { get; set; }

        /// <summary>Adds a header line; an empty value removes the field.</summary>
        public void AddHeaderField(string name, string value)
        {
            if (string.IsNullOrEmpty(value))
                m_headerFields.RemoveAll(f => string.Equals(f.Key, name, StringComparison.OrdinalIgnoreCase));
            else
                m_headerFields.Add(new KeyValuePair<string, string>(name, value));
        }

        public void AddTo(string name, string address) { m_to.Add(Format(name, address)); }
        public void AddCC(string name, string address) { m_cc.Add(Format(name, address)); }
        /// <summary>Bcc recipients are kept with the mail but not written into the saved EML.</summary>
        public void AddBcc(string name, string address) { m_bcc.Add(Format(name, address)); }
        public void AddMultipleTo(string addresses) { m_to.Add(addresses); }
        public void AddMultipleCC(string addresses) { m_cc.Add(addresses); }
        public void AddMultipleBcc(string addresses) { m_bcc.Add(addresses); }

        public void AddHtmlAlternativeBody(string html)
        {
            m_body.HtmlBody = html;
        }

        public void AddDataAttachment(string fileName, byte[] data)
        {
            m_body.Attachments.Add(fileName, data);
        }

        /// <summary>Adds an inline part for the HTML body and returns its new Content-ID.</summary>
        public string AddRelatedData(string fileName, byte[] data)
        {
            MimeEntity related = m_body.LinkedResources.Add(fileName, data);
            related.ContentId = MimeUtils.GenerateMessageId();
            return related.ContentId;
        }

        public bool SaveEml(string path)
        {
            MimeMessage message = new MimeMessage();
            message.Headers.Clear();
            // Content-* lines describe the body written below, so copied ones are left out
            foreach (KeyValuePair<string, string> field in m_headerFields)
                if (!field.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                    message.Headers.Add(field.Key, field.Value);
            if (!string.IsNullOrEmpty(From))
                message.Headers.Add(HeaderId.From, Format(FromName, From));
            if (m_to.Count > 0)
                message.Headers.Add(HeaderId.To, string.Join(", ", m_to));
            if (m_cc.Count > 0)
                message.Headers.Add(HeaderId.Cc, string.Join(", ", m_cc));
            if (Subject != null)
                message.Subject = Subject;
            if (LocalDate != DateTime.MinValue)
                message.Date = new DateTimeOffset(LocalDate);

            m_body.TextBody = Body;
            message.Body = m_body.ToMessageBody();
            Encoding encoding = Encoding.GetEncoding(Charset);
            foreach (TextPart text in message.BodyParts.OfType<TextPart>().Where(p => !p.IsAttachment).ToList())
                text.SetText(encoding, text.Text);

            message.WriteTo(path);
            return true;
        }

        // "Name <address>", or the address alone when there is no other name
        private static string Format(string name, string address)
        {
            if (string.IsNullOrEmpty(name) || name == address)
                return address;
            return "\"" + name.Replace("\"", "") + "\" <" + address + ">";
        }

        public void Dispose() { }
    }
}
