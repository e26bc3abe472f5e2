/*
 * Declares a COM interface through which .NET code reads and writes a note item's properties via
 * COM interop, with no implementation of its own. Every call is forwarded to the COM object behind
 * the runtime wrapper. Members are matched by their DispId for late-bound calls, and by
 * declaration order for early-bound calls. The interface extends IRDOMail and _MAPIProp, so a
 * reference of this type can also be used wherever those interfaces are expected.
 */
namespace Redemption
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Because of TypeIdentifier, the runtime treats this interface as the same type as any other
	/// interface with this Guid. Because no InterfaceType attribute is given, COM interop treats it
	/// as dual, so reordering or removing members shifts the vtable slots that early-bound calls
	/// use.
	/// </summary>
	[ComImport]
	[Guid("5BA25695-866B-4043-8387-5E523079EB9A")]
	[TypeIdentifier]
	public interface IRDONoteItem : IRDOMail, _MAPIProp
	{
		/// <summary>
		/// Exposed to COM as the Fields indexer. The property tag and the value both cross as
		/// VARIANTs, so any boxed type the COM side accepts can be passed or returned.
		/// </summary>
		[DispId(3)]
		[IndexerName("Fields")]
		object this[[In, MarshalAs(UnmanagedType.Struct)] object PropTag] { [param: MarshalAs(UnmanagedType.Struct), In] set; [return: MarshalAs(UnmanagedType.Struct)] get; }

		[DispId(6)]
		void Save();

		/// <summary>
		/// DispId 0 is the default member, so late-bound clients that read the object's default
		/// value get Subject.
		/// </summary>
		[DispId(0)]
		string Subject
		{
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// bool parameters on COM interfaces marshal by default as VARIANT_BOOL, so true crosses as
		/// -1 and false as 0.
		/// </summary>
		[DispId(7)]
		bool AlternateRecipientAllowed
		{
			[param: In]
			set;
			get;
		}

		[DispId(8)]
		bool AutoForwarded
		{
			[param: In]
			set;
			get;
		}

		[DispId(9)]
		string BCC
		{
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(10)]
		string BillingInformation
		{
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(11)]
		string Body
		{
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// Integer codes such as BodyFormat, FlagIcon and Importance are passed as plain ints, and
		/// nothing in this declaration limits their range.
		/// </summary>
		[DispId(12)]
		int BodyFormat
		{
			[param: In]
			set;
			get;
		}

		[DispId(13)]
		string Categories
		{
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(14)]
		string CC
		{
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(15)]
		string Companies
		{
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(16)]
		string ConversationIndex
		{
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(17)]
		string ConversationTopic
		{
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// DateTime values use the default COM marshaling to an OLE Automation DATE, a double
		/// counting days from 30 December 1899. For example, noon on 1 January 1900 crosses as 2.5.
		/// </summary>
		[DispId(19)]
		DateTime DeferredDeliveryTime
		{
			[param: In]
			set;
			get;
		}

		[DispId(20)]
		bool DeleteAfterSubmit
		{
			[param: In]
			set;
			get;
		}

		[DispId(21)]
		DateTime ExpiryTime
		{
			[param: In]
			set;
			get;
		}

		[DispId(22)]
		DateTime FlagDueBy
		{
			[param: In]
			set;
			get;
		}

		[DispId(23)]
		int FlagIcon
		{
			[param: In]
			set;
			get;
		}

		[DispId(24)]
		string FlagRequest
		{
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(25)]
		int FlagStatus
		{
			[param: In]
			set;
			get;
		}

		[DispId(26)]
		string HTMLBody
		{
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(27)]
		int Importance
		{
			[param: In]
			set;
			get;
		}

		[DispId(28)]
		int InternetCodepage
		{
			[param: In]
			set;
			get;
		}

		[DispId(30)]
		string MessageClass
		{
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(31)]
		string Mileage
		{
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(32)]
		bool NoAging
		{
			[param: In]
			set;
			get;
		}

		[DispId(33)]
		bool OriginatorDeliveryReportRequested
		{
			[param: In]
			set;
			get;
		}

		[DispId(36)]
		bool ReadReceiptRequested
		{
			[param: In]
			set;
			get;
		}

		[DispId(37)]
		string ReceivedByEntryID
		{
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(38)]
		string ReceivedByName
		{
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(39)]
		string ReceivedOnBehalfOfEntryID
		{
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(40)]
		string ReceivedOnBehalfOfName
		{
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(41)]
		DateTime ReceivedTime
		{
			[param: In]
			set;
			get;
		}

		[DispId(42)]
		bool RecipientReassignmentProhibited
		{
			[param: In]
			set;
			get;
		}

		[DispId(43)]
		bool ReminderOverrideDefault
		{
			[param: In]
			set;
			get;
		}

		[DispId(44)]
		bool ReminderPlaySound
		{
			[param: In]
			set;
			get;
		}

		[DispId(45)]
		bool ReminderSet
		{
			[param: In]
			set;
			get;
		}

		[DispId(46)]
		string ReminderSoundFile
		{
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(47)]
		DateTime ReminderTime
		{
			[param: In]
			set;
			get;
		}

		[DispId(50)]
		string SenderEmailAddress
		{
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(51)]
		string SenderEmailType
		{
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(52)]
		string SenderName
		{
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(53)]
		string SenderEntryID
		{
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(54)]
		int Sensitivity
		{
			[param: In]
			set;
			get;
		}

		[DispId(56)]
		bool Sent
		{
			[param: In]
			set;
			get;
		}

		[DispId(57)]
		DateTime SentOn
		{
			[param: In]
			set;
			get;
		}

		[DispId(58)]
		string SentOnBehalfOfName
		{
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(59)]
		string SentOnBehalfOfEmailAddress
		{
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(60)]
		string SentOnBehalfOfEmailType
		{
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(61)]
		string SentOnBehalfOfEntryID
		{
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(64)]
		string To
		{
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(65)]
		bool UnRead
		{
			[param: In]
			set;
			get;
		}

		[DispId(67)]
		string VotingResponse
		{
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(69)]
		string RTFBody
		{
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// Type is an optional VARIANT. When a C# caller omits it, the interop layer passes
		/// Type.Missing, so the COM side receives an empty optional argument rather than a value.
		/// </summary>
		[DispId(72)]
		void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Path, [MarshalAs(UnmanagedType.Struct), In, Optional] object Type);

		/// <summary>
		/// Read-only: the collection object comes back as a COM interface pointer wrapped in a
		/// runtime callable wrapper.
		/// </summary>
		[DispId(73)]
		RDOAttachments Attachments
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(78)]
		bool HidePaperClip
		{
			[param: In]
			set;
			get;
		}

		/// <summary>
		/// Typed only as object and marshaled as IDispatch, so callers must cast it or use late
		/// binding to reach the parent's members.
		/// </summary>
		[DispId(82)]
		object Parent
		{
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		[DispId(0x60030091)]
		string VotingOptions
		{
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(0x60030093)]
		bool DownloadPictures
		{
			[param: In]
			set;
			get;
		}

		/// <summary>
		/// Width, Height, Top and Left are plain int properties, each with its own DispId, so every
		/// value is set by a separate COM call.
		/// </summary>
		[DispId(0x60040000)]
		int Width
		{
			[param: In]
			set;
			get;
		}

		[DispId(0x60040002)]
		int Height
		{
			[param: In]
			set;
			get;
		}

		[DispId(0x60040004)]
		int Top
		{
			[param: In]
			set;
			get;
		}

		[DispId(0x60040006)]
		int Left
		{
			[param: In]
			set;
			get;
		}

		[DispId(0x60040008)]
		rdoNoteColor Color
		{
			[param: In]
			set;
			get;
		}
	}
}
