/*
 * Declares the managed views of Redemption COM types so .NET code can call them through COM
 * interop: a task-item interface, a user-properties collection interface, and five enums. Each
 * type has [TypeIdentifier], so the runtime treats it as equal to any other declaration with the
 * same identity, and these embedded copies can stand in for a full interop assembly. Calls go
 * either early-bound through the interface's vtable or late-bound through IDispatch using the
 * DispId on each accessor. Strings cross as BSTRs, object parameters as VARIANTs, and enum values
 * as their underlying ints. Nothing here holds state; every member forwards to the COM object
 * behind the reference.
 */
namespace Redemption {
    using System;
    using System.Runtime.InteropServices;
    using System.Collections;
    using System.Reflection;

    /// <summary>
    /// [ComImport] with this Guid binds the interface to the COM interface of that IID. With no
    /// InterfaceType attribute it is treated as dual, so early-bound calls use vtable slots in
    /// declaration order. Listing IRDOMail and _MAPIProp as bases does not give .NET the base
    /// slots, which is why inherited members such as Subject and Body are declared again here.
    /// Reordering, inserting or removing a member shifts every later slot and sends calls to the
    /// wrong native method.
    /// </summary>
    [ComImport]
    [Guid("19C7D2A9-DCF8-4459-A142-11AC87397917")]
    [TypeIdentifier()]
    public interface IRDOTaskItem : IRDOMail, 
                                    _MAPIProp {

       /// <summary>
       /// IndexerName changes the metadata name of this indexer from the default "Item" to
       /// "Fields", the name other .NET languages and reflection see. The key and the value are
       /// both marshaled as VARIANTs, so any object convertible to a VARIANT can be passed as
       /// PropTag. The getter and setter share DispId 3, as a late-bound property get and put.
       /// </summary>
       [System.Runtime.CompilerServices.IndexerName("Fields")]
       object this[
           [In, MarshalAs(UnmanagedType.Struct)] object PropTag] {
          [DispId(3)]
          [return: MarshalAs(UnmanagedType.Struct)]
          get ;
          [DispId(3)]
          [param: In, MarshalAs(UnmanagedType.Struct)]
          set ;
       }

       [DispId(6)]
       void Save() ;

       /// <summary>
       /// DispId 0 is DISPID_VALUE, so late-bound callers that use the object itself as a value,
       /// with no member name, reach Subject.
       /// </summary>
       string Subject {
          [DispId(0)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get ;
          [DispId(0)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set ;
       }

       /// <summary>
       /// Without an explicit MarshalAs, a bool in a COM interface crosses as a VARIANT_BOOL. So
       /// true travels as -1 and false as 0; the same holds for every bool property below.
       /// </summary>
       bool AlternateRecipientAllowed {
          [DispId(7)]
          get ;
          [DispId(7)]
          [param: In]
          set ;
       }

       bool AutoForwarded {
          [DispId(8)]
          get ;
          [DispId(8)]
          [param: In]
          set ;
       }

       string BCC {
          [DispId(9)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get ;
          [DispId(9)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set ;
       }

       string BillingInformation {
          [DispId(10)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get ;
          [DispId(10)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set ;
       }

       string Body {
          [DispId(11)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get ;
          [DispId(11)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set ;
       }

       /// <summary>
       /// An int here is a 32-bit COM long, passed as a plain number. Nothing in this declaration
       /// checks it against a range of allowed values.
       /// </summary>
       int BodyFormat {
          [DispId(12)]
          get ;
          [DispId(12)]
          [param: In]
          set ;
       }

       string Categories {
          [DispId(13)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get ;
          [DispId(13)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set ;
       }

       string CC {
          [DispId(14)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get ;
          [DispId(14)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set ;
       }

       string Companies {
          [DispId(15)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get ;
          [DispId(15)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set ;
       }

       string ConversationTopic {
          [DispId(17)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get ;
          [DispId(17)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set ;
       }

       /// <summary>
       /// DateTime properties are marshaled as the OLE Automation DATE type, a double that counts
       /// days. A value with no DATE form cannot be converted, and converting loses precision below
       /// what DATE can hold.
       /// </summary>
       DateTime DeferredDeliveryTime {
          [DispId(19)]
          get ;
          [DispId(19)]
          [param: In]
          set ;
       }

       bool DeleteAfterSubmit {
          [DispId(20)]
          get ;
          [DispId(20)]
          [param: In]
          set ;
       }

       DateTime ExpiryTime {
          [DispId(21)]
          get ;
          [DispId(21)]
          [param: In]
          set ;
       }

       DateTime FlagDueBy {
          [DispId(22)]
          get ;
          [DispId(22)]
          [param: In]
          set ;
       }

       int FlagIcon {
          [DispId(23)]
          get ;
          [DispId(23)]
          [param: In]
          set ;
       }

       string FlagRequest {
          [DispId(24)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get ;
          [DispId(24)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set ;
       }

       int FlagStatus {
          [DispId(25)]
          get ;
          [DispId(25)]
          [param: In]
          set ;
       }

       string HTMLBody {
          [DispId(26)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get ;
          [DispId(26)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set ;
       }

       int Importance {
          [DispId(27)]
          get ;
          [DispId(27)]
          [param: In]
          set ;
       }

       int InternetCodepage {
          [DispId(28)]
          get ;
          [DispId(28)]
          [param: In]
          set ;
       }

       string MessageClass {
          [DispId(30)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get ;
          [DispId(30)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set ;
       }

       string Mileage {
          [DispId(31)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get ;
          [DispId(31)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set ;
       }

       bool NoAging {
          [DispId(32)]
          get ;
          [DispId(32)]
          [param: In]
          set ;
       }

       bool OriginatorDeliveryReportRequested {
          [DispId(33)]
          get ;
          [DispId(33)]
          [param: In]
          set ;
       }

       bool ReadReceiptRequested {
          [DispId(36)]
          get ;
          [DispId(36)]
          [param: In]
          set ;
       }

       string ReceivedByEntryID {
          [DispId(37)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get ;
          [DispId(37)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set ;
       }

       string ReceivedByName {
          [DispId(38)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get ;
          [DispId(38)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set ;
       }

       string ReceivedOnBehalfOfEntryID {
          [DispId(39)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get ;
          [DispId(39)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set ;
       }

       string ReceivedOnBehalfOfName {
          [DispId(40)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get ;
          [DispId(40)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set ;
       }

       DateTime ReceivedTime {
          [DispId(41)]
          get ;
          [DispId(41)]
          [param: In]
          set ;
       }

       bool RecipientReassignmentProhibited {
          [DispId(42)]
          get ;
          [DispId(42)]
          [param: In]
          set ;
       }

       bool ReminderOverrideDefault {
          [DispId(43)]
          get ;
          [DispId(43)]
          [param: In]
          set ;
       }

       bool ReminderPlaySound {
          [DispId(44)]
          get ;
          [DispId(44)]
          [param: In]
          set ;
       }

       bool ReminderSet {
          [DispId(45)]
          get ;
          [DispId(45)]
          [param: In]
          set ;
       }

       string ReminderSoundFile {
          [DispId(46)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get ;
          [DispId(46)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set ;
       }

       DateTime ReminderTime {
          [DispId(47)]
          get ;
          [DispId(47)]
          [param: In]
          set ;
       }

       string SenderEmailAddress {
          [DispId(50)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get ;
          [DispId(50)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set ;
       }

       string SenderEmailType {
          [DispId(51)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get ;
          [DispId(51)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set ;
       }

       string SenderName {
          [DispId(52)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get ;
          [DispId(52)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set ;
       }

       string SenderEntryID {
          [DispId(53)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get ;
          [DispId(53)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set ;
       }

       int Sensitivity {
          [DispId(54)]
          get ;
          [DispId(54)]
          [param: In]
          set ;
       }

       bool Sent {
          [DispId(56)]
          get ;
          [DispId(56)]
          [param: In]
          set ;
       }

       DateTime SentOn {
          [DispId(57)]
          get ;
          [DispId(57)]
          [param: In]
          set ;
       }

       string SentOnBehalfOfName {
          [DispId(58)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get ;
          [DispId(58)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set ;
       }

       string SentOnBehalfOfEmailAddress {
          [DispId(59)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get ;
          [DispId(59)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set ;
       }

       string SentOnBehalfOfEmailType {
          [DispId(60)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get ;
          [DispId(60)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set ;
       }

       string SentOnBehalfOfEntryID {
          [DispId(61)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get ;
          [DispId(61)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set ;
       }

       string To {
          [DispId(64)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get ;
          [DispId(64)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set ;
       }

       bool UnRead {
          [DispId(65)]
          get ;
          [DispId(65)]
          [param: In]
          set ;
       }

       string VotingResponse {
          [DispId(67)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get ;
          [DispId(67)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set ;
       }

       string RTFBody {
          [DispId(69)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get ;
          [DispId(69)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set ;
       }

       /// <summary>
       /// Path is sent as a BSTR. Because Type is [Optional] and typed object, a C# caller may
       /// leave it out, and the interop layer then passes a "missing" VARIANT instead of a value.
       /// </summary>
       [DispId(72)]
       void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Path, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type) ;

       /// <summary>
       /// Attachments has only a getter, so callers cannot replace the collection through this
       /// property. MarshalAs(Interface) returns the COM pointer as the RDOAttachments interop
       /// type.
       /// </summary>
       RDOAttachments Attachments {
          [DispId(73)]
          [return: MarshalAs(UnmanagedType.Interface)]
          get ;
       }

       bool HidePaperClip {
          [DispId(78)]
          get ;
          [DispId(78)]
          [param: In]
          set ;
       }

       /// <summary>
       /// Parent comes back as a bare IDispatch wrapped in object, so its members can only be
       /// reached by late binding or by casting to an interface the underlying object implements.
       /// </summary>
       object Parent {
          [DispId(82)]
          [return: MarshalAs(UnmanagedType.IDispatch)]
          get ;
       }

       /// <summary>
       /// From here on the DispIds are large hexadecimal values instead of small integers. They are
       /// used only for late-bound IDispatch calls and must match the COM object's type information
       /// exactly; early-bound calls still go by slot order.
       /// </summary>
       string VotingOptions {
          [DispId(0x60030091)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get ;
          [DispId(0x60030091)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set ;
       }

       bool DownloadPictures {
          [DispId(0x60030093)]
          get ;
          [DispId(0x60030093)]
          [param: In]
          set ;
       }

       int ActualWork {
          [DispId(0x60040000)]
          get ;
          [DispId(0x60040000)]
          [param: In]
          set ;
       }

       string CardData {
          [DispId(0x60040002)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get ;
          [DispId(0x60040002)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set ;
       }

       bool Complete {
          [DispId(0x60040004)]
          get ;
          [DispId(0x60040004)]
          [param: In]
          set ;
       }

       DateTime DateCompleted {
          [DispId(0x6004000A)]
          get ;
          [DispId(0x6004000A)]
          [param: In]
          set ;
       }

       /// <summary>
       /// An enum-typed property crosses the boundary as its underlying int. So the COM side can
       /// return a number that matches no declared rdoTaskDelegationState member, and the cast does
       /// not reject it.
       /// </summary>
       rdoTaskDelegationState DelegationState {
          [DispId(0x6004000C)]
          get ;
          [DispId(0x6004000C)]
          [param: In]
          set ;
       }

       DateTime DueDate {
          [DispId(0x60040011)]
          get ;
          [DispId(0x60040011)]
          [param: In]
          set ;
       }

       int Ordinal {
          [DispId(0x60040014)]
          get ;
          [DispId(0x60040014)]
          [param: In]
          set ;
       }

       string Owner {
          [DispId(0x60040016)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get ;
          [DispId(0x60040016)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set ;
       }

       int PercentComplete {
          [DispId(0x60040019)]
          get ;
          [DispId(0x60040019)]
          [param: In]
          set ;
       }

       string Role {
          [DispId(0x6004001C)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get ;
          [DispId(0x6004001C)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set ;
       }

       string SchedulePlusPriority {
          [DispId(0x6004001E)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get ;
          [DispId(0x6004001E)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set ;
       }

       DateTime StartDate {
          [DispId(0x60040020)]
          get ;
          [DispId(0x60040020)]
          [param: In]
          set ;
       }

       rdoTaskStatus Status {
          [DispId(0x60040022)]
          get ;
          [DispId(0x60040022)]
          [param: In]
          set ;
       }

       string StatusOnCompletionRecipients {
          [DispId(0x60040024)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get ;
          [DispId(0x60040024)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set ;
       }

       string StatusUpdateRecipients {
          [DispId(0x60040026)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get ;
          [DispId(0x60040026)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set ;
       }

       bool TeamTask {
          [DispId(0x60040028)]
          get ;
          [DispId(0x60040028)]
          [param: In]
          set ;
       }

       int TotalWork {
          [DispId(0x6004002A)]
          get ;
          [DispId(0x6004002A)]
          [param: In]
          set ;
       }

       /// <summary>
       /// Each call asks the COM object for an RDORecurrencePattern interface pointer. Nothing in
       /// this declaration shows whether repeated calls return the same object.
       /// </summary>
       [DispId(0x6004002F)]
       [return: MarshalAs(UnmanagedType.Interface)]
       RDORecurrencePattern GetRecurrencePattern() ;
    }

    /// <summary>
    /// By deriving from IEnumerable, foreach can run over the collection; interop maps
    /// GetEnumerator onto the COM object's _NewEnum enumerator. DefaultMember("_Item") names the
    /// member that late-bound callers reach when they index the object directly.
    /// </summary>
    [ComImport]
    [Guid("FBBFC775-7140-411D-903A-EEFBBDA3EE0F")]
    [DefaultMember("_Item")]
    [TypeIdentifier()]
    public interface IRDOUserProperties : IEnumerable {
       /// <summary>
       /// Name goes as a BSTR and Type as the int value of rdoUserPropertyType. AddToFolderFields
       /// and DisplayFormat can be left out, and they are then passed as "missing" VARIANTs.
       /// </summary>
       [DispId(0x60020001)]
       [return: MarshalAs(UnmanagedType.Interface)]
       RDOUserProperty Add([In, MarshalAs(UnmanagedType.BStr)] string Name, [In] rdoUserPropertyType Type, [In, Optional, MarshalAs(UnmanagedType.Struct)] object AddToFolderFields, [In, Optional, MarshalAs(UnmanagedType.Struct)] object DisplayFormat) ;

       /// <summary>
       /// Custom is optional and passed as a VARIANT. If a caller leaves it out, the COM method
       /// receives a "missing" marker, not null.
       /// </summary>
       [DispId(0x60020002)]
       [return: MarshalAs(UnmanagedType.Interface)]
       RDOUserProperty Find([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Custom) ;
    }

    /// <summary>
    /// No member has the value 0, so default(rdoAttachmentType), for example an uninitialised
    /// field, names none of these members.
    /// </summary>
    [TypeIdentifier("2d5e2d34-bed5-4b9f-9793-a31e26e6806e", "Redemption.rdoAttachmentType")]
    public enum rdoAttachmentType {
       olByValue = 1,
       olByReference = 4,
       olEmbeddedItem = 5,
       olOLE = 6,
       olOneDrive = 7,
    }

    /// <summary>
    /// Without initializers, members are numbered by position from 0: olFree is 0, olBusy is 2 and
    /// olWorkingElsewhere is 4. Inserting a member above another renumbers every member after it.
    /// </summary>
    [TypeIdentifier("2d5e2d34-bed5-4b9f-9793-a31e26e6806e", "Redemption.rdoBusyStatus")]
    public enum rdoBusyStatus {
       olFree,
       olTentative,
       olBusy,
       olOutOfOffice,
       olWorkingElsewhere,
    }

    /// <summary>
    /// Every member has an explicit value, so reordering the lines does not change any number
    /// passed to COM. The values are not in sequence and not sorted, so they cannot be used as
    /// array indexes or looped over as a range.
    /// </summary>
    [TypeIdentifier("2d5e2d34-bed5-4b9f-9793-a31e26e6806e", "Redemption.rdoDefaultFolders")]
    [Guid("0710311C-A3F3-4CF1-9407-87439D38C544")]
    public enum rdoDefaultFolders {
       olFolderDeletedItems = 3,
       olFolderOutbox = 4,
       olFolderSentMail = 5,
       olFolderInbox = 6,
       olFolderCalendar = 9,
       olFolderContacts = 10,
       olFolderJournal = 11,
       olFolderNotes = 12,
       olFolderTasks = 13,
       olFolderDrafts = 16,
       olPublicFoldersAllPublicFolders = 18,
       olFolderConflicts = 19,
       olFolderSyncIssues = 20,
       olFolderLocalFailures = 21,
       olFolderServerFailures = 22,
       olFolderJunk = 23,
       olFolderRssSubscriptions = 25,
       olFolderToDo = 28,
       olFolderManagedEmail = 29,
       olPublicFoldersFavorites = 9029,
       /// <summary>
       /// An explicit value is needed here even though 30 follows 29: after
       /// olPublicFoldersFavorites = 9029, an omitted initializer would give 9030, because C# adds
       /// one to the member just above, not to the largest value so far.
       /// </summary>
       olFolderSuggestedContacts = 30,
       olFolderArchive = 9031,
       olFolderAllItemsSearch = 9032,
    }

    [TypeIdentifier("2d5e2d34-bed5-4b9f-9793-a31e26e6806e", "Redemption.rdoFileUnderId")]
    public enum rdoFileUnderId {
       fasAdHoc,
       fasLastFirstMiddle,
       fasFirstMiddleLastSuffix,
       fasCompany,
       fasLastFirstMiddleCompany,
       fasCompanyLastFirstMiddle,
    }

    /// <summary>
    /// rdoUnspecified gets 0 because it is first and has no initializer. rdoMale and rdoFemale are
    /// set explicitly to 2 and 1, so the listed order does not follow numeric order.
    /// </summary>
    [TypeIdentifier("2d5e2d34-bed5-4b9f-9793-a31e26e6806e", "Redemption.rdoGender")]
    public enum rdoGender {
       rdoUnspecified,
       rdoMale = 2,
       rdoFemale = 1,
    }
}
