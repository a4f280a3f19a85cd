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
			var file = Session.FileStore.CreateFile(VirtualPath.Combine(Session.WorkingDirectory, Arguments));

			return BeginTransfer(file, true, FtpReplyFactory.Reply150());
		}
	}
}
