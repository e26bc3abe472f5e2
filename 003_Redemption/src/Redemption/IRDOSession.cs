/*
 * Declares a COM session interface that checks logon state, exposes the address book, resolves
 * folders by path, opens a PST store and logs off. The PST call takes optional VARIANT arguments
 * that C# callers may omit.
 */
namespace Redemption
{
	using System.Runtime.InteropServices;

	[ComImport]
	[Guid("E54C5168-AA8C-405F-9C14-A4037302BD9D")]
	[TypeIdentifier]
	public interface IRDOSession
	{
		[DispId(2)]
		bool LoggedOn { get; }

		[DispId(8)]
		RDOAddressBook AddressBook
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(18)]
		void Logoff();

		[DispId(0x60020016)]
		[return: MarshalAs(UnmanagedType.Interface)]
		RDOFolder GetFolderFromPath([In, MarshalAs(UnmanagedType.BStr)] string FolderPath);

		/// <summary>
		/// Only Path is required, and the other four arguments are optional VARIANTs.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(0x6002001F)]
		RDOPstStore LogonPstStore([In, MarshalAs(UnmanagedType.BStr)] string Path, [MarshalAs(UnmanagedType.Struct), In, Optional] object Format, [Optional, MarshalAs(UnmanagedType.Struct), In] object DisplayName, [MarshalAs(UnmanagedType.Struct), Optional, In] object Password, [In, MarshalAs(UnmanagedType.Struct), Optional] object Encryption);
	}
}
