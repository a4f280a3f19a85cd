using System.Runtime.CompilerServices;
using FtpServer.IO;

namespace FtpServer.Net.Ftp.Commands {
	/// <summary>REMOVE DIRECTORY</summary>
	/// <remarks>
	/// <para>
	/// This command causes the directory specified in the pathname to be removed 
	/// as a directory (if the pathname is absolute) or as a subdirectory of the current 
	/// working directory (if the pathname is relative).
	/// </para>
	/// </remarks>
	public class FtpRmdCommand : FtpCommand {
		/// <summary>
		/// Reports pipelining support and an authentication requirement for directory removal.
		/// </summary>
		public override bool Pipelined { get { return true; } }
		public override bool NeedsAuthentication { get { return true; } }

		/// <summary>
		/// NoInlining keeps Handle a separate frame in stack traces.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Handle() {
			var deleted = Session.FileStore.DeleteDirectory(VirtualPath.Combine(Session.WorkingDirectory, Arguments), false);

			Session.SendReply(deleted ? FtpReplyFactory.Reply250() : FtpReplyFactory.Reply550());
		}
	}
}
