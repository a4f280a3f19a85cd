using System.IO;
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
			var path = VirtualPath.Combine(Session.WorkingDirectory, Arguments);
			var file = Session.FileStore.FileExists(path) ? Session.FileStore.OpenFile(path, FileMode.Open, FileAccess.Read, FileShare.Read) : null;
			// A REST right before starts the file at its position.
			var restart = Session.LastCommand as FtpRestCommand;

			if (restart != null && file != null)
				file.Seek(restart.Position, SeekOrigin.Begin);
			return BeginTransfer(file, false, FtpReplyFactory.Reply150());
		}
	}
}
