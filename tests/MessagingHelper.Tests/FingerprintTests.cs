/*
 * Checks two hashing helpers: MailManipulator fingerprints a Mail, an appointment and a document's
 * metadata from its default fields or from the names in MD5PropertyList, and HashCodeCalculator
 * hashes a file's bytes. Expected values are rebuilt with the local Sha256 and Sha1 helpers over
 * the joined field values, so each assertion shows which values go into a fingerprint and in what
 * order. The file test deletes its file midway and captures log4net output in memory to count the
 * errors logged for the failed reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using log4net;
using log4net.Appender;
using log4net.Config;
using TORTEZA.MailExaminerCommon;
using TORTEZA.MessagingHelper;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace MessagingHelper.Tests
{
    public class FingerprintTests
    {
        /// <summary>
        /// Encodes the text as ASCII, hashes it and writes each byte as two uppercase hex digits,
        /// so a SHA-256 gives 64 characters; it is only given ASCII text, since Encoding.ASCII
        /// turns both é and è into '?'.
        /// </summary>
        private static string Sha256(string text)
        {
            return string.Concat(SHA256.Create().ComputeHash(Encoding.ASCII.GetBytes(text)).Select(b => b.ToString("X2")));
        }

        /// <summary>
        /// Same as Sha256 but with SHA-1, whose 20 bytes give 40 hex characters.
        /// </summary>
        private static string Sha1(string text)
        {
            return string.Concat(SHA1.Create().ComputeHash(Encoding.ASCII.GetBytes(text)).Select(b => b.ToString("X2")));
        }

        [Fact]
        public void Fingerprints_UseTheDefaultFieldsOrTheListedOnes()
        {
            Mail mail = SampleMail.Build();
            AppointmentItem appointment = new AppointmentItem { Subject = "Review", Location = "Room 4", Start = new DateTime(2024, 3, 5, 9, 0, 0), End = new DateTime(2024, 3, 5, 10, 0, 0), Body = "agenda" };
            MetaDataProperties document = new MetaDataProperties { FileName = "plan.docx", Size = 1234, CreationDate = new DateTime(2024, 1, 2) };
            MailManipulator manipulator = new MailManipulator();

            // default fields: a field outside them (CC) leaves the fingerprint, a field inside (Subject) changes it
            string mailSha256 = manipulator.GetSHA256Value(mail);
            string mailSha1 = manipulator.GetSHA1ValueGeneric(mail);
            Assert.Equal(64, mailSha256.Length);
            Assert.Equal(40, mailSha1.Length);
            mail.CC = "dave@example.com";
            Assert.Equal(mailSha256, manipulator.GetSHA256Value(mail));
            mail.Subject = "Other";
            Assert.NotEqual(mailSha256, manipulator.GetSHA256Value(mail));
            Assert.NotEqual(mailSha1, manipulator.GetSHA1ValueGeneric(mail));
            // Subjects that differ only in one non-ASCII letter must still hash differently, so
            // the manipulator's text encoding has to keep é and è apart.
            mail.Subject = "Café";
            string nonAsciiSha256 = manipulator.GetSHA256Value(mail);
            string nonAsciiSha1 = manipulator.GetSHA1ValueGeneric(mail);
            mail.Subject = "Cafè";
            Assert.NotEqual(nonAsciiSha256, manipulator.GetSHA256Value(mail));
            Assert.NotEqual(nonAsciiSha1, manipulator.GetSHA1ValueGeneric(mail));
            // Subject goes back to "Other" because the expected strings below start with it.
            mail.Subject = "Other";
            Assert.Equal(64, manipulator.GetSHA256Value(appointment).Length);
            Assert.Equal(40, manipulator.GetSHA1ValueGeneric(appointment).Length);
            Assert.Equal(64, manipulator.GetSHA256Value(document).Length);
            Assert.Equal(40, manipulator.GetSHA1ValueGeneric(document).Length);

            // listed fields: the values of the listed ones in order, body and attachment names included
            manipulator.MD5PropertyList = new List<string> { "Subject", "body", "attachmentsfilename" };
            // Worked value: Subject "Other", then the HTML body, then the three attachment names
            // in list order, with no separators; the embedded Mail counts by its attachment name
            // "Inner note".
            string mailFields = "Other" + SampleMail.Html + "report.txtlogo.pngInner note";
            Assert.Equal(Sha256(mailFields), manipulator.GetSHA256Value(mail));
            Assert.Equal(Sha1(mailFields), manipulator.GetSHA1ValueGeneric(mail));
            // The appointment has no attachments, so only "Review" + "agenda" count; Location and
            // the times are left out.
            Assert.Equal(Sha256("Reviewagenda"), manipulator.GetSHA256Value(appointment));
            Assert.Equal(Sha1("Reviewagenda"), manipulator.GetSHA1ValueGeneric(appointment));
            manipulator.MD5PropertyList = new List<string> { "FileName", "Size" };
            // Size 1234 enters as its decimal text.
            Assert.Equal(Sha256("plan.docx1234"), manipulator.GetSHA256Value(document));
            Assert.Equal(Sha1("plan.docx1234"), manipulator.GetSHA1ValueGeneric(document));

            // The given list is used in place of MD5PropertyList; the unknown name adds nothing
            // and To enters as its raw semicolon-separated text.
            Assert.Equal(Sha256("Otherbob@example.com;carol@example.com"), manipulator.GetSHA256ValueOfGivenObject(mail, new List<string> { "Subject", "To", "NoSuchField" }));
        }

        [Fact]
        public void FileHashes_AreThoseOfTheBytes_AndAFileThatCannotBeReadIsLogged()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "file content");
            HashCodeCalculator calculator = new HashCodeCalculator();

            // ComputeHashForFile returns the raw digest bytes, while ComputeAllHashForFile returns
            // uppercase hex text keyed by algorithm.
            Assert.Equal(SHA256.Create().ComputeHash(File.ReadAllBytes(file)), calculator.ComputeHashForFile(file, enum_hash.SHA256));
            Assert.Equal(Sha1("file content"), calculator.ComputeAllHashForFile(file)[enum_hash.SHA1]);

            MemoryAppender log = new MemoryAppender();
            // The finally block resets log4net so that later tests do not log into this appender.
            BasicConfigurator.Configure(log);
            try
            {
                File.Delete(file);
                Assert.Null(calculator.ComputeHashForFile(file, enum_hash.MD5));
                Assert.Empty(calculator.ComputeAllHashForFile(file));
            }
            finally
            {
                LogManager.ResetConfiguration();
            }
            // One FileNotFoundException per call: the all-hashes call logs once, and both failures
            // come back as null and an empty dictionary instead of exceptions.
            Assert.Equal(2, log.GetEvents().Count(e => e.ExceptionObject is FileNotFoundException));
        }
    }
}
