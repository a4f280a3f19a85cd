using System.Runtime.CompilerServices;

namespace FtpServer.Net.Ftp.Commands {
	/// <summary>Site Parameters</summary>
	/// <remarks>
	/// <para>
	/// This command is used by the server to provide services specific to his system that are essential to file transfer 
	/// but not sufficiently universal to be included as commands in the protocol.
	/// </para>
	/// </remarks>
	public class FtpSiteCommand : FtpCommand {
		/// <summary>
		/// Reports pipelining support and an authentication requirement for site-specific commands.
		/// </summary>
		public override bool Pipelined { get { return true; } }
		public override bool NeedsAuthentication { get { return true; } }

		/// <summary>
		/// NoInlining keeps Handle a separate frame.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Handle() {
			Session.SendReply(FtpReplyFactory.SuperfluousCommand());
		}
	}
}
