using System.Runtime.CompilerServices;
using FtpServer.IO;

namespace FtpServer.Net.Ftp.Commands {
	///<summary>RENAME TO</summary>
	///<remarks>
	/// <para>
	/// This command specifies the new pathname of the file specified in the immediately preceding «rename from» command. 
	/// Together the two commands cause a file to be renamed.
	/// </para>
	///</remarks>
	public class FtpRntoCommand : FtpCommand {
		/// <summary>
		/// Reports pipelining support and an authentication requirement.
		/// </summary>
		public override bool Pipelined { get { return true; } }
		public override bool NeedsAuthentication { get { return true; } }

		/// <summary>
		/// NoInlining keeps Handle a separate frame for stack traces.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Handle() {
			var renameFrom = Session.LastCommand as FtpRnfrCommand;

			if (renameFrom == null || renameFrom.Path == null)
				Session.SendReply(FtpReplyFactory.BadSequence());
			else if (Session.FileStore.Rename(renameFrom.Path, VirtualPath.Combine(Session.WorkingDirectory, Arguments)))
				Session.SendReply(FtpReplyFactory.Reply250());
			else
				Session.SendReply(FtpReplyFactory.Reply550());
		}
	}
}
