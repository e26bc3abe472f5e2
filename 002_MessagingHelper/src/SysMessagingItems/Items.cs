/*
 * Plain data classes for the items read from a mail store, with one subclass per item kind. Each
 * subclass constructor sets m_objIPMClassType so that writers can switch on it. GenericMessageItem
 * holds the fields all kinds share. An Attachment carries its content as bytes, or can point to a
 * file. An embedded attachment holds another GenericMessageItem, so items can nest. The classes
 * hold no logic. The RedemptionWriter mappings treat DateTime.MinValue, the default of every unset
 * date here, as "not set" and skip it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>What every Outlook item has: its kind, envelope, bodies, flags, reminder and attachments.</summary>
    public class GenericMessageItem
    {
        /// <summary>
        /// Set by each subclass constructor. A bare GenericMessageItem keeps the enum default 0,
        /// which is IPMClassType.Mail.
        /// </summary>
        public IPMClassType m_objIPMClassType;

        /// <summary>
        /// The journal mapping writes EntryID into the journal Type when Type is null.
        /// </summary>
        public string EntryID { get; set; }
        public string Subject { get; set; }
        /// <summary>
        /// The writers choose among these bodies differently. A mail gets every non-empty one; an
        /// appointment or journal gets the first non-empty of HTML, plain, RTF; a task prefers
        /// plain, then HTML, then RTF.
        /// </summary>
        public string Body { get; set; }
        public string HTMLBody { get; set; }
        public string RTFBody { get; set; }
        public string Categories { get; set; }
        /// <summary>
        /// The mail mapping copies it only when it lies in 0..2; the other mappings copy it
        /// unchecked.
        /// </summary>
        public int Importance { get; set; }
        public int Sensitivity { get; set; }
        /// <summary>
        /// Mail sets -1 in its constructor; the other kinds start at 0.
        /// </summary>
        public int InternetCodepage { get; set; }
        public long Size { get; set; }
        public bool UnRead { get; set; }
        public bool Sent { get; set; }

        /// <summary>
        /// Recipient lists are kept as single strings, and the mappings pass them through as they
        /// are.
        /// </summary>
        public string To { get; set; }
        public string CC { get; set; }
        public string BCC { get; set; }
        public string SenderName { get; set; }
        public string SenderEmailAddress { get; set; }
        public string SenderEmailType { get; set; }
        public string SenderEntryID { get; set; }
        public string SentOnBehalfOfName { get; set; }
        public string SentOnBehalfOfEmailAddress { get; set; }
        public string SentOnBehalfOfEmailType { get; set; }
        public string SentOnBehalfOfEntryID { get; set; }
        public string ReceivedByName { get; set; }
        public string ReceivedByEntryID { get; set; }
        public string ReceivedOnBehalfOfName { get; set; }
        public string ReceivedOnBehalfOfEntryID { get; set; }

        /// <summary>
        /// Left unset, these dates are DateTime.MinValue, which the RDO mappings skip, so
        /// Redemption's own value remains.
        /// </summary>
        public DateTime SentOn { get; set; }
        public DateTime ReceivedTime { get; set; }
        public DateTime CreationTime { get; set; }
        public DateTime LastModificationTime { get; set; }
        public DateTime DeferredDeliveryTime { get; set; }
        public DateTime ExpiryTime { get; set; }

        public bool AlternateRecipientAllowed { get; set; }
        public bool AutoForwarded { get; set; }
        public bool DeleteAfterSubmit { get; set; }
        public bool DownloadPictures { get; set; }
        public bool HidePaperClip { get; set; }
        public bool NoAging { get; set; }
        public bool OriginatorDeliveryReportRequested { get; set; }
        public bool ReadReceiptRequested { get; set; }
        public bool RecipientReassignmentProhibited { get; set; }
        public string BillingInformation { get; set; }
        public string Companies { get; set; }
        public string ConversationTopic { get; set; }
        public string Mileage { get; set; }
        public string VotingOptions { get; set; }
        public string VotingResponse { get; set; }

        /// <summary>
        /// For a mail, FlagRequest gates writing FlagDueBy: the due date is written only when a
        /// request text exists.
        /// </summary>
        public string FlagRequest { get; set; }
        public DateTime FlagDueBy { get; set; }
        public int FlagIcon { get; set; }
        public int FlagStatus { get; set; }

        /// <summary>
        /// For every kind, the reminder details are copied only when ReminderSet is true.
        /// </summary>
        public bool ReminderSet { get; set; }
        public DateTime ReminderTime { get; set; }
        public bool ReminderOverrideDefault { get; set; }
        public bool ReminderPlaySound { get; set; }
        public string ReminderSoundFile { get; set; }

        /// <summary>
        /// May be null; every mapping checks for null before looping over it.
        /// </summary>
        public AttachmentList Attachments { get; set; }
        /// <summary>
        /// A separate number that these classes do not derive from Attachments.
        /// </summary>
        public int AttachmentCount { get; set; }
    }

    /// <summary>The attachments of an item: an ArrayList whose indexer gives Attachment.</summary>
    public class AttachmentList : ArrayList
    {
        /// <summary>
        /// new hides ArrayList's object indexer, so only reads through an AttachmentList are typed.
        /// Add still accepts any object, and reading a non-Attachment through this indexer throws
        /// InvalidCastException.
        /// </summary>
        public new Attachment this[int index]
        {
            get { return (Attachment)base[index]; }
            set { base[index] = value; }
        }
    }

    /// <summary>
    /// One attachment. IsEmbeded without IsOLEObject makes the writers store EmbeddedMessage as a
    /// nested item; otherwise AsArray is written to a temporary file and attached, as an OLE object
    /// when IsOLEObject is set.
    /// </summary>
    public class Attachment
    {
        /// <summary>
        /// The writers name the temporary file after FileName, else DisplayName, else
        /// "Sys_Recovered" plus Extension.
        /// </summary>
        public string FileName { get; set; }
        public string FileNameLong { get; set; }
        public string DisplayName { get; set; }
        public string Extension { get; set; }
        /// <summary>File that holds the attachment's data when AsArray is not set.</summary>
        public string Attachment_Path { get; set; }
        /// <summary>
        /// The bytes that the RDO writers put into the temporary file.
        /// </summary>
        public byte[] AsArray { get; set; }
        public long FileSize { get; set; }
        public DateTime CreationTime { get; set; }
        public string ContentID { get; set; }
        /// <summary>Inline attachment (referred to from the HTML body by ContentID).</summary>
        public bool Hidden { get; set; }
        /// <summary>
        /// Used as the insert position for OLE attachments. The shared AddAttachments uses it for
        /// every file; the task and journal loops use the loop index for plain files.
        /// </summary>
        public int Position { get; set; }
        public bool IsOLEObject { get; set; }
        public bool AttachmentContactPhoto { get; set; }
        /// <summary>
        /// Kept under this name; the mappings test it before IsOLEObject.
        /// </summary>
        public bool IsEmbeded { get; set; }
        /// <summary>The item attached inside another (Mail, ContactItem, ...), when IsEmbeded.</summary>
        public GenericMessageItem EmbeddedMessage { get; set; }
    }

    /// <summary>
    /// A mail item, adding the transport header data, body format and draft/deleted details to the
    /// shared fields.
    /// </summary>
    public class Mail : GenericMessageItem
    {
        /// <summary>
        /// Header name -&gt; list of values, the shape MailManipulator.getInternetHeaderProps
        /// produces.
        /// </summary>
        public Dictionary<string, ArrayList> m_dictInternetHeaderProps;
        /// <summary>EML file of the mail, if it has one.</summary>
        public string m_strEMLFilePath;

        /// <summary>
        /// Marks the item as Mail and sets the code page to -1.
        /// </summary>
        public Mail()
        {
            m_objIPMClassType = IPMClassType.Mail;
            // -1: code page unknown, the charset is read from the HTML body
            InternetCodepage = -1;
        }

        /// <summary>
        /// The mail mapping writes this, not the inherited ReceivedTime, into the RDO ReceivedTime.
        /// </summary>
        public DateTime ReceivedDateTime { get; set; }
        public string InternetMessageID { get; set; }
        /// <summary>
        /// Raw header text, in the form getInternetHeaderProps splits into fields.
        /// </summary>
        public string TransportMessageHeader { get; set; }
        /// <summary>
        /// BODY_FORMAT_UNSPECIFIED makes the mail mapping leave the RDO body format alone.
        /// </summary>
        public BodyFormat BodyFormat { get; set; }
        public byte[] ByteArrHtmlBody { get; set; }
        public string BodyPrefix { get; set; }
        /// <summary>
        /// The mail mapping writes this into the RDO DeleteAfterSubmit.
        /// </summary>
        public bool IsDeleted { get; set; }
    }

    /// <summary>
    /// An appointment: time span, place, busy state and recurrence.
    /// </summary>
    public class AppointmentItem : GenericMessageItem
    {
        public AppointmentItem()
        {
            m_objIPMClassType = IPMClassType.Appointment;
        }

        /// <summary>
        /// Written only when not DateTime.MinValue or MaxValue.
        /// </summary>
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public string Location { get; set; }
        public bool AllDayEvent { get; set; }
        /// <summary>Outlook's olBusyStatus number (0 free, 1 tentative, 2 busy, 3 out of office).</summary>
        public int BusyStatus { get; set; }
        /// <summary>iCal file of the appointment, if it has one.</summary>
        public string ICSPath { get; set; }
        public Recurrence RecurrenceObject { get; set; }
        /// <summary>Text describing the recurrence, set by MailManipulator.SetRecurrenceString.</summary>
        public string RecurrenceString { get; set; }
    }

    /// <summary>
    /// A task: dates, ownership, progress, work and recurrence.
    /// </summary>
    public class TaskItem : GenericMessageItem
    {
        public TaskItem()
        {
            m_objIPMClassType = IPMClassType.Task;
        }

        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public DateTime DueDate { get; set; }
        public DateTime DateCompleted { get; set; }
        public string Owner { get; set; }
        public string Role { get; set; }
        /// <summary>
        /// Cast straight to Redemption's rdoTaskStatus, so the number must be one of its values.
        /// </summary>
        public int Status { get; set; }
        /// <summary>
        /// Written to a raw MAPI property (0 low, 1 normal, 2 high) rather than to Importance.
        /// </summary>
        public int Priority { get; set; }
        public int PercentComplete { get; set; }
        public bool Complete { get; set; }
        public int ActualWork { get; set; }
        public int TotalWork { get; set; }
        /// <summary>
        /// Cast straight to rdoTaskDelegationState.
        /// </summary>
        public int DelegationState { get; set; }
        public int Ordinal { get; set; }
        public bool TeamTask { get; set; }
        public string CardData { get; set; }
        public string SchedulePlusPriority { get; set; }
        public string StatusOnCompletionRecipients { get; set; }
        public string StatusUpdateRecipients { get; set; }
        /// <summary>
        /// Recurrence data is written only when this is true.
        /// </summary>
        public bool IsRecurring { get; set; }
        /// <summary>The raw recurrence state blob as text; when set it is written instead of ObjectRecurrence.</summary>
        public string RecurrenceState { get; set; }
        /// <summary>
        /// Read only when RecurrenceState is empty; its RecurrencePattern selects which of its
        /// parts is used.
        /// </summary>
        public Recurrence ObjectRecurrence { get; set; }
        /// <summary>Text describing the recurrence, set by MailManipulator.SetRecurrenceString.</summary>
        public string Recurrence { get; set; }
    }

    /// <summary>
    /// A sticky note: colour and window geometry beside the shared fields.
    /// </summary>
    public class NoteItem : GenericMessageItem
    {
        public NoteItem()
        {
            m_objIPMClassType = IPMClassType.StickyNote;
        }

        /// <summary>
        /// A plain number here, unlike Mail's BodyFormat enum, copied straight to the RDO note.
        /// </summary>
        public int BodyFormat { get; set; }
        /// <summary>
        /// Cast straight to rdoNoteColor.
        /// </summary>
        public int Color { get; set; }
        public int Height { get; set; }
        public int Left { get; set; }
        public int Top { get; set; }
        /// <summary>
        /// The note mapping ignores any error raised while setting it.
        /// </summary>
        public string ConversationIndex { get; set; }
    }

    /// <summary>
    /// A journal entry: type, time span, duration, contacts and document flags.
    /// </summary>
    public class JournalItem : GenericMessageItem
    {
        public JournalItem()
        {
            m_objIPMClassType = IPMClassType.Journal;
        }

        /// <summary>
        /// When null, the journal mapping writes EntryID in its place.
        /// </summary>
        public string Type { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        /// <summary>
        /// A negative duration is not written; 0 is.
        /// </summary>
        public int Duration { get; set; }
        /// <summary>
        /// Written to a calendar contact property only when non-empty.
        /// </summary>
        public string Contacts { get; set; }
        public bool DocPosted { get; set; }
        public bool DocPrinted { get; set; }
        public bool DocRouted { get; set; }
        public bool DocSaved { get; set; }
    }

    /// <summary>
    /// A distribution list; its Subject is also written as the list name.
    /// </summary>
    public class DistListItem : GenericMessageItem
    {
        public DistListItem()
        {
            m_objIPMClassType = IPMClassType.DistributionList;
        }

        /// <summary>Members of the list.</summary>
        public List<DistListMember> Members { get; set; }
    }

    /// <summary>A member of a distribution list: its display name, address and address type (e.g. SMTP).</summary>
    public class DistListMember
    {
        /// <summary>
        /// Passed, in list order, with the other two fields to AddMemberEx.
        /// </summary>
        public string Name { get; set; }
        public string Address { get; set; }
        public string AddressType { get; set; }
    }

    /// <summary>
    /// A contact: names, addresses, phone numbers, work details and custom properties.
    /// </summary>
    public class ContactItem : GenericMessageItem
    {
        /// <summary>Custom (user) properties: name -> value.</summary>
        public Hashtable m_objCustomPropertiesHash;
        /// <summary>Custom properties: name -> data type number.</summary>
        public Dictionary<string, int> m_objCustomPropertiesDataType;

        /// <summary>
        /// Marks the item as Contact.
        /// </summary>
        public ContactItem()
        {
            m_objIPMClassType = IPMClassType.Contact;
        }

        /// <summary>vCard file of the contact, if it has one.</summary>
        public string VCardPath { get; set; }

        /// <summary>
        /// Name parts kept separately; nothing here builds FullName from them.
        /// </summary>
        public string FullName { get; set; }
        public string FileAs { get; set; }
        public int FileUnderId { get; set; }
        public string Title { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string Suffix { get; set; }
        public string Initials { get; set; }
        public string NickName { get; set; }
        public int Gender { get; set; }
        public DateTime Birthday { get; set; }
        public DateTime Anniversary { get; set; }
        public string Spouse { get; set; }
        public string Children { get; set; }
        public string Hobby { get; set; }
        public string Language { get; set; }
        public string Profession { get; set; }
        public string ReferredBy { get; set; }
        public string YomiFirstName { get; set; }
        public string YomiLastName { get; set; }
        public string YomiCompanyName { get; set; }

        public string Email1Address { get; set; }
        public string Email1AddressDescription { get; set; }
        public string Email1DisplayName { get; set; }
        public string Email2Address { get; set; }
        public string Email2DisplayName { get; set; }
        public string Email3Address { get; set; }
        public string Email3DisplayName { get; set; }
        public string IMAddress { get; set; }
        public string InternetFreeBusyAddress { get; set; }
        public string WebPage { get; set; }
        public string PersonalHomePage { get; set; }
        public string BusinessHomePage { get; set; }
        public string FTPSite { get; set; }
        public string NetMeetingAlias { get; set; }
        public string NetMeetingServer { get; set; }
        public string UserCertificate { get; set; }

        public string CompanyName { get; set; }
        public string Department { get; set; }
        public string JobTitle { get; set; }
        public string OfficeLocation { get; set; }
        public string ManagerName { get; set; }
        public string AssistantName { get; set; }
        public string CustomerID { get; set; }
        public string GovernmentIDNumber { get; set; }
        public string OrganizationalIDNumber { get; set; }
        public string ComputerNetworkName { get; set; }
        public string ContactAccount { get; set; }

        public string AssistantTelephoneNumber { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string Business2TelephoneNumber { get; set; }
        public string BusinessFaxNumber { get; set; }
        public string CallbackTelephoneNumber { get; set; }
        public string CarTelephoneNumber { get; set; }
        public string CompanyMainTelephoneNumber { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string Home2TelephoneNumber { get; set; }
        public string HomeFaxNumber { get; set; }
        public string ISDNNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string OtherTelephoneNumber { get; set; }
        public string OtherFaxNumber { get; set; }
        public string PagerNumber { get; set; }
        public string PrimaryTelephoneNumber { get; set; }
        public string RadioTelephoneNumber { get; set; }
        public string TelexNumber { get; set; }
        public string TTYTDDTelephoneNumber { get; set; }

        public string BusinessAddress { get; set; }
        public string BusinessAddressStreet { get; set; }
        public string BusinessAddressCity { get; set; }
        public string BusinessAddressState { get; set; }
        public string BusinessAddressPostalCode { get; set; }
        public string BusinessAddressPostOfficeBox { get; set; }
        public string BusinessAddressCountry { get; set; }
        public string HomeAddress { get; set; }
        public string HomeAddressStreet { get; set; }
        public string HomeAddressCity { get; set; }
        public string HomeAddressState { get; set; }
        public string HomeAddressPostalCode { get; set; }
        public string HomeAddressPostOfficeBox { get; set; }
        public string HomeAddressCountry { get; set; }
        public string OtherAddress { get; set; }
        public string OtherAddressStreet { get; set; }
        public string OtherAddressCity { get; set; }
        public string OtherAddressState { get; set; }
        public string OtherAddressPostalCode { get; set; }
        public string OtherAddressPostOfficeBox { get; set; }
        public string OtherAddressCountry { get; set; }
        public string MailingAddress { get; set; }
        public string MailingAddressStreet { get; set; }
        public string MailingAddressCity { get; set; }
        public string MailingAddressState { get; set; }
        public string MailingAddressPostalCode { get; set; }
        public string MailingAddressPostOfficeBox { get; set; }
        public string MailingAddressCountry { get; set; }
        /// <summary>
        /// A number that selects which of the address groups above is the mailing one.
        /// </summary>
        public int SelectedMailingAddress { get; set; }

        public string User1 { get; set; }
        public string User2 { get; set; }
        public string User3 { get; set; }
        public string User4 { get; set; }
        public bool Journal { get; set; }
        public string Contacts { get; set; }
        public int TaskState { get; set; }
        public bool TeamTask { get; set; }
        public DateTime TaskStartTime { get; set; }
        /// <summary>
        /// Raw bytes kept as read; nothing here interprets them.
        /// </summary>
        public byte[] CustomFormDiscription { get; set; }
        public byte[] PageDirective { get; set; }
    }

    /// <summary>File-system metadata of a document.</summary>
    public class MetaDataProperties
    {
        /// <summary>
        /// Stands apart from the item classes: file name, size and timestamps of a file on disk.
        /// </summary>
        public string FileName { get; set; }
        public long Size { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime LastModifiedDate { get; set; }
        public DateTime LastAccessTimeDate { get; set; }
    }
}
