using System;
using System.Runtime.InteropServices;

namespace AlphaBlend
{
	/// <summary>
	/// Field order and byte size must match the native blend structure passed by value to
	/// AlphaBlend.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct BlendFunction
	{
		public byte BlendOp;
		public byte BlendFlags;
		public byte SourceConstantAlpha;
		/// <summary>
		/// AC_SRC_ALPHA here means the source bitmap's own per-pixel alpha is used.
		/// </summary>
		public byte AlphaFormat;
	}
	#region Constants

	/// <summary>
	/// Enumeration containing the valid BlendOps - only one at this time.
	/// </summary>
	public enum BlendOperation : byte
	{
		AC_SRC_OVER = 0x00
	}

	/// <summary>
	/// Enumeration containing the valid BlendFlags - none are currently defined.
	/// </summary>
	public enum BlendFlags : byte
	{
		Zero = 0x00
	}

	/// <summary>
	/// Enumeration containing the source constant alpha values.
	/// </summary>
	public enum SourceConstantAlpha : byte
	{
		Transparent = 0x00,  // fully transparent
		Opaque = 0xFF        // fully opaque
	}

	/// <summary>
	/// Enumeration containing the valid AlphaFormats - only one at this time.
	/// </summary>
	public enum AlphaFormat : byte
	{
		AC_SRC_ALPHA = 0x01
	}

	#endregion Constants
	public class PlatformAPIs
	{
		/// <summary>
		/// Calls the native AlphaBlend in coredll; a zero return means the blend failed.
		/// </summary>
		[DllImport("coredll.dll", EntryPoint = "AlphaBlend")]
		public static extern int AlphaBlend(IntPtr hdcDest, int xDest,
			int yDest, int cxDest, int cyDest, IntPtr hdcSrc,
			int xSrc, int ySrc, int cxSrc, int cySrc,
			BlendFunction blendFunction);
	}

}
