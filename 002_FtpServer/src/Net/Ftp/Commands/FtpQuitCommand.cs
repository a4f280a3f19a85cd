using System.Runtime.CompilerServices;


namespace FtpServer.Net.Ftp.Commands {
	/// <summary>EXIT</summary>
	///<remarks>
	/// <para>
	/// Closes the FTP session with the host.
	/// </para>
	///</remarks>
	public class FtpQuitCommand : FtpCommand {
		/// <summary>
		/// Reported as requiring authentication, so this value decides whether QUIT is accepted
		/// before sign-in.
		/// </summary>
		public override bool Pipelined { get { return true; } }
		public override bool NeedsAuthentication { get { return true; } }

		/// <summary>
		/// NoInlining keeps Handle a separate frame.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Handle() {
			Session.SendReply(FtpReplyFactory.Reply221());
			Session.Stop();
		}
	}
}
