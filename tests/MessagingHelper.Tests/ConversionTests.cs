/*
 * Tests that turn one sample Mail into .eml and .msg files with MailManipulator and read the
 * results back with MimeKit and MsgReader, checking subject, addresses, bodies, inline and
 * attached parts, transport headers and the temporary files left in the output folder. Every
 * conversion gets a fresh folder from SampleMail.NewFolder. ToEml and ToMsg assert that the
 * converter returned true before anything is read. The Mail goes in by ref, so some tests also
 * check what a conversion changed on it: the header dictionary it filled, or the HTML it made from
 * RTF.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using MimeKit;
using MsgReader.Outlook;
using TORTEZA.MessagingHelper;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace MessagingHelper.Tests
{
    public class ConversionTests
    {
        /// <summary>
        /// Two Received headers with CRLF line ends, the first folded onto a tab-indented
        /// continuation line, plus X-Custom and To, Content-Type and Subject lines that must not
        /// override the mail's own address, body type or subject.
        /// </summary>
        private const string TransportHeader = "Received: from relay.example.com\r\n\tby mx.example.com; Tue, 5 Mar 2024 10:30:00 +0000\r\n"
            + "Received: from client.example.com by relay.example.com\r\nX-Custom: one\r\nTo: header@example.com\r\n"
            + "Content-Type: text/plain\r\nSubject: from header\r\n";

        /// <summary>
        /// The folder is handed back so a test can ask SampleMail.LeftOver what besides the output
        /// file is still there.
        /// </summary>
        private static string ToEml(Mail mail, out string folder)
        {
            folder = SampleMail.NewFolder();
            string eml = Path.Combine(folder, "mail.eml");
            Assert.True(new MailManipulator().convertEmailItemToEml(ref mail, eml, folder));
            return eml;
        }

        /// <summary>
        /// The returned Storage.Message holds the .msg file open, so callers dispose it with using.
        /// </summary>
        private static Storage.Message ToMsg(Mail mail, out string folder)
        {
            folder = SampleMail.NewFolder();
            string msg = Path.Combine(folder, "mail.msg");
            Assert.True(new MailManipulator().convertEmailItemToMsg(ref mail, msg, folder));
            return new Storage.Message(msg);
        }

        [Fact]
        public void ConvertEmailItemToEml_WritesAllPartsOfTheMail()
        {
            string eml = ToEml(SampleMail.Build(), out string folder);

            MimeMessage message = MimeMessage.Load(eml);
            Assert.Equal("Quarterly report", message.Subject);
            Assert.Equal("alice@example.com", message.From.Mailboxes.Single().Address);
            Assert.Equal("bob@example.com;carol@example.com", message.Headers[HeaderId.To]);
            Assert.Equal("sample-1@example.com", message.MessageId);
            Assert.Equal(XMessagePriority.Highest, message.XPriority);
            // The EML side gets a new content ID for the inline logo: the HTML must point to it
            // through cid: and must no longer name logo@sample, while the MSG test below keeps
            // logo@sample.
            MimePart logo = message.BodyParts.OfType<MimePart>().Single(p => p.FileName == "logo.png");
            Assert.False(logo.IsAttachment);
            Assert.Contains("cid:" + logo.ContentId, message.HtmlBody);
            Assert.DoesNotContain("logo@sample", message.HtmlBody);
            Assert.Equal("plain attachment", ((TextPart)message.Attachments.Single(a => a.ContentDisposition.FileName == "report.txt")).Text);
            // The inner mail arrives as a MessagePart, so MimeKit parses it and its subject can be
            // read.
            MessagePart inner = (MessagePart)message.Attachments.Single(a => a.ContentDisposition.FileName == "Inner note.eml");
            Assert.Equal("Inner note", inner.Message.Subject);
            Assert.Empty(SampleMail.LeftOver(folder, eml));
        }

        [Fact]
        public void ConvertEmailItemToMsg_WritesAllPartsOfTheMail()
        {
            using (Storage.Message msg = ToMsg(SampleMail.Build(), out string folder))
            {
                Assert.Equal("Quarterly report", msg.Subject);
                Assert.Equal("alice@example.com", msg.Sender.Email);
                Assert.Equal(new[] { "bob@example.com", "carol@example.com" }, msg.Recipients.Select(r => r.Email));
                Assert.Contains("<p>Quarterly figures</p>", msg.BodyHtml);
                // MsgReader gives the ID in angle brackets, while MimeKit's MessageId above gives
                // it without them.
                Assert.Equal("<sample-1@example.com>", msg.Id);
                List<Storage.Attachment> attachments = msg.Attachments.Cast<Storage.Attachment>().ToList();
                Assert.Equal("plain attachment", Encoding.ASCII.GetString(attachments.Single(a => a.FileName == "report.txt").Data));
                Storage.Attachment logo = attachments.Single(a => a.FileName == "logo.png");
                Assert.True(logo.IsInline);
                Assert.Equal("logo@sample", logo.ContentId);
                // In the MSG the inner mail stays raw EML bytes, which are checked as text for its
                // Subject line.
                Assert.Contains("Subject: Inner note", Encoding.ASCII.GetString(attachments.Single(a => a.FileName == "Inner note.eml").Data));
                Assert.Empty(SampleMail.LeftOver(folder, Path.Combine(folder, "mail.msg")));
            }
        }

        [Fact]
        public void Eml_SplitsExchangeListsAndKeepsAddressListsAndBcc()
        {
            Mail mail = SampleMail.Build();
            // X.500-style addresses separated by a comma, which the EML writer has to keep whole
            // rather than split at their slashes.
            mail.To = "/O=ORG/CN=RECIPIENTS/CN=BOB,/O=ORG/CN=RECIPIENTS/CN=CAROL";
            mail.CC = "dave@example.com,erin@example.com";
            mail.BCC = "frank@example.com";

            string[] lines = File.ReadAllLines(ToEml(mail, out _));

            // The blind copy line, spelled "Bcc : " with a space, must be the file's first line,
            // ahead of every other header.
            Assert.Equal("Bcc : frank@example.com", lines[0]);
            // Each X.500 address gets its own ";" and the two are joined with ", ".
            Assert.Contains("To: /O=ORG/CN=RECIPIENTS/CN=BOB;, /O=ORG/CN=RECIPIENTS/CN=CAROL;", lines);
            Assert.Contains("CC: dave@example.com, erin@example.com", lines);
        }

        [Fact]
        public void Msg_SplitsAddressListsIntoRecipients()
        {
            Mail mail = SampleMail.Build();
            mail.To = "bob@example.com;Carol <carol@example.com>";
            mail.CC = "dave@example.com,Erin Name";
            mail.BCC = "frank@example.com";

            using (Storage.Message msg = ToMsg(mail, out _))
            {
                Assert.Equal(new[] { "To:bob@example.com", "To:carol@example.com:Carol", "Cc:dave@example.com", "Cc::Erin Name", "Bcc:frank@example.com" },
                    msg.Recipients.Select(r => (r.Type + ":" + r.Email + ":" + r.DisplayName).TrimEnd(':')));
            }
        }

        [Fact]
        public void Eml_CopiesTransportHeadersButNotAddressesSubjectOrContentType()
        {
            Mail mail = SampleMail.Build();
            mail.TransportMessageHeader = TransportHeader;

            MimeMessage message = MimeMessage.Load(ToEml(mail, out _));

            // Runs of whitespace are collapsed because the folded first header keeps its line
            // break and tab; both Received headers must stay in their order.
            Assert.Equal(new[] { "from relay.example.com by mx.example.com; Tue, 5 Mar 2024 10:30:00 +0000", "from client.example.com by relay.example.com" },
                message.Headers.Where(h => h.Field == "Received").Select(h => Regex.Replace(h.Value, @"\s+", " ")));
            Assert.Equal("one", message.Headers["X-Custom"]);
            Assert.Equal("Quarterly report", message.Subject);
            Assert.DoesNotContain("header@example.com", message.Headers[HeaderId.To]);
            // As a side effect, the conversion parses the header text into
            // m_dictInternetHeaderProps: both Received values go under one key, and Content-Type
            // is left out.
            Assert.Equal(2, mail.m_dictInternetHeaderProps["Received"].Count);
            Assert.False(mail.m_dictInternetHeaderProps.ContainsKey("Content-Type"));
        }

        [Fact]
        public void Msg_TakesTransportHeadersFromTheTextOrFromTheHeaderDictionary()
        {
            Mail fromText = SampleMail.Build();
            fromText.TransportMessageHeader = TransportHeader;
            Mail fromDictionary = SampleMail.Build();
            // The second mail's headers are given as the dictionary alone; its To entry must not
            // reach the written headers.
            fromDictionary.m_dictInternetHeaderProps = new Dictionary<string, ArrayList> { { "X-Custom", new ArrayList { "two" } }, { "To", new ArrayList { "header@example.com" } } };

            using (Storage.Message msg = ToMsg(fromText, out _))
            {
                Assert.Contains("from client.example.com by relay.example.com", msg.TransportMessageHeaders);
                Assert.Contains("X-Custom: one", msg.TransportMessageHeaders);
            }
            using (Storage.Message msg = ToMsg(fromDictionary, out _))
            {
                Assert.Contains("X-Custom: two", msg.TransportMessageHeaders);
                Assert.DoesNotContain("header@example.com", msg.TransportMessageHeaders);
            }
        }

        // the charset of the HTML may be quoted, or unknown to the runtime: then the bytes are read as utf-8
        [Theory]
        [InlineData(-1, 28591, "content=\"text/html; charset=iso-8859-1\"", "iso-8859-1")]
        [InlineData(65001, 65001, "content=\"text/html; charset=iso-8859-1\"", "utf-8")]
        [InlineData(-1, 28591, "charset=\"iso-8859-1\"", "iso-8859-1")]
        [InlineData(-1, 65001, "content=\"text/html; charset=x-unknown\"", "utf-8")]
        public void HtmlBytesAreReadInTheCodePageOrElseInTheCharsetOfTheHtml(int codePage, int bytesCodePage, string meta, string charset)
        {
            // HTMLBody is cleared so that the converter has to decode ByteArrHtmlBody.
            Mail mail = SampleMail.Build();
            mail.HTMLBody = null;
            // Example: in row two the bytes are UTF-8 and InternetCodepage is 65001, so the meta's
            // iso-8859-1 is overruled and the HTML part is labelled utf-8; in row one the code
            // page is -1, so the meta's charset decides.
            mail.ByteArrHtmlBody = Encoding.GetEncoding(bytesCodePage).GetBytes("<html><head><meta " + meta + "></head><body>Grüße</body></html>");
            mail.InternetCodepage = codePage;

            MimeMessage message = MimeMessage.Load(ToEml(mail, out _));

            TextPart html = message.BodyParts.OfType<TextPart>().Single(p => p.IsHtml);
            Assert.Equal(charset, html.ContentType.Charset, true);
            Assert.Contains("Grüße", html.Text);
            // The same mail, as the EML conversion left it, must also give readable umlauts in the
            // MSG body.
            using (Storage.Message msg = ToMsg(mail, out _))
                Assert.Contains("Grüße", msg.BodyHtml);
        }

        [Fact]
        public void AttachmentsWhoseExtensionHoldsAPathCharacter_AreWrittenInTheFolder()
        {
            Mail mail = SampleMail.Build();
            // Index 2 is the embedded inner mail; a "/" in an extension would otherwise point into
            // a subfolder.
            mail.Attachments[2].Extension = ".eml/1";
            mail.Attachments.Add(new Attachment { FileName = "notes", Extension = ".txt/1", AsArray = Encoding.ASCII.GetBytes("notes") });

            // Four attachments: the sample's three (logo, report, inner mail) plus notes.
            using (Storage.Message msg = ToMsg(mail, out _))
                Assert.Equal(4, msg.Attachments.Count);
            // Only three in the EML, because MimeKit's Attachments leaves out the inline logo,
            // which is not marked as an attachment.
            Assert.Equal(3, MimeMessage.Load(ToEml(mail, out _)).Attachments.Count());
        }

        [Fact]
        public void AnEmbeddedMailWithAnUpperCaseMsgExtension_IsWrittenAsMsg()
        {
            Mail mail = SampleMail.Build();
            mail.Attachments[2].Extension = ".MSG";
            // The four leading bytes that both outputs must start with when ".MSG" is matched
            // without regard to case.
            byte[] compoundFile = { 0xD0, 0xCF, 0x11, 0xE0 };

            using (Storage.Message msg = ToMsg(mail, out _))
                Assert.Equal(compoundFile, msg.Attachments.Cast<Storage.Attachment>().Single(a => a.FileName == "Inner note.MSG").Data.Take(4));
            // In the EML the .MSG file is a plain MimePart, not a MessagePart, so its content is
            // decoded to compare raw bytes.
            MimePart part = (MimePart)MimeMessage.Load(ToEml(mail, out _)).Attachments.Single(a => a.ContentDisposition.FileName == "Inner note.MSG");
            using (MemoryStream data = new MemoryStream())
            {
                part.Content.DecodeTo(data);
                Assert.Equal(compoundFile, data.ToArray().Take(4));
            }
        }

        // an embedded mail with no extension is written to folder + "\\Untitled.eml" while its mail is converted
        [Fact]
        public void AConversionDeletesOnlyTheTemporaryFilesOfItsOwnCall()
        {
            MailManipulator manipulator = new MailManipulator();
            string folder = SampleMail.NewFolder();
            Mail mail = SampleMail.Build();
            mail.Attachments[2].Extension = "";
            // The mail keeps only its embedded mail, and its extension is cleared first so that
            // its file name comes from the default.
            mail.Attachments = new AttachmentList { mail.Attachments[2] };
            Mail plain = SampleMail.Build();
            plain.Attachments = null;

            Assert.True(manipulator.convertEmailItemToEml(ref mail, Path.Combine(folder, "1.eml"), folder));
            // A file the test writes between conversions under the name a conversion would pick
            // must survive the next conversion.
            File.WriteAllText(folder + "\\Untitled.eml", "a later file");
            Assert.True(manipulator.convertEmailItemToMsg(ref mail, Path.Combine(folder, "2.msg"), folder));
            File.WriteAllText(folder + "\\Untitled1.eml", "a later file");
            // A mail with no attachments at all must not delete Untitled1.eml either.
            Assert.True(manipulator.convertEmailItemToEml(ref plain, Path.Combine(folder, "3.eml"), folder));

            Assert.True(File.Exists(folder + "\\Untitled.eml"));
            Assert.True(File.Exists(folder + "\\Untitled1.eml"));
        }

        [Fact]
        public void Eml_RtfOnlyBodyIsWrittenAsHtml()
        {
            Mail mail = SampleMail.Build();
            mail.HTMLBody = null;
            // Bold on "RTF" must come out as a strong tag in the HTML.
            mail.RTFBody = @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\f0 Hello \b RTF\b0 world\par}";

            MimeMessage message = MimeMessage.Load(ToEml(mail, out _));

            Assert.Contains("RTF", message.HtmlBody);
            Assert.Contains("<strong>", message.HtmlBody);
            // The HTML made from the RTF is also written back into the Mail passed by ref.
            Assert.Equal(mail.HTMLBody, message.HtmlBody);
        }

        [Fact]
        public void ReleaseAttachmentData_DeletesTheFilesANestedConversionLeft()
        {
            MailManipulator manipulator = new MailManipulator();
            Mail mail = SampleMail.Build();
            string folder = SampleMail.NewFolder();
            string eml = Path.Combine(folder, "mail.eml");
            // With the extra argument 1 the conversion leaves temporary files in the folder
            // instead of removing them.
            Assert.True(manipulator.convertEmailItemToEml(ref mail, eml, folder, 1));
            Assert.NotEmpty(SampleMail.LeftOver(folder, eml));

            // Deletes the files kept from the call above.
            manipulator.release_attachment_Data();

            Assert.Empty(SampleMail.LeftOver(folder, eml));
            string msgPath = Path.Combine(folder, "mail.msg");
            // The same manipulator and Mail still convert afterwards; the .msg must still hold all
            // three sample attachments.
            Assert.True(manipulator.convertEmailItemToMsg(ref mail, msgPath, folder));
            using (Storage.Message msg = new Storage.Message(msgPath))
                Assert.Equal(3, msg.Attachments.Count);
        }
    }
}
