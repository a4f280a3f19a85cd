/*
 * Replies with the session's working directory, a virtual path such as "/" that REIN and SMNT
 * reset, not the host folder behind it.
 */
using System.Runtime.CompilerServices;
using FtpServer.IO;

namespace FtpServer.Net.Ftp.Commands {
	/// <summary>PRESENT WORKING DIRECTORY</summary>
	public class FtpPwdCommand : FtpCommand {
		public override bool Pipelined { get { return true; } }
		public override bool NeedsAuthentication { get { return true; } }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Handle() {
			Session.SendReply(FtpReplyFactory.Reply257(Session.WorkingDirectory));
		}
	}
}
