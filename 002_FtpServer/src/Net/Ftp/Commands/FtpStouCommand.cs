using System.Runtime.CompilerServices;
using FtpServer.IO;

namespace FtpServer.Net.Ftp.Commands {
	///<summary>STORE UNIQUE</summary>
	///<remarks>
	/// <para>
	/// Store file in current directory with unique name.
	/// </para>
	/// </remarks>
	public class FtpStouCommand : FtpTransferCommand {
		/// <summary>
		/// Both flags are true, matching STOR.
		/// </summary>
		public override bool Pipelined { get { return true; } }
		public override bool NeedsAuthentication { get { return true; } }

		/// <summary>
		/// NoInlining keeps this override a separate frame.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override bool HandleImpl() {
			var name = System.Guid.NewGuid().ToString("N");
			var file = Session.FileStore.CreateFile(VirtualPath.Combine(Session.WorkingDirectory, name));

			return BeginTransfer(file, true, new FtpReply(150, "FILE: " + name));
		}
	}
}
