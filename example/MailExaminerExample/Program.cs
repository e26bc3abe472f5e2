/*
 * Builds one sample HTML mail with a small text attachment and prints a preview line. It then
 * saves the mail as EML and .msg, prints its SHA-256, and writes the mail into an Inbox folder and
 * a contact into a Contacts folder of a new PST. The only argument names the output folder. Its
 * temp subfolder is the scratch storage handed to the conversions and the PST writer, and is
 * deleted at the end.
 */
using System;
using System.IO;
using PrinoVex.UIFramework;
using PSTWriter;
using TORTEZA.MessagingHelper;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;

namespace MailExaminerExample
{
    /// <summary>
    /// Calls each part the way a caller would: a preview of a mail, the mail as EML and .msg with its fingerprint,
    /// and the mail and a contact written into a PST (on the Redemption stand-in).
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // Any other argument count prints the usage and exits with 2; a run that gets through
            // every step returns 0.
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: MailExaminerExample.exe <output folder>");
                return 2;
            }
            // GetFullPath resolves a relative argument against the current directory, so every
            // path built and printed below is absolute.
            string outputFolder = Path.GetFullPath(args[0]);
            string tempFolder = Path.Combine(outputFolder, "temp");
            // CreateDirectory also creates the missing output folder above temp, and does nothing
            // when the folder already exists.
            Directory.CreateDirectory(tempFolder);

            Mail mail = new Mail
            {
                Subject = "Project kickoff",
                SenderName = "Alice Smith",
                SenderEmailAddress = "alice@example.com",
                To = "bob@example.com; carol@example.com",
                HTMLBody = "<html><body><p>The agenda is attached.</p></body></html>",
                Body = "The agenda is attached.",
                BodyFormat = BodyFormat.BODY_FORMAT_HTML,
                SentOn = new DateTime(2026, 12, 1, 9, 30, 0),
                ReceivedDateTime = new DateTime(2026, 12, 1, 9, 31, 0),
                Attachments = new AttachmentList { new Attachment { FileName = "agenda.txt", AsArray = System.Text.Encoding.UTF8.GetBytes("1. Budget\r\n2. Hiring\r\n") } },
                AttachmentCount = 1
            };

            // 001: the preview of the mail
            PreviewDetails preview = new PreviewDetails { SentOn = mail.SentOn.ToString("u"), Subject = mail.Subject, From = mail.SenderEmailAddress, To = mail.To, HTMLBody = mail.HTMLBody, Body = mail.Body };
            Console.WriteLine("preview: " + preview.Subject + ", from " + preview.From + " to " + preview.To);

            // 002: EML, .msg and fingerprint
            MailManipulator manipulator = new MailManipulator();
            string emlPath = Path.Combine(outputFolder, "kickoff.eml");
            string msgPath = Path.Combine(outputFolder, "kickoff.msg");
            // Both conversions take the mail by ref and may replace what the variable holds. The
            // .msg conversion, the hash and the PST export then work on the mail as it stands
            // after these calls.
            Console.WriteLine("wrote " + emlPath + ": " + manipulator.convertEmailItemToEml(ref mail, emlPath, tempFolder));
            Console.WriteLine("wrote " + msgPath + ": " + manipulator.convertEmailItemToMsg(ref mail, msgPath, tempFolder));
            // The hash is taken only after both conversions, so it covers the mail as they left
            // it.
            Console.WriteLine("SHA-256: " + manipulator.GetSHA256Value(mail));

            // 003: the mail and a contact into a PST
            string pstPath = Path.Combine(outputFolder, "export.pst");
            RedemptionWriter writer = new RedemptionWriter(SysWriterCommon.Mode.CREATE, pstPath, 1L << 30, 0);
            // The handlers are attached before any AddItem call, so the events of both items reach
            // the console.
            writer.OnExportSuccess += info => Console.WriteLine("exported into " + info.FolderPath);
            writer.OnExportFailure += info => Console.WriteLine("failed in " + info.FolderPath + ": " + info.ErrorMsg);
            Folder inbox = new Folder { m_folderPath = "Inbox", m_FolderType = FolderType.Emails };
            Folder contacts = new Folder { m_folderPath = "Contacts", m_FolderType = FolderType.Contacts };
            ContactItem contact = new ContactItem { FullName = "Bob Jones", FirstName = "Bob", LastName = "Jones", Email1Address = "bob@example.com" };
            writer.AddFolder(inbox);
            writer.AddFolder(contacts);
            writer.AddItem(inbox, new CreateParams { objGenericMsgItem = mail, TempStorageFolderPath = tempFolder });
            writer.AddItem(contacts, new CreateParams { objGenericMsgItem = contact, TempStorageFolderPath = tempFolder });
            // Release comes after the last item. The printed name is read from the writer
            // afterwards instead of reusing pstPath.
            writer.Release();
            Console.WriteLine("wrote " + writer.m_pstFileName);

            // The recursive delete also removes any files left inside temp. It is reached only
            // when no step above threw; an exception leaves the folder on disk.
            Directory.Delete(tempFolder, true);
            return 0;
        }
    }
}
