using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Redemption
{
    //
    // Summary:
    //     Represents the Journal item.
    [ComImport]
    [Guid("82BD1792-2C5A-404F-895A-4B765B3FE344")]
    [TypeIdentifier]
    public interface IRDOJournalItem : IRDOMail, _MAPIProp
    {
        //
        // Summary:
        //     Returns or sets a Outlook item's properties and fields, which are defined by
        //     MAPI.
        [IndexerName("Fields")]
        object this[[In] [MarshalAs(UnmanagedType.Struct)] object PropTag]
        {
            // The indexer reaches COM as a property named Fields because of IndexerName, not as
            // "Item". The tag and the returned value both cross as VARIANT, so any value type the
            // server accepts can be passed as the tag. Which tag forms it accepts is decided on
            // the COM side, not here.
            [DispId(3)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            // The getter and setter share DispId 3. IDispatch tells them apart by invoke kind
            // (property get or put), not by id, so both accessors must carry the same value.
            [DispId(3)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }

        //
        // Summary:
        //     Saves the journal item.
        [DispId(6)]
        void Save();

        //
        // Summary:
        //     Returns or sets the subject of the journal item.
        string Subject
        {
            // DispId 0 is DISPID_VALUE, so Subject is the default member of this interface. A
            // late-bound caller that reads the object itself as a value gets the subject, and a
            // put to the default member sets it. Keep this id on Subject, or that default
            // behaviour moves to whatever takes it.
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(0)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        //
        // Summary:
        //     Returns or sets whether the journal item is an alternate recipient.
        bool AlternateRecipientAllowed
        {
            // On a COM interface a bool with no MarshalAs crosses as VARIANT_BOOL, where true is
            // -1 and false is 0. The marshaller converts both ways. Changing the type to int would
            // expose the raw -1 to callers.
            [DispId(7)]
            get;
            // [param: In] makes the value flow only to the server. Nothing the server does to the
            // argument is copied back into the caller's variable.
            [DispId(7)]
            [param: In]
            set;
        }

        //
        // Summary:
        //     Returns or sets whether the journal item has been auto forwarded.
        bool AutoForwarded
        {
            [DispId(8)]
            get;
            [DispId(8)]
            [param: In]
            set;
        }

        //
        // Summary:
        //     Returns or sets BCC addresses for the journal item.
        string BCC
        {
            // Strings cross as BSTR. On get, the marshaller turns the returned BSTR into a managed
            // string and frees the native copy, so callers never free it. On set, a null string
            // goes over as a null BSTR.
            [DispId(9)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(9)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        //
        // Summary:
        //     Returns or sets billing information associated with the journal item.
        string BillingInformation
        {
            [DispId(10)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(10)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        //
        // Summary:
        //     Returns or sets the body text of the journal item.
        string Body
        {
            [DispId(11)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(11)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        //
        // Summary:
        //     Specify or return the format of the message body.
        int BodyFormat
        {
            [DispId(12)]
            get;
            [DispId(12)]
            [param: In]
            set;
        }

        //
        // Summary:
        //     Returns or sets the categories of the journal item.
        string Categories
        {
            [DispId(13)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(13)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        //
        // Summary:
        //     Returns or sets the display names of the CC recipients for the journal item.
        string CC
        {
            [DispId(14)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(14)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        //
        // Summary:
        //     Returns or sets the company associated with the journal item.
        string Companies
        {
            [DispId(15)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(15)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        //
        // Summary:
        //     Returns or sets the topic of the conversation to which the journal item belongs.
        string ConversationTopic
        {
            [DispId(17)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(17)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        //
        // Summary:
        //     Returns or sets the date and time that a postponed item should appear in the
        //     correct folder.
        DateTime DeferredDeliveryTime
        {
            // With no MarshalAs, DateTime crosses as an OLE DATE, a double that counts days, so
            // the time of day is the fraction. For example, 0.25 of a day is 06:00. DATE carries
            // no time zone, so DateTime.Kind is not kept, and ticks finer than a millisecond are
            // not kept either.
            [DispId(19)]
            get;
            [DispId(19)]
            [param: In]
            set;
        }

        //
        // Summary:
        //     Returns or sets a value indicating whether Outlook deletes the journal item
        //     after submitting it.
        bool DeleteAfterSubmit
        {
            [DispId(20)]
            get;
            [DispId(20)]
            [param: In]
            set;
        }

        //
        // Summary:
        //     Returns or sets the time at which the journal item expires.
        DateTime ExpiryTime
        {
            // Same DATE conversion as DeferredDeliveryTime: no Kind survives the call, so agree
            // with the server whether the value is local or UTC.
            [DispId(21)]
            get;
            [DispId(21)]
            [param: In]
            set;
        }

        //
        // Summary:
        //     Returns or sets the due date and time for the task associated with the journal
        //     item.
        DateTime FlagDueBy
        {
            [DispId(22)]
            get;
            [DispId(22)]
            [param: In]
            set;
        }

        //
        // Summary:
        //     Returns or sets the icon index for the action item associated with the journal
        //     item.
        int FlagIcon
        {
            [DispId(23)]
            get;
            [DispId(23)]
            [param: In]
            set;
        }

        //
        // Summary:
        //     Returns or sets the action required for a journal item.
        string FlagRequest
        {
            [DispId(24)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(24)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        //
        // Summary:
        //     Returns or sets the status associated with the journal item.
        int FlagStatus
        {
            [DispId(25)]
            get;
            [DispId(25)]
            [param: In]
            set;
        }

        //
        // Summary:
        //     Returns or sets a string that represents the HTML portion of a journal item.
        string HTMLBody
        {
            [DispId(26)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(26)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        //
        // Summary:
        //     Returns or sets how important the journal item is.
        int Importance
        {
            // Importance, BodyFormat and Sensitivity are plain ints, not enums, so any int reaches
            // the server. Range checks, if any, happen on the COM side.
            [DispId(27)]
            get;
            [DispId(27)]
            [param: In]
            set;
        }

        //
        // Summary:
        //     Returns or sets a value indicating the code page that Outlook uses when sending
        //     a journal item formatted in plain text to a recipient who is not using Microsoft
        //     MAPI software.
        int InternetCodepage
        {
            // The value is a Windows code page number, for example 65001 for UTF-8. It is passed
            // through as a plain int with no check here.
            [DispId(28)]
            get;
            [DispId(28)]
            [param: In]
            set;
        }

        //
        // Summary:
        //     Returns or sets a string indicating the form type.
        string MessageClass
        {
            [DispId(30)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(30)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        //
        // Summary:
        //     Returns or sets a string that represents the distance travelled. This property
        //     is user-defined.
        string Mileage
        {
            [DispId(31)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(31)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        //
        // Summary:
        //     Returns or sets whether the date should be adjusted.
        bool NoAging
        {
            [DispId(32)]
            get;
            [DispId(32)]
            [param: In]
            set;
        }

        //
        // Summary:
        //     Returns or sets whether the journal item's sender asked for a delivery report.
        bool OriginatorDeliveryReportRequested
        {
            [DispId(33)]
            get;
            [DispId(33)]
            [param: In]
            set;
        }

        bool ReadReceiptRequested
        {
            [DispId(36)]
            get;
            [DispId(36)]
            [param: In]
            set;
        }

        //
        // Summary:
        //     Returns or sets the entry ID for the recipient who receives the journal item.
        string ReceivedByEntryID
        {
            [DispId(37)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(37)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        //
        // Summary:
        //     Returns or sets the display name of the recipient who receives the journal
        //     item.
        string ReceivedByName
        {
            [DispId(38)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(38)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        //
        // Summary:
        //     Returns or sets the entry ID of the delegate who received a journal item that
        //     was sent on behalf of another recipient.
        string ReceivedOnBehalfOfEntryID
        {
            [DispId(39)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(39)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        //
        // Summary:
        //     Returns or sets the display name of the delegate who received a journal item
        //     that was sent on behalf of another recipient.
        string ReceivedOnBehalfOfName
        {
            [DispId(40)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(40)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        //
        // Summary:
        //     Returns or sets the date and time that the journal item was received.
        DateTime ReceivedTime
        {
            [DispId(41)]
            get;
            [DispId(41)]
            [param: In]
            set;
        }

        bool RecipientReassignmentProhibited
        {
            [DispId(42)]
            get;
            [DispId(42)]
            [param: In]
            set;
        }

        bool ReminderOverrideDefault
        {
            [DispId(43)]
            get;
            [DispId(43)]
            [param: In]
            set;
        }

        //
        // Summary:
        //     Returns or sets whether a custom sound file is played instead of the default
        //     sound file for the Microsoft Outlook reminder.
        bool ReminderPlaySound
        {
            [DispId(44)]
            get;
            [DispId(44)]
            [param: In]
            set;
        }

        //
        // Summary:
        //     Returns or sets a Microsoft Outlook reminder.
        bool ReminderSet
        {
            [DispId(45)]
            get;
            [DispId(45)]
            [param: In]
            set;
        }

        //
        // Summary:
        //     Returns or sets an optional file name for a custom sound to play as a Microsoft
        //     Outlook reminder.
        string ReminderSoundFile
        {
            [DispId(46)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(46)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        //
        // Summary:
        //     Returns or sets the date and time of the Microsoft Outlook reminder.
        DateTime ReminderTime
        {
            [DispId(47)]
            get;
            [DispId(47)]
            [param: In]
            set;
        }

        //
        // Summary:
        //     Returns or sets the email address of the sender of the journal item.
        string SenderEmailAddress
        {
            [DispId(50)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(50)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        //
        // Summary:
        //     Returns or sets the email address type of the sender of the journal item.
        string SenderEmailType
        {
            [DispId(51)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(51)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        //
        // Summary:
        //     Returns or sets the display name of the journal item's sender on a Journal
        //     item.
        string SenderName
        {
            [DispId(52)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(52)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        //
        // Summary:
        //     Returns or sets the entry ID of the sender of the journal item.
        string SenderEntryID
        {
            [DispId(53)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(53)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        //
        // Summary:
        //     Returns or sets a value that indicates how the journal item should be treated,
        //     for example, whether the journal item should be sent as Personal or Private.
        int Sensitivity
        {
            [DispId(54)]
            get;
            [DispId(54)]
            [param: In]
            set;
        }

        //
        // Summary:
        //     Returns or sets a value indicating the time that the journal item was sent.
        DateTime SentOn
        {
            [DispId(57)]
            get;
            [DispId(57)]
            [param: In]
            set;
        }

        //
        // Summary:
        //     Returns or sets the display name of the person on whose behalf the journal item
        //     was sent.
        string SentOnBehalfOfName
        {
            [DispId(58)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(58)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        //
        // Summary:
        //     Returns or sets the email address of the person on whose behalf the journal
        //     item was sent.
        string SentOnBehalfOfEmailAddress
        {
            [DispId(59)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(59)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        //
        // Summary:
        //     Returns or sets the email type of the person on whose behalf the journal item
        //     was sent.
        string SentOnBehalfOfEmailType
        {
            [DispId(60)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(60)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        //
        // Summary:
        //     Returns or sets the entry ID of the person on whose behalf the journal item
        //     was sent.
        string SentOnBehalfOfEntryID
        {
            [DispId(61)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(61)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        //
        // Summary:
        //     Returns or sets a semicolon delimited string list of the display names for the
        //     To recipients for the journal item.
        string To
        {
            // Semicolon-delimited display names, so two recipients read back as one string with a
            // ";" between them. Split it before treating entries separately.
            [DispId(64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(64)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        //
        // Summary:
        //     Returns a value representing whether a received Journal item has been read.
        bool UnRead
        {
            [DispId(65)]
            get;
            // The setter shares DispId 65 with the getter, so both reads and writes go through the
            // same dispatch id.
            [DispId(65)]
            [param: In]
            set;
        }

        //
        // Summary:
        //     Returns or sets a response to the voting buttons contained in the journal item.
        string VotingResponse
        {
            [DispId(67)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(67)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        //
        // Summary:
        //     Provides access to the body text of the journal item in Rich Text Format (RTF).
        //     This member supports using OLE objects with Outlook items.
        string RTFBody
        {
            // The RTF text crosses as a BSTR like the other strings. Its size is bounded only by
            // what a BSTR and the server accept.
            [DispId(69)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(69)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        //
        // Summary:
        //     Saves the journal item to the given path.
        [DispId(72)]
        void SaveAs([In] [MarshalAs(UnmanagedType.BStr)] string Path, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object Type);

        //
        // Summary:
        //     Returns a collection object that represents all attachments for the
        //     journal item.
        RDOAttachments Attachments
        {
            // Read-only. The collection comes back as an interface pointer wrapped in a runtime
            // callable wrapper. The COM object behind it stays alive until that wrapper is
            // released or collected, so loops that read it often can keep many native objects
            // alive.
            [DispId(73)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        //
        // Summary:
        //     Indicates whether Microsoft Outlook displays a paper clip above the message.
        //     Microsoft Outlook displays a paper clip above an opened message when the value
        //     is True.
        bool HidePaperClip
        {
            [DispId(78)]
            get;
            [DispId(78)]
            [param: In]
            set;
        }

        //
        // Summary:
        //     Returns the parent of the Journal item; if the item is the child of a RDOFolder
        //     object, this method returns a RDOFolder object.
        object Parent
        {
            // Typed object and marshalled as IDispatch because the parent's type varies. Test or
            // cast before use; per the summary, an item inside a folder gives an RDOFolder.
            // Members used through a plain object reference bind late.
            [DispId(82)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        //
        // Summary:
        //     Returns or sets a semicolon delimited list of the available voting buttons for
        //     a journal item.
        string VotingOptions
        {
            // This id sits far outside the small sequential range used above. Late binding
            // dispatches by this exact value, so copy it verbatim and never renumber it to fit the
            // sequence.
            [DispId(1610809489)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1610809489)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        //
        // Summary:
        //     Specifies whether to download pictures automatically in Office Outlook item.
        bool DownloadPictures
        {
            // Same rule as the other large ids: getter and setter must both keep this exact value.
            [DispId(1610809491)]
            get;
            [DispId(1610809491)]
            [param: In]
            set;
        }

        //
        // Summary:
        //     Indicates whether the journal item has been posted to a folder.
        bool DocPosted
        {
            // The Doc* flags and the journal fields that follow use ids from the large range. Each
            // id must match the server's own. Treat the numbers as opaque.
            [DispId(1610874881)]
            get;
            [DispId(1610874881)]
            [param: In]
            set;
        }

        //
        // Summary:
        //     Indicates whether the journal item has been printed.
        bool DocPrinted
        {
            [DispId(1610874883)]
            get;
            [DispId(1610874883)]
            [param: In]
            set;
        }

        //
        // Summary:
        //     Indicates whether the journal item has been routed.
        bool DocRouted
        {
            [DispId(1610874885)]
            get;
            [DispId(1610874885)]
            [param: In]
            set;
        }

        //
        // Summary:
        //     Indicates whether the journal item has been saved.
        bool DocSaved
        {
            [DispId(1610874887)]
            get;
            [DispId(1610874887)]
            [param: In]
            set;
        }

        //
        // Summary:
        //     Returns or sets the length, in minutes, of the journal item.
        int Duration
        {
            // The unit is minutes, so 90 means an hour and a half. The int caps the length at
            // about 4,000 years of minutes, so overflow only comes from arithmetic done before the
            // call.
            [DispId(1610874889)]
            get;
            [DispId(1610874889)]
            [param: In]
            set;
        }

        //
        // Summary:
        //     Returns or sets the ending date and time for the journal item.
        DateTime End
        {
            // End crosses as an OLE DATE like Start. Nothing on this interface links the two to
            // Duration, so setting one does not visibly change the others here.
            [DispId(1610874891)]
            get;
            [DispId(1610874891)]
            [param: In]
            set;
        }

        //
        // Summary:
        //     Returns or sets the beginning date and time for the journal item.
        DateTime Start
        {
            [DispId(1610874893)]
            get;
            [DispId(1610874893)]
            [param: In]
            set;
        }

        //
        // Summary:
        //     Returns or sets the type of journal entry.
        string Type
        {
            [DispId(1610874895)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1610874895)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
}
