using System;
using System.Runtime.InteropServices;

namespace Autodesk.AutoCAD.Interop
{
	/// <summary>
	/// AcadDocument Interface
	/// </summary>
	[TypeIdentifier()]
	[Guid("C5F0E321-B751-49D5-BAAC-DDC2FA67C6D8")]
	[ComImport()]
	public interface IAcadDocument : Common.IAcadDatabase
	{
		/// <summary>
		/// Saves the current drawing
		/// </summary>
		///
		/// <param name="FullFileName">
		/// Full file name for the drawing to be saved
		/// </param>
		/// <param name="SaveAsType">
		/// Release to use for the saved DWG file
		/// </param>
		/// <param name="vSecurityParams">
		/// Optional, Security parameters to use for the drawing if it has to be saved using new encryption
		/// </param>
		[DispId(48)]
		void SaveAs([MarshalAs(UnmanagedType.BStr)] [In] string FullFileName, [Optional, MarshalAs(UnmanagedType.Struct)] [In] object SaveAsType, [Optional, MarshalAs(UnmanagedType.Struct)] [In] object vSecurityParams);

		/// <summary>
		/// Simulates the entry of a command from the command line
		/// </summary>
		///
		/// <param name="Command">
		/// Command String
		/// </param>
		[DispId(63)]
		void SendCommand([MarshalAs(UnmanagedType.BStr)] [In] string Command);
	}
}
