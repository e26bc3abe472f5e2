/*
 * Drives RedemptionWriter through its jobs against a PST written into a fresh temporary folder per
 * test, then reads that PST back as XML to check what landed where. One set of helpers builds
 * writers, Folder objects, CreateParams and input files; another walks the written file, where
 * Folder descends the folder tree by name, Items lists a folder's items and Prop reads one named
 * property. The tests cover creating and appending, folders with escaped names, mails and the
 * other item kinds with their fields, success and failure events, logging, splitting into a
 * numbered file at the size limit, and Release.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using log4net;
using log4net.Appender;
using log4net.Config;
using PSTWriter;
using Redemption;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using Xunit;

namespace PSTWriter.Tests
{
    /// <summary>Each job of RedemptionWriter on the Redemption stand-in, reading the PST file it writes back.</summary>
    public class RedemptionWriterTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own folder; Dispose
        /// deletes it with every PST and input file in it.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "pstwriter-" + Guid.NewGuid().ToString("N"));

        public RedemptionWriterTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        private string Pst(string p_name = "out.pst") => Path.Combine(m_dir, p_name);

        /// <summary>
        /// Mode CREATE and a maximum of 1L &lt;&lt; 30, that is 1,073,741,824 bytes, so only the
        /// split tests reach the limit.
        /// </summary>
        private RedemptionWriter Writer(SysWriterCommon.Mode p_mode = SysWriterCommon.Mode.CREATE, long p_maxSize = 1L << 30)
            => new RedemptionWriter(p_mode, Pst(), p_maxSize, 0);

        /// <summary>
        /// TempStorageFolderPath points at the test folder, where the writer keeps its Attachments
        /// folder while open.
        /// </summary>
        private CreateParams Params(GenericMessageItem p_item) => new CreateParams { objGenericMsgItem = p_item, TempStorageFolderPath = m_dir };

        /// <summary>
        /// With one string argument this overload is chosen over the XML one, because it applies
        /// without expanding params.
        /// </summary>
        private static Folder Folder(string p_path, FolderType p_type = FolderType.Messages) => new Folder { m_folderPath = p_path, m_FolderType = p_type };

        /// <summary>
        /// System.IO.File is spelled out because File names this helper inside the class.
        /// </summary>
        private string File(string p_name, string p_text)
        {
            string path = Path.Combine(m_dir, p_name);
            System.IO.File.WriteAllText(path, p_text);
            return path;
        }

        // The PST file that the Redemption stand-in writes is XML: a folder tree under the IPM root whose folders,
        // items, attachments, user properties, members and recurrence patterns hold their properties as <Prop> elements.

        /// <summary>The folder at the path of folder names under the IPM root of the PST file.</summary>
        private static XElement Folder(string p_pst, params string[] p_names)
        {
            // The root's single child is the IPM root folder; each name then has to select exactly
            // one child folder, and Single throws if it is missing or repeated.
            XElement folder = XDocument.Load(p_pst).Root.Elements().Single();
            foreach (string name in p_names)
                folder = List(folder, "Folders").Single(f => Prop(f, "Name") == name);
            return folder;
        }

        private static XElement[] Items(string p_pst, params string[] p_names) => List(Folder(p_pst, p_names), "Items").ToArray();

        private static IEnumerable<XElement> List(XElement p_object, string p_name)
            => p_object.Elements("List").Where(l => (string)l.Attribute("Name") == p_name).Elements();

        /// <summary>
        /// Null when the property is absent; SingleOrDefault throws if the name appears twice.
        /// </summary>
        private static string Prop(XElement p_object, string p_name)
            => p_object.Elements("Prop").SingleOrDefault(p => (string)p.Attribute("Name") == p_name)?.Value;

        private static string[] Props(XElement p_object, params string[] p_names) => p_names.Select(n => Prop(p_object, n)).ToArray();

        private static string[] Subjects(string p_pst, string p_folder) => Items(p_pst, p_folder).Select(i => Prop(i, "Subject")).ToArray();

        [Fact]
        public void Constructor_CreatesANewPstOrAppendsToTheOneAtThePath()
        {
            RedemptionWriter first = Writer();
            first.AddItem(Folder("Notes"), Params(new NoteItem { Subject = "first run" }));
            first.Release();
            // A second CREATE run on the taken path leaves out.pst as it is and writes out(1).pst;
            // the APPEND writer then reopens out.pst, so both notes end up there in the order they
            // were added.
            Writer().Release();
            RedemptionWriter append = Writer(SysWriterCommon.Mode.APPEND);
            append.AddItem(Folder("Notes"), Params(new NoteItem { Subject = "second run" }));
            append.Release();

            Assert.True(System.IO.File.Exists(Pst("out(1).pst")));
            Assert.Equal(new[] { "first run", "second run" }, Subjects(Pst(), "Notes"));
        }

        [Fact]
        public void AddFolder_CreatesTheDecodedPathWithItsKind_AndReusesAnExistingFolder()
        {
            RedemptionWriter writer = Writer();
            // Percent escapes are decoded inside the backslash-separated segment, so %2F, %25 and
            // %5C give '/', '%' and '\' within one folder name; the second call finds that folder
            // and still returns true.
            Assert.True(writer.AddFolder(Folder(@"\Top\a%2Fb %25 c%5Cd", FolderType.Contacts)));
            Assert.True(writer.AddFolder(Folder(@"\Top\a%2Fb %25 c%5Cd", FolderType.Contacts)));
            writer.Release();

            // Only the leaf takes the requested kind: the intermediate Top gets olMailItem, the
            // leaf olContactItem.
            XElement top = Folder(Pst(), "Top");
            Assert.Equal(new[] { @"a/b % c\d" }, List(top, "Folders").Select(f => Prop(f, "Name")));
            Assert.Equal(((int)rdoItemType.olMailItem).ToString(), Prop(top, "DefaultItemType"));
            Assert.Equal(((int)rdoItemType.olContactItem).ToString(), Prop(Folder(Pst(), "Top", @"a/b % c\d"), "DefaultItemType"));
        }

        [Fact]
        public void Mails_GoIntoTheirFolders_FromTheirEmlOrFields_WithSenderFingerprintAndEvents()
        {
            string eml = File("m.eml", "From: Ann Lee <ann@example.com>\r\nTo: Bob Ray <bob@example.com>\r\nSubject: From EML\r\n" +
                "MIME-Version: 1.0\r\nContent-Type: multipart/mixed; boundary=b\r\n\r\n--b\r\nContent-Type: text/plain\r\n\r\nHello\r\n" +
                "--b\r\nContent-Type: text/plain; name=a.txt\r\nContent-Disposition: attachment; filename=a.txt\r\n\r\nfile\r\n--b--\r\n");
            RedemptionWriter writer = Writer();
            var exported = new List<ItemInfo>();
            var failed = new List<ItemInfo>();
            writer.OnExportSuccess += exported.Add;
            writer.OnExportFailure += failed.Add;
            // The Mail holds only the EML path and a Subject; sender, recipient, body and
            // attachment asserted below come from the EML file.
            Assert.True(writer.AddItem(Folder(@"\($Inbox)"), Params(new Mail { m_strEMLFilePath = eml, Subject = "From EML" })));
            // The null in the batch makes the call return false, yet the valid mail is still
            // written and reported.
            Assert.False(writer.AddFolderItems(Folder(@"\($Sent)"), new GenericMessageItem[]
                { new Mail { Subject = "From fields", SenderName = "Cy", SenderEmailAddress = "cy@example.com", To = "Dee", Body = "Hi" }, null }));
            Assert.True(writer.AddFolderItems(Folder(@"\($Drafts)"), new[] { Params(new Mail { Subject = "Draft" }) }));
            Assert.False(writer.AddFolderItems(Folder(@"\Outbox"), new[] { Params(new Mail { Subject = "Queued" }), Params(null) }));
            writer.Release();

            XElement fromEml = Items(Pst(), "Inbox").Single();
            Assert.Equal(new[] { "From EML", "Ann Lee", "ann@example.com", "Bob Ray", "Hello" },
                Props(fromEml, "Subject", "SenderName", "SenderEmailAddress", "To", "Body"));
            Assert.Equal(new[] { "a.txt" }, List(fromEml, "Attachments").Select(a => Prop(a, "FileName")));
            XElement fingerprint = List(fromEml, "UserProperties").Single();
            Assert.Equal("SysUserProp", Prop(fingerprint, "Name"));
            // The fingerprint is a user property named SysUserProp holding 32 uppercase hex
            // digits, a 16-byte digest.
            Assert.Matches("^[0-9A-F]{32}$", Prop(fingerprint, "Value"));
            // ($Inbox), ($Sent) and ($Drafts) land in Inbox, Sent Items and Drafts; the mail in
            // Sent Items is marked sent, the draft is not.
            Assert.Equal(new[] { "From fields", "Cy", "cy@example.com", "Dee", "Hi", "True" },
                Props(Items(Pst(), "Sent Items").Single(), "Subject", "SenderName", "SenderEmailAddress", "To", "Body", "Sent"));
            Assert.Equal(new[] { "Draft", "False" }, Props(Items(Pst(), "Drafts").Single(), "Subject", "Sent"));
            // Success events fire in write order, including the valid mails of both batches that
            // returned false; each null gives one failure event.
            Assert.Equal(new[] { "From EML", "From fields", "Draft", "Queued" }, exported.Select(i => i.Subject));
            Assert.Equal(2, failed.Count);
            Assert.All(exported, i => Assert.Equal(ItemType.Mail, i.Type));
        }

        [Fact]
        public void MailFingerprints_AreThoseOfTheFilledMails_WithTheirCc()
        {
            RedemptionWriter writer = Writer();
            foreach (string cc in new[] { "dee@example.com", "eve@example.com" })
                Assert.True(writer.AddItem(Folder(@"\($Inbox)"), Params(new Mail { Subject = "Plan", SenderEmailAddress = "cy@example.com", To = "bob@example.com", CC = cc, Body = "Hi" })));
            writer.Release();

            string[] fingerprints = Items(Pst(), "Inbox").Select(i => Prop(List(i, "UserProperties").Single(), "Value")).ToArray();
            // The two mails differ only in CC, so two distinct values show CC is part of the
            // writer's fingerprint.
            Assert.Equal(2, fingerprints.Distinct().Count());
        }

        [Fact]
        public void AFolderTreeWithEveryItemKind_IsWrittenWithTheirFields()
        {
            var attachedCard = new ContactItem { Subject = "Card", FullName = "Eve Attached" };
            var contact = new ContactItem
            {
                Subject = "Ann Lee", FullName = "Ann Lee", Email1Address = "ann@example.com", CompanyName = "Acme",
                HomeAddressPostalCode = "12345", HomeAddressPostOfficeBox = "PO Box 9",
                m_objCustomPropertiesHash = new Hashtable { { "Rank", "7" } },
                m_objCustomPropertiesDataType = new Dictionary<string, int> { { "Rank", 9 } },
                Attachments = new AttachmentList
                {
                    new Attachment { FileName = "photo.jpg", AsArray = new byte[] { 1, 2 }, AttachmentContactPhoto = true },
                    new Attachment { FileName = "cv.txt", AsArray = new byte[] { 3 } }
                }
            };
            // Each tuple gives a folder path, its kind and one item; the folder is added before
            // each item, repeats included, so reuse of an existing folder is exercised too.
            var items = new (string, FolderType, GenericMessageItem)[]
            {
                (@"\Export\Mail", FolderType.Emails, new Mail { Subject = "With card", Attachments = new AttachmentList
                    { new Attachment { FileName = "Card", IsEmbeded = true, EmbeddedMessage = attachedCard } } }),
                (@"\Export\Contacts", FolderType.Contacts, contact),
                (@"\Export\Contacts", FolderType.Contacts, new ContactItem { VCardPath = File("b.vcf", "BEGIN:VCARD\r\nFN:Bob Ray\r\nEND:VCARD\r\n") }),
                (@"\Export\Lists", FolderType.ContactsGroup, new DistListItem { Subject = "Team", Members = new List<DistListMember>
                    { new DistListMember { Name = "Ann", Address = "ann@example.com", AddressType = "SMTP" },
                      new DistListMember { Name = "Bob", Address = "bob@example.com", AddressType = "SMTP" } } }),
                (@"\Export\Calendar", FolderType.Appointments, new AppointmentItem
                    { Subject = "Review", Location = "Room 1", Start = new DateTime(2026, 3, 2, 10, 0, 0), End = new DateTime(2026, 3, 2, 11, 0, 0) }),
                (@"\Export\Calendar", FolderType.Appointments, new AppointmentItem { ICSPath = File("c.ics", "BEGIN:VCALENDAR\r\nSUMMARY:Trip\r\nEND:VCALENDAR\r\n") }),
                (@"\Export\Tasks", FolderType.Tasks, new TaskItem { Subject = "Report", Owner = "Ann", PercentComplete = 50, IsRecurring = true,
                    FlagRequest = "Follow up", HTMLBody = "<p>Due</p>", RTFBody = @"{\rtf1 Due}",
                    ObjectRecurrence = new Recurrence { RecurrencePattern = RecType.Weekly, WeeklyRecurrence = new Weekly { Interval = 2, WeekDaysInNumber = 4 } } }),
                (@"\Export\Notes", FolderType.Notes, new NoteItem { Subject = "Buy milk", Body = "Buy milk today", Color = 3, FlagRequest = "Call back",
                    Attachments = new AttachmentList { null, new Attachment { FileName = "list.txt", AsArray = new byte[] { 4 } } } }),
                (@"\Export\Journal", FolderType.Journals, new JournalItem { Subject = "Call Ann", Type = "Phone call", Duration = 30, FlagRequest = "Review" }),
            };
            RedemptionWriter writer = Writer();
            foreach (var (path, type, item) in items)
            {
                Assert.True(writer.AddFolder(Folder(path, type)));
                Assert.True(writer.AddItem(Folder(path, type), Params(item)));
            }
            writer.Release();

            XElement mail = Items(Pst(), "Export", "Mail").Single();
            Assert.Equal("With card", Prop(mail, "Subject"));
            // The embedded contact becomes an attachment named Card.msg.
            Assert.Equal(new[] { "Card.msg" }, List(mail, "Attachments").Select(at => Prop(at, "FileName")));
            XElement[] contacts = Items(Pst(), "Export", "Contacts");
            // The photo attachment becomes the Picture property, "AQI=" being base64 of the bytes
            // 1 and 2, and is left out of Attachments, which keeps only cv.txt.
            Assert.Equal(new[] { "Ann Lee", "ann@example.com", "Acme", "AQI=" }, Props(contacts[0], "FullName", "Email1Address", "CompanyName", "Picture"));
            Assert.Equal(new[] { "12345", "PO Box 9" }, Props(contacts[0], "HomeAddressPostalCode", "HomeAddressPostOfficeBox"));
            // The custom property hashtable becomes one user property, Rank = 7.
            Assert.Equal(new[] { "Rank", "7" }, Props(List(contacts[0], "UserProperties").Single(), "Name", "Value"));
            Assert.Equal(new[] { "cv.txt" }, List(contacts[0], "Attachments").Select(at => Prop(at, "FileName")));
            // Items keep the order they were added in, so index 1 is the one built from the vCard,
            // whose text is carried in ImportedText.
            Assert.Contains("FN:Bob Ray", Prop(contacts[1], "ImportedText"));
            XElement list = Items(Pst(), "Export", "Lists").Single();
            // A distribution list is written as its own element type, with the Subject as DLName
            // and the members in their given order.
            Assert.Equal(new[] { "RDODistListItem", "Team", "IPM.DistList" }, new[] { list.Name.LocalName, Prop(list, "DLName"), Prop(list, "MessageClass") });
            Assert.Equal(new[] { "ann@example.com", "bob@example.com" }, List(list, "Members").Select(m => Prop(m, "Address")));
            XElement[] appointments = Items(Pst(), "Export", "Calendar");
            Assert.Equal(new[] { "Review", "Room 1", "2026-03-02T10:00:00", "2026-03-02T11:00:00" }, Props(appointments[0], "Subject", "Location", "Start", "End"));
            Assert.Contains("SUMMARY:Trip", Prop(appointments[1], "ImportedText"));
            XElement task = Items(Pst(), "Export", "Tasks").Single();
            // With both an HTML and an RTF body, the HTML one is written and the body format is
            // set to HTML.
            Assert.Equal(new[] { "Report", "Ann", "50", "IPM.Task", "Follow up", "<p>Due</p>", ((int)rdoBodyFormat.olFormatHTML).ToString() },
                Props(task, "Subject", "Owner", "PercentComplete", "MessageClass", "FlagRequest", "HTMLBody", "BodyFormat"));
            // The weekly pattern keeps Interval 2 and takes DayOfWeekMask from WeekDaysInNumber 4.
            Assert.Equal(new[] { ((int)rdoRecurrenceType.olRecursWeekly).ToString(), "2", "4" },
                Props(List(task, "RecurrencePattern").Single(), "RecurrenceType", "Interval", "DayOfWeekMask"));
            XElement note = Items(Pst(), "Export", "Notes").Single();
            Assert.Equal(new[] { "Buy milk", "Buy milk today", "3", "IPM.StickyNote", "Call back" },
                Props(note, "Subject", "Body", "Color", "MessageClass", "FlagRequest"));
            // The null entry in the note's attachments is skipped without failing the item.
            Assert.Equal(new[] { "list.txt" }, List(note, "Attachments").Select(at => Prop(at, "FileName")));
            // Journal items get message class IPM.Activity and keep Type, Duration and
            // FlagRequest.
            Assert.Equal(new[] { "Call Ann", "Phone call", "30", "IPM.Activity", "Review" },
                Props(Items(Pst(), "Export", "Journal").Single(), "Subject", "Type", "Duration", "MessageClass", "FlagRequest"));
        }

        [Fact]
        public void AJournalAttachmentThatCannotBeWritten_IsLogged()
        {
            var log = new MemoryAppender();
            BasicConfigurator.Configure(log);
            try
            {
                RedemptionWriter writer = Writer();
                var journal = new JournalItem { Subject = "Call", Attachments = new AttachmentList { new Attachment { FileName = "no data.txt" } } };
                Assert.True(writer.AddItem(Folder("Journal", FolderType.Journals), Params(journal)));
                writer.Release();
            }
            finally
            {
                LogManager.ResetConfiguration();
            }

            // The attachment has no data, yet AddItem still returned true; the failure shows only
            // in the log, as an ArgumentNullException under the createJournalItem message.
            Assert.Contains(log.GetEvents(), e => e.RenderedMessage.Contains("createJournalItem : While adding attachment") && e.ExceptionObject is ArgumentNullException);
        }

        [Theory]
        [InlineData(0, true)]
        [InlineData(1, false)]
        public void Split_GoesOnInANumberedPst_WhenFileAndItemReachTheMaximum(int p_below, bool p_splits)
        {
            RedemptionWriter writer = Writer(p_maxSize: 1000000);
            var changes = new List<ExportFileInfo>();
            writer.OnFileNameChanged += changes.Add;
            // Measured after the writer has created the file; e.g. for a 270,000-byte file and
            // p_below 0, Size is 730,000, so file plus item reach exactly the maximum and the
            // writer splits, while at one byte less it does not.
            long size = 1000000 - new FileInfo(Pst()).Length - p_below;
            writer.AddItem(Folder("Notes"), Params(new NoteItem { Subject = "big", Size = size }));
            writer.Release();

            // The split file is named "out (1).pst", with a space, unlike the "out(1).pst" used
            // for a taken path; the event reports both the original and the new path.
            Assert.Equal(p_splits ? new[] { Pst("out (1).pst") } : new string[0], changes.Select(c => c.ChangedFileName));
            Assert.All(changes, c => Assert.Equal(Pst(), c.OriginalFileName));
            Assert.Equal(new[] { "big" }, Subjects(p_splits ? Pst("out (1).pst") : Pst(), "Notes"));
        }

        [Fact]
        public void Split_MeasuresTheNumberedPstThatWasOpened_WhenThePathWasTaken()
        {
            // This 2,000-byte out.pst already exceeds the 1,000-byte maximum; the writer opens
            // out(1).pst, and the note staying there shows that the size check measures that file
            // rather than the taken one.
            File("out.pst", new string('x', 2000));
            RedemptionWriter writer = Writer(p_maxSize: 1000);
            writer.AddItem(Folder("Notes"), Params(new NoteItem { Subject = "small" }));
            writer.Release();

            Assert.Equal(new[] { "small" }, Subjects(Pst("out(1).pst"), "Notes"));
        }

        [Fact]
        public void Release_SavesTheStoreAndDeletesTheTempFolder_GetWriterIDIsTheWritersOwn()
        {
            RedemptionWriter writer = Writer();
            writer.AddItem(Folder("Notes"), Params(new NoteItem { Subject = "n" }));
            // A folder added after the last item must still be saved by Release.
            writer.AddFolder(Folder("Added last"));
            Guid id = writer.GetWriterID();
            // The writer keeps an Attachments folder under TempStorageFolderPath while it is open;
            // Release removes it.
            Assert.True(Directory.Exists(Path.Combine(m_dir, "Attachments")));
            writer.Release();

            Assert.Equal("Added last", Prop(Folder(Pst(), "Added last"), "Name"));
            Assert.False(Directory.Exists(Path.Combine(m_dir, "Attachments")));
            // The ID stays the same after Release and differs for another writer.
            Assert.Equal(id, writer.GetWriterID());
            Assert.NotEqual(id, new RedemptionWriter(SysWriterCommon.Mode.CREATE, Pst("other.pst"), 1L << 30, 0).GetWriterID());
        }

        [Fact]
        public void AddItem_RaisesTheFailureEvent_WhenItHasNoFolder()
        {
            RedemptionWriter writer = Writer();
            var failed = new List<ItemInfo>();
            writer.OnExportFailure += failed.Add;
            // A null folder and a folder with an empty path both fail, each raising one failure
            // event with ErrorMsg "Fail To Export".
            Assert.False(writer.AddItem(null, Params(new NoteItem { Subject = "x" })));
            Assert.False(writer.AddItem(Folder(""), Params(new NoteItem { Subject = "y" })));
            writer.Release();

            Assert.Equal(2, failed.Count);
            Assert.All(failed, f => Assert.Equal("Fail To Export", f.ErrorMsg));
        }
    }
}
