using System.Runtime.CompilerServices;


namespace FtpServer.Net.Ftp.Commands {
	///<summary>REINITIALIZE</summary>
	///<remarks>
	/// <para>
	/// It is the opposite of the USER and PASS commands. 
	/// REIN terminates the user session and returns all file 
	/// transfer parameters to their default values.
	/// </para>
	///</remarks>
	public class FtpReinCommand : FtpCommand {
		/// <summary>
		/// Reported as requiring authentication, consistent with ending an existing session.
		/// </summary>
		public override bool Pipelined { get { return true; } }
		public override bool NeedsAuthentication { get { return true; } }

		/// <summary>
		/// NoInlining keeps Handle a distinct frame in stack traces.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Handle() {
			Session.AuthenticatedUser = null;
			Session.Authenticator.Reset();
			Session.Binary = false;
			Session.WorkingDirectory = "/";
			// The getter gives the folder the session was made with, so this undoes SMNT.
			Session.BaseDirectory = Session.BaseDirectory;
			Session.SendReply(FtpReplyFactory.Greeting());
		}
	}
}
