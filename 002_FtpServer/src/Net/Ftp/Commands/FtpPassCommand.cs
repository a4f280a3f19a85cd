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
		/// NeedsAuthentication is reported as true here, the same as every other handler.
		/// </summary>
		public override bool Pipelined { get { return true; } }
		public override bool NeedsAuthentication { get { return true; } }

		/// <summary>
		/// NoInlining keeps Handle out of the caller's compiled code.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Handle() {
		}
	}
}
