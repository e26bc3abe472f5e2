using System;
using System.IO;
using System.Linq;
using System.Text;
using TORTEZA.SysMessagingItems;

namespace MessagingHelper.Tests
{
    /// <summary>The sample Mail of the tests and a scratch folder for each test.</summary>
    internal static class SampleMail
    {
        /// <summary>
        /// The cid reference matches the ContentID of the hidden logo attachment. The fingerprint
        /// test hashes this exact string as the body.
        /// </summary>
        public const string Html = "<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"></head>"
            + "<body><p>Quarterly figures</p><img src=\"cid:logo@sample\"></body></html>";

        // two recipients, an HTML body, a plain and an inline attachment and an embedded Mail
        public static Mail Build()
        {
            // This is used only as an embedded message. Its subject is also the attachment's
            // FileName, which the fingerprints take in.
            Mail inner = new Mail { Subject = "Inner note", Body = "inner text", SenderEmailAddress = "erin@example.com", SenderName = "Erin", To = "alice@example.com" };
            Mail mail = new Mail
            {
                Subject = "Quarterly report",
                SenderName = "Alice Sender",
                SenderEmailAddress = "alice@example.com",
                To = "bob@example.com;carol@example.com",
                HTMLBody = Html,
                BodyFormat = BodyFormat.BODY_FORMAT_HTML,
                SentOn = new DateTime(2024, 3, 5, 10, 30, 0),
                InternetMessageID = "<sample-1@example.com>",
                Importance = 2,
                Attachments = new AttachmentList(),
            };
            mail.Attachments.Add(new Attachment { FileName = "report.txt", AsArray = Encoding.ASCII.GetBytes("plain attachment") });
            // Being hidden and carrying the ContentID the body refers to makes this the inline
            // image.
            mail.Attachments.Add(new Attachment { FileName = "logo.png", AsArray = new byte[] { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3 }, Hidden = true, ContentID = "logo@sample" });
            // The embedded attachment has no bytes; its content is the Mail.
            mail.Attachments.Add(new Attachment { FileName = "Inner note", Extension = ".eml", IsEmbeded = true, EmbeddedMessage = inner });
            return mail;
        }

        /// <summary>An empty folder "out" in a folder of its own.</summary>
        public static string NewFolder()
        {
            // A fresh GUID for each call keeps tests running side by side out of each other's
            // folders.
            string root = Path.Combine(Path.GetTempPath(), "mh-tests", Guid.NewGuid().ToString("N"));
            // "out" sits one level down, so a file named folder + '\\' + name on Linux lands in
            // root, where LeftOver looks.
            string output = Path.Combine(root, "out");
            Directory.CreateDirectory(output);
            return output;
        }

        /// <summary>Files left in the folder or beside it: the conversions name temporary files folder + '\\' + name,
        /// which on Linux is a file beside the folder.</summary>
        public static string[] LeftOver(string folder, params string[] outputs)
        {
            // Except matches whole paths, so the outputs must be passed as full paths. It also
            // drops duplicates.
            return Directory.GetFiles(folder).Concat(Directory.GetFiles(Path.GetDirectoryName(folder))).Except(outputs).ToArray();
        }
    }
}
