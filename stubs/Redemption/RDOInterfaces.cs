// Stands in for the Redemption (Dimastr's Outlook/MAPI COM library) interfaces that RedemptionWriter and the project's
// own interface files (003_Redemption/src/Redemption/*.cs, PSTWriter/Redemption.cs) use
// and that no project file declares. Only the members the writer calls. The objects behind them come from
// MapiObject.cs (a property bag behind a transparent proxy) and RDOSessionClass.cs (session, PST store, address book).
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Redemption
{
    /// <summary>
    /// Because of ComImport and CoClass, new RDOSession() compiles to new RDOSessionClass(), here
    /// the managed session of RDOSessionClass.cs rather than a registered COM class created through
    /// the GUID.
    /// </summary>
    [ComImport]
    [Guid("E54C5168-AA8C-405F-9C14-A4037302BD9D")]
    [CoClass(typeof(RDOSessionClass))]
    public interface RDOSession : IRDOSession { }

    public interface RDOPstStore
    {
        RDOFolder IPMRootFolder { get; }
        void ValidateIPMTree();
        void Save();
    }

    public interface RDOFolder
    {
        string Name { get; set; }
        int DefaultItemType { get; }
        RDOFolders Folders { get; }
        RDOItems Items { get; }
    }

    public interface RDOFolders : IRDOFolders { }

    public interface RDOItems : IRDOItems { }

    public interface _MAPIProp
    {
        [IndexerName("Fields")]
        object this[object PropTag] { get; set; }
        void Save();
    }

    public interface IRDOMail : _MAPIProp
    {
        string Subject { get; set; }
        bool AlternateRecipientAllowed { get; set; }
        bool AutoForwarded { get; set; }
        string BCC { get; set; }
        string BillingInformation { get; set; }
        string Body { get; set; }
        int BodyFormat { get; set; }
        string Categories { get; set; }
        string CC { get; set; }
        string Companies { get; set; }
        string ConversationTopic { get; set; }
        DateTime DeferredDeliveryTime { get; set; }
        bool DeleteAfterSubmit { get; set; }
        bool DownloadPictures { get; set; }
        DateTime ExpiryTime { get; set; }
        DateTime FlagDueBy { get; set; }
        int FlagIcon { get; set; }
        string FlagRequest { get; set; }
        int FlagStatus { get; set; }
        string HTMLBody { get; set; }
        bool HidePaperClip { get; set; }
        int Importance { get; set; }
        int InternetCodepage { get; set; }
        string MessageClass { get; set; }
        string Mileage { get; set; }
        bool NoAging { get; set; }
        bool OriginatorDeliveryReportRequested { get; set; }
        bool ReadReceiptRequested { get; set; }
        string ReceivedByEntryID { get; set; }
        string ReceivedByName { get; set; }
        string ReceivedOnBehalfOfEntryID { get; set; }
        string ReceivedOnBehalfOfName { get; set; }
        DateTime ReceivedTime { get; set; }
        bool RecipientReassignmentProhibited { get; set; }
        bool ReminderOverrideDefault { get; set; }
        bool ReminderPlaySound { get; set; }
        bool ReminderSet { get; set; }
        string ReminderSoundFile { get; set; }
        DateTime ReminderTime { get; set; }
        string RTFBody { get; set; }
        RDOAddressEntry Sender { get; set; }
        string SenderEmailAddress { get; set; }
        string SenderEmailType { get; set; }
        string SenderEntryID { get; set; }
        string SenderName { get; set; }
        int Sensitivity { get; set; }
        bool Sent { get; set; }
        DateTime SentOn { get; set; }
        RDOAddressEntry SentOnBehalfOf { get; set; }
        string SentOnBehalfOfEmailAddress { get; set; }
        string SentOnBehalfOfEmailType { get; set; }
        string SentOnBehalfOfEntryID { get; set; }
        string SentOnBehalfOfName { get; set; }
        int Size { get; }
        string To { get; set; }
        bool UnRead { get; set; }
        string VotingOptions { get; set; }
        string VotingResponse { get; set; }
        object Parent { get; }
        RDOAttachments Attachments { get; }
        RDORecipients Recipients { get; }
        RDOUserProperties UserProperties { get; }
        void Import(string Path, object Type);
        void SaveAs(string Path, [Optional] object Type);
    }

    public interface RDOMail : IRDOMail { }

    public interface RDOContactItem : IRDOMail
    {
        DateTime Anniversary { get; set; }
        string AssistantName { get; set; }
        string AssistantTelephoneNumber { get; set; }
        DateTime Birthday { get; set; }
        string Business2TelephoneNumber { get; set; }
        string BusinessAddress { get; set; }
        string BusinessAddressCity { get; set; }
        string BusinessAddressCountry { get; set; }
        string BusinessAddressPostalCode { get; set; }
        string BusinessAddressPostOfficeBox { get; set; }
        string BusinessAddressState { get; set; }
        string BusinessAddressStreet { get; set; }
        string BusinessFaxNumber { get; set; }
        string BusinessHomePage { get; set; }
        string BusinessTelephoneNumber { get; set; }
        string CallbackTelephoneNumber { get; set; }
        string CarTelephoneNumber { get; set; }
        string Children { get; set; }
        string CompanyMainTelephoneNumber { get; set; }
        string CompanyName { get; set; }
        string ComputerNetworkName { get; set; }
        string ContactAccount { get; set; }
        string CustomerID { get; set; }
        string Department { get; set; }
        string Email1Address { get; set; }
        string Email2Address { get; set; }
        string Email2DisplayName { get; set; }
        string Email3Address { get; set; }
        string Email3DisplayName { get; set; }
        string FileAs { get; set; }
        rdoFileUnderId FileUnderId { get; set; }
        string FirstName { get; set; }
        string FTPSite { get; set; }
        string FullName { get; set; }
        rdoGender Gender { get; set; }
        string GovernmentIDNumber { get; set; }
        string Hobby { get; set; }
        string Home2TelephoneNumber { get; set; }
        string HomeAddress { get; set; }
        string HomeAddressCity { get; set; }
        string HomeAddressCountry { get; set; }
        string HomeAddressPostalCode { get; set; }
        string HomeAddressPostOfficeBox { get; set; }
        string HomeAddressState { get; set; }
        string HomeAddressStreet { get; set; }
        string HomeFaxNumber { get; set; }
        string HomeTelephoneNumber { get; set; }
        string IMAddress { get; set; }
        string Initials { get; set; }
        string InternetFreeBusyAddress { get; set; }
        string ISDNNumber { get; set; }
        string JobTitle { get; set; }
        bool Journal { get; set; }
        string Language { get; set; }
        string LastName { get; set; }
        string MailingAddress { get; set; }
        string MailingAddressCity { get; set; }
        string MailingAddressCountry { get; set; }
        string MailingAddressPostalCode { get; set; }
        string MailingAddressPostOfficeBox { get; set; }
        string MailingAddressState { get; set; }
        string MailingAddressStreet { get; set; }
        string ManagerName { get; set; }
        string MiddleName { get; set; }
        string MobileTelephoneNumber { get; set; }
        string NetMeetingAlias { get; set; }
        string NetMeetingServer { get; set; }
        string NickName { get; set; }
        string OfficeLocation { get; set; }
        string OrganizationalIDNumber { get; set; }
        string OtherAddress { get; set; }
        string OtherAddressCity { get; set; }
        string OtherAddressCountry { get; set; }
        string OtherAddressPostalCode { get; set; }
        string OtherAddressPostOfficeBox { get; set; }
        string OtherAddressState { get; set; }
        string OtherAddressStreet { get; set; }
        string OtherFaxNumber { get; set; }
        string OtherTelephoneNumber { get; set; }
        string PagerNumber { get; set; }
        string PersonalHomePage { get; set; }
        string PrimaryTelephoneNumber { get; set; }
        string Profession { get; set; }
        string RadioTelephoneNumber { get; set; }
        string ReferredBy { get; set; }
        rdoMailingAddress SelectedMailingAddress { get; set; }
        string Spouse { get; set; }
        string Suffix { get; set; }
        string TelexNumber { get; set; }
        string Title { get; set; }
        string TTYTDDTelephoneNumber { get; set; }
        string User1 { get; set; }
        string User2 { get; set; }
        string User3 { get; set; }
        string User4 { get; set; }
        string UserCertificate { get; set; }
        string WebPage { get; set; }
        string YomiCompanyName { get; set; }
        string YomiFirstName { get; set; }
        string YomiLastName { get; set; }
        void AddPicture(string Path);
    }

    public interface RDOAppointmentItem : IRDOMail
    {
        DateTime Start { get; set; }
        DateTime End { get; set; }
        string Location { get; set; }
        bool AllDayEvent { get; set; }
        rdoBusyStatus BusyStatus { get; set; }
    }

    public interface RDOTaskItem : IRDOTaskItem { }

    public interface RDONoteItem : IRDONoteItem { }

    public interface RDOJournalItem : IRDOJournalItem { }

    public interface RDODistListItem : IRDODistListItem { }

    public interface RDOAttachments : IEnumerable
    {
        int Count { get; }
        [IndexerName("_Item")]
        RDOAttachment this[object Index] { get; }
        RDOAttachment Item(object Index);
        RDOAttachment Add(object Source, [Optional] object Type, [Optional] object Position, [Optional] object DisplayName);
        void Remove(object Index);
    }

    public interface RDOAttachment
    {
        string FileName { get; }
        string DisplayName { get; set; }
        void Save();
    }

    public interface RDOUserProperties : IRDOUserProperties { }

    public interface RDOUserProperty
    {
        object Value { get; set; }
    }

    public interface RDORecipients : IEnumerable
    {
        object Add(object Name);
    }

    public interface RDORecurrencePattern
    {
        rdoRecurrenceType RecurrenceType { get; set; }
        int Interval { get; set; }
        int Occurrences { get; set; }
        bool REgenerate { get; set; }
        DateTime PatternStartDate { get; set; }
        DateTime PatternEndDate { get; set; }
        rdoRecurrenceEndKind PatternEndKind { get; set; }
        bool NoEndDate { get; set; }
        int DayOfWeekMask { get; set; }
        int DayOfMonth { get; set; }
        int Instance { get; set; }
    }

    public interface RDOAddressBook
    {
        string CreateOneOffEntryID(string Name, string AddressType, string Address, bool SendRichInfo, bool Unicode);
        RDOAddressEntry GetAddressEntryFromID(string EntryID);
    }

    public interface RDOAddressEntry
    {
        string Name { get; }
        string Address { get; }
        string Type { get; }
    }
}
