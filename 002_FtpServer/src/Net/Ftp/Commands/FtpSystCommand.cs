using System.Runtime.CompilerServices;


namespace FtpServer.Net.Ftp.Commands {
	///<summary>SYSTem</summary>
	///<remarks>
	/// <para>
	/// This command is used to find out the type of operating system at the server. 
	/// The reply shall have as its first word one of the system names listed in the original specification.
	/// </para>
	/// </remarks>
	public class FtpSystCommand : FtpCommand {
		/// <summary>
		/// Reported as requiring authentication, so a system query is gated on sign-in.
		/// </summary>
		public override bool Pipelined { get { return true; } }
		public override bool NeedsAuthentication { get { return true; } }

		/// <summary>
		/// NoInlining keeps Handle a separate frame.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Handle() {
			Session.SendReply(new FtpReply(215, "UNIX Type: L8"));
		}
	}
}
