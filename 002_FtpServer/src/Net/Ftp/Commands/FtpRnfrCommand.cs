using System.Runtime.CompilerServices;
using FtpServer.IO;

namespace FtpServer.Net.Ftp.Commands {
	///<summary>RENAME FROM</summary>
	///<remarks>
	/// <para>
	/// This command specifies the old pathname of the file which is to be renamed. 
	/// This command must be immediately followed by a "rename to" command specifying the new file name.
	/// </para>
	///</remarks>
	public class FtpRnfrCommand : FtpCommand {
		/// <summary>
		/// Backing field for the source path, read through Path; null until RNFR found the source.
		/// </summary>
		string path;
		public override bool Pipelined { get { return true; } }
		public override bool NeedsAuthentication { get { return true; } }
		/// <summary>
		/// The virtual path to rename, for the RNTO that follows.
		/// </summary>
		public string Path { get { return path; } }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Handle() {
			var source = VirtualPath.Combine(Session.WorkingDirectory, Arguments);

			if (Session.FileStore.FileExists(source) || Session.FileStore.DirectoryExists(source)) {
				path = source;
				Session.SendReply(FtpReplyFactory.Reply350());
			} else
				Session.SendReply(FtpReplyFactory.Reply550());
		}
	}
}
