using System.Runtime.CompilerServices;
using FtpServer.IO;

namespace FtpServer.Net.Ftp.Commands {
	///<summary>STORE</summary>
	///<remarks>
	/// <para>
	/// Store data as a file at the server site.
	/// </para>
	/// </remarks>
	public class FtpStorCommand : FtpTransferCommand {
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
