/*
 * Declares managed views of COM interfaces so the program can reach a folder collection, a
 * distribution-list item and an item collection exposed by a COM messaging library. Each interface
 * is marked ComImport and TypeIdentifier with a fixed Guid, so the runtime treats it as the same
 * type as any other declaration carrying that Guid. Calls go through the COM vtable, so the order
 * in which members are declared fixes the native slot each call reaches; reordering or inserting
 * members sends calls to the wrong native method. The DispIds must also match the library's
 * dispatch ids for late-bound callers. Strings cross as BSTRs and loosely typed arguments as
 * VARIANTs.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Redemption
{

	/// <summary>
	/// Folder collection. GetEnumerator lets C# code walk it with foreach, and Add creates a new
	/// subfolder by name.
	/// </summary>
	[ComImport]
	[Guid("E7707B13-1256-4BB0-A1AB-A59F1B6EEF9C")]
	[TypeIdentifier]
	[DefaultMember("_Item")]
	public interface IRDOFolders : IEnumerable
	{
		/// <summary>
		/// Name travels as a BSTR and Type as a VARIANT. Because Type is an optional object, a C#
		/// caller may leave it out, and the interop layer then passes Type.Missing, so the COM side
		/// sees the argument as not supplied. The new folder comes back as an interface pointer.
		/// </summary>
		[DispId(4)]
		[return: MarshalAs(UnmanagedType.Interface)]
		RDOFolder Add([In][MarshalAs(UnmanagedType.BStr)] string Name, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Type);

		/// <summary>
		/// DispId -4 is the standard DISPID_NEWENUM. The custom marshaler wraps the IEnumVARIANT
		/// returned by COM in an IEnumerator, which is what makes foreach work. The `new` hides
		/// IEnumerable.GetEnumerator so that this marshaled slot is the one that gets called. The
		/// assembly-qualified marshaler name must resolve at run time, or the call fails.
		/// </summary>
		[DispId(-4)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		new IEnumerator GetEnumerator();
	}


	/// <summary>
	/// Distribution-list item. In a ComImport interface the base interfaces' vtable slots are not
	/// inherited automatically, so each inherited member is redeclared with `new` in slot order.
	/// The members specific to this interface come after those redeclarations.
	/// </summary>
	[ComImport]
	[TypeIdentifier]
	[Guid("9995A36B-B5D7-4613-A6C7-3A245E74FFDF")]
	public interface IRDODistListItem : IRDOMail, _MAPIProp
	{
		/// <summary>
		/// Generic property access keyed by a property tag passed as a VARIANT. The value comes
		/// back as a VARIANT too, so the caller must cast it to the expected type. IndexerName
		/// makes the accessors appear to COM as Fields.
		/// </summary>
		[IndexerName("Fields")]
		[DispId(3)]
		object this[[In][MarshalAs(UnmanagedType.Struct)] object PropTag]
		{
			[DispId(3)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[DispId(3)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}

		[DispId(6)]
		new void Save();

		/// <summary>
		/// DispId 0 is DISPID_VALUE, so late-bound callers that read or write the object itself
		/// without naming a member reach Subject.
		/// </summary>
		[DispId(0)]
		new string Subject
		{
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(0)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(7)]
		new bool AlternateRecipientAllowed
		{
			[DispId(7)]
			get;
			[DispId(7)]
			[param: In]
			set;
		}

		[DispId(8)]
		new bool AutoForwarded
		{
			[DispId(8)]
			get;
			[DispId(8)]
			[param: In]
			set;
		}

		[DispId(9)]
		new string BCC
		{
			[DispId(9)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(9)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(10)]
		new string BillingInformation
		{
			[DispId(10)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(10)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(11)]
		new string Body
		{
			[DispId(11)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(11)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// Passed through as a raw int with no enum mapping, so the caller must supply the
		/// library's numeric codes itself.
		/// </summary>
		[DispId(12)]
		new int BodyFormat
		{
			[DispId(12)]
			get;
			[DispId(12)]
			[param: In]
			set;
		}

		[DispId(13)]
		new string Categories
		{
			[DispId(13)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(13)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(14)]
		new string CC
		{
			[DispId(14)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(14)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(15)]
		new string Companies
		{
			[DispId(15)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(15)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(17)]
		new string ConversationTopic
		{
			[DispId(17)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(17)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// By default a DateTime is marshaled as an OLE DATE value, so it loses any DateTimeKind
		/// and anything finer than that format can hold.
		/// </summary>
		[DispId(19)]
		new DateTime DeferredDeliveryTime
		{
			[DispId(19)]
			get;
			[DispId(19)]
			[param: In]
			set;
		}

		[DispId(20)]
		new bool DeleteAfterSubmit
		{
			[DispId(20)]
			get;
			[DispId(20)]
			[param: In]
			set;
		}

		[DispId(21)]
		new DateTime ExpiryTime
		{
			[DispId(21)]
			get;
			[DispId(21)]
			[param: In]
			set;
		}

		[DispId(22)]
		new DateTime FlagDueBy
		{
			[DispId(22)]
			get;
			[DispId(22)]
			[param: In]
			set;
		}

		[DispId(23)]
		new int FlagIcon
		{
			[DispId(23)]
			get;
			[DispId(23)]
			[param: In]
			set;
		}

		[DispId(24)]
		new string FlagRequest
		{
			[DispId(24)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(24)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(25)]
		new int FlagStatus
		{
			[DispId(25)]
			get;
			[DispId(25)]
			[param: In]
			set;
		}

		[DispId(26)]
		new string HTMLBody
		{
			[DispId(26)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(26)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(27)]
		new int Importance
		{
			[DispId(27)]
			get;
			[DispId(27)]
			[param: In]
			set;
		}

		[DispId(28)]
		new int InternetCodepage
		{
			[DispId(28)]
			get;
			[DispId(28)]
			[param: In]
			set;
		}

		[DispId(30)]
		new string MessageClass
		{
			[DispId(30)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(30)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(31)]
		new string Mileage
		{
			[DispId(31)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(31)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(32)]
		new bool NoAging
		{
			[DispId(32)]
			get;
			[DispId(32)]
			[param: In]
			set;
		}

		[DispId(33)]
		new bool OriginatorDeliveryReportRequested
		{
			[DispId(33)]
			get;
			[DispId(33)]
			[param: In]
			set;
		}

		[DispId(36)]
		new bool ReadReceiptRequested
		{
			[DispId(36)]
			get;
			[DispId(36)]
			[param: In]
			set;
		}

		[DispId(38)]
		new string ReceivedByName
		{
			[DispId(38)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(38)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(39)]
		new string ReceivedOnBehalfOfEntryID
		{
			[DispId(39)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(39)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(40)]
		new string ReceivedOnBehalfOfName
		{
			[DispId(40)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(40)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(41)]
		new DateTime ReceivedTime
		{
			[DispId(41)]
			get;
			[DispId(41)]
			[param: In]
			set;
		}

		[DispId(42)]
		new bool RecipientReassignmentProhibited
		{
			[DispId(42)]
			get;
			[DispId(42)]
			[param: In]
			set;
		}

		[DispId(43)]
		new bool ReminderOverrideDefault
		{
			[DispId(43)]
			get;
			[DispId(43)]
			[param: In]
			set;
		}

		[DispId(44)]
		new bool ReminderPlaySound
		{
			[DispId(44)]
			get;
			[DispId(44)]
			[param: In]
			set;
		}

		[DispId(45)]
		new bool ReminderSet
		{
			[DispId(45)]
			get;
			[DispId(45)]
			[param: In]
			set;
		}

		[DispId(46)]
		new string ReminderSoundFile
		{
			[DispId(46)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(46)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(47)]
		new DateTime ReminderTime
		{
			[DispId(47)]
			get;
			[DispId(47)]
			[param: In]
			set;
		}

		[DispId(50)]
		new string SenderEmailAddress
		{
			[DispId(50)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(50)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(51)]
		new string SenderEmailType
		{
			[DispId(51)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(51)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(52)]
		new string SenderName
		{
			[DispId(52)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(52)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(53)]
		new string SenderEntryID
		{
			[DispId(53)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(53)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(54)]
		new int Sensitivity
		{
			[DispId(54)]
			get;
			[DispId(54)]
			[param: In]
			set;
		}

		[DispId(56)]
		new bool Sent
		{
			[DispId(56)]
			get;
			[DispId(56)]
			[param: In]
			set;
		}

		[DispId(57)]
		new DateTime SentOn
		{
			[DispId(57)]
			get;
			[DispId(57)]
			[param: In]
			set;
		}

		[DispId(58)]
		new string SentOnBehalfOfName
		{
			[DispId(58)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(58)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(59)]
		new string SentOnBehalfOfEmailAddress
		{
			[DispId(59)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(59)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(60)]
		new string SentOnBehalfOfEmailType
		{
			[DispId(60)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(60)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(61)]
		new string SentOnBehalfOfEntryID
		{
			[DispId(61)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(61)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(64)]
		new string To
		{
			[DispId(64)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(64)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(67)]
		new string VotingResponse
		{
			[DispId(67)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(67)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(69)]
		new string RTFBody
		{
			[DispId(69)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(69)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// Path is a BSTR and Type an optional VARIANT, like Add above. Leaving Type out lets the
		/// COM side pick its own format.
		/// </summary>
		[DispId(72)]
		new void SaveAs([In][MarshalAs(UnmanagedType.BStr)] string Path, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Type);

		/// <summary>
		/// Read-only. The collection is returned as an interface pointer and is wrapped in a
		/// runtime callable wrapper on the managed side.
		/// </summary>
		[DispId(73)]
		new RDOAttachments Attachments
		{
			[DispId(73)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(78)]
		new bool HidePaperClip
		{
			[DispId(78)]
			get;
			[DispId(78)]
			[param: In]
			set;
		}

		/// <summary>
		/// Returned as a bare IDispatch typed as object, so callers must cast it or use dynamic
		/// dispatch to reach its members.
		/// </summary>
		[DispId(82)]
		new object Parent
		{
			[DispId(82)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		/// <summary>
		/// These larger DispIds are not meant to be derived from the smaller sequential ones. They
		/// must be copied exactly from the library's type information.
		/// </summary>
		[DispId(0x60030091)]
		new string VotingOptions
		{
			[DispId(0x60030091)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(0x60030091)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(0x60030093)]
		new bool DownloadPictures
		{
			[DispId(0x60030093)]
			get;
			[DispId(0x60030093)]
			[param: In]
			set;
		}


		/// <summary>
		/// First member declared by this interface itself rather than redeclared from a base, so it
		/// occupies the vtable slot right after the last inherited one.
		/// </summary>
		[DispId(0x60040000)]
		int CheckSum
		{
			[DispId(0x60040000)]
			get;
			[DispId(0x60040000)]
			[param: In]
			set;
		}

		/// <summary>
		/// A plain string property on the list item, marshaled as a BSTR in both directions.
		/// </summary>
		[DispId(0x60040002)]
		string DLName
		{
			[DispId(0x60040002)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(0x60040002)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// Adds one member from three separate BSTR values. No result is returned, so any failure
		/// shows up only as a COMException raised from the returned HRESULT.
		/// </summary>
		[DispId(0x6004000B)]
		void AddMemberEx([In][MarshalAs(UnmanagedType.BStr)] string Name, [In][MarshalAs(UnmanagedType.BStr)] string Address, [In][MarshalAs(UnmanagedType.BStr)] string AddressType);
	}


	/// <summary>
	/// Item collection. It supports counting, creating new items, index lookup and filtered views,
	/// and it is enumerable through IEnumerable.
	/// </summary>
	[ComImport]
	[TypeIdentifier]
	[Guid("F8408EB8-6B65-4704-810C-29795E67C0DD")]
	public interface IRDOItems : IEnumerable
	{
		/// <summary>
		/// The DispId sits on the getter only. COM sees the accessor get_Count, and the slot is
		/// read-only.
		/// </summary>
		int Count
		{
			[DispId(1)]
			get;
		}

		/// <summary>
		/// Creates a new item. Type is an optional VARIANT that may be left out, in which case
		/// Type.Missing is passed as with Folders.Add.
		/// </summary>
		[DispId(4)]
		[return: MarshalAs(UnmanagedType.Interface)]
		RDOMail Add([In][Optional][MarshalAs(UnmanagedType.Struct)] object Type);

		/// <summary>
		/// DispId 0 makes this the default member, matching the _Item name used by the indexer.
		/// Index is a VARIANT, so the COM side decides which kinds of key it accepts.
		/// </summary>
		[IndexerName("_Item")]
		[DispId(0)]
		RDOMail this[[In][MarshalAs(UnmanagedType.Struct)] object Index]
		{
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// Returns another RDOItems built from the Filter string rather than changing this
		/// collection. The filter syntax is whatever the COM side parses.
		/// </summary>
		[DispId(0x60020010)]
		[return: MarshalAs(UnmanagedType.Interface)]
		RDOItems Restrict([In][MarshalAs(UnmanagedType.BStr)] string Filter);
	}


}
