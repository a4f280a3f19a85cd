using System.Runtime.CompilerServices;


namespace FtpServer.Net.Ftp.Commands {
	///<summary>PASS </summary>
	/// <remarks>
	/// <para>
	/// This command must be immediately preceded by the USER command, 
	/// and, together, they make up the User Identification string 
	/// by which the user is identified upon accessing the resources 
	/// on the Host Server.
	/// </para>
	/// <para>
	/// Parameters: User password string.
	/// </para>
	///</remarks>
	 
	public class FtpPassCommand : FtpCommand {
		/// <summary>
		/// PASS is part of sign-in, so it needs no authentication.
		/// </summary>
		public override bool Pipelined { get { return true; } }
		public override bool NeedsAuthentication { get { return false; } }

		/// <summary>
		/// NoInlining keeps Handle out of the caller's compiled code.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Handle() {
			if (!(Session.LastCommand is FtpUserCommand)) {
				Session.SendReply(FtpReplyFactory.BadSequence());
				return;
			}
			Session.Authenticator.Password = Arguments;
			if (Session.Authenticator.NeedAccount)
				Session.SendReply(FtpReplyFactory.NeedAccount());
			else
				FtpAcctCommand.Authenticate(Session);
		}
	}
}
