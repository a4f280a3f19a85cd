using System.Runtime.CompilerServices;

namespace FtpServer.Net.Ftp.Commands {
	///<summary>USER</summary>
	///<remarks>
	/// <para>
	/// This command passes a user identity to the Host Server
	/// which can be validated with the PASS command.
	/// </para>
	/// <para>If accepted by the FTP server, the USER and PASS commands will 
	/// establish a user identification on a host FTP server.
	/// </para>
	/// </remarks>
	/// <seealso cref="FtpPassCommand"/>
	public class FtpUserCommand : FtpCommand {
		/// <summary>
		/// USER begins sign-in, so it needs no authentication.
		/// </summary>
		public override bool Pipelined { get { return true; } }
		public override bool NeedsAuthentication { get { return false; } }

		/// <summary>
		/// NoInlining keeps Handle a separate frame.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Handle() {
			Session.AuthenticatedUser = null;
			Session.Authenticator.Reset();
			Session.Authenticator.Username = Arguments;
			if (Session.Authenticator.NeedPassword)
				Session.SendReply(FtpReplyFactory.NeedPassword());
			else if (Session.Authenticator.NeedAccount)
				Session.SendReply(FtpReplyFactory.NeedAccount());
			else
				FtpAcctCommand.Authenticate(Session);
		}
	}
}
