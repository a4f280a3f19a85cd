using System.Runtime.CompilerServices;
using FtpServer.IO;


namespace FtpServer.Net.Ftp.Commands {
	///<summary>STRUCTURE MOUNT</summary>
	///<remarks>
	/// <para>
	/// This command allows the user to mount a different file system data structure 
	/// without altering his login or accounting information.
	/// </para>
	/// </remarks>
	public class FtpSmntCommand : FtpCommand {
		/// <summary>
		/// Reports pipelining support and an authentication requirement.
		/// </summary>
		public override bool Pipelined { get { return true; } }
		public override bool NeedsAuthentication { get { return true; } }

		/// <summary>
		/// NoInlining keeps Handle a separate frame.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Handle() {
			var path = VirtualPath.Combine(Session.WorkingDirectory, Arguments);

			if (!Session.FileStore.DirectoryExists(path)) {
				Session.SendReply(FtpReplyFactory.Reply550());
				return;
			}
			// The mounted directory becomes the new root.
			Session.BaseDirectory = System.IO.Path.Combine(Session.FileStore.BasePath, path.TrimStart('/'));
			Session.WorkingDirectory = "/";
			Session.SendReply(FtpReplyFactory.Reply250());
		}
	}
}
