using System.Runtime.CompilerServices;
using FtpServer.IO;

namespace FtpServer.Net.Ftp.Commands {
	///<summary>RETURN FILE</summary>
	///<remarks>
	/// <para>
	/// Get ordinary data file.
	/// </para>
	/// <para>
	/// Send a file to the client via one of the data transfer modes.
	/// </para>
	/// </remarks>
	public class FtpRetrCommand : FtpTransferCommand {
		/// <summary>
		/// Both flags are true, matching the other transfer commands.
		/// </summary>
		public override bool Pipelined { get { return true; } }
		public override bool NeedsAuthentication { get { return true; } }

		/// <summary>
		/// NoInlining keeps this override a separate frame.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override bool HandleImpl() {
			// Returns true to the transfer base class on every call.
			return true;
		}
	}
}
