using System.Runtime.CompilerServices;
using FtpServer.IO;

namespace FtpServer.Net.Ftp.Commands {
	/// <summary>STATUS</summary>
	/// <remarks>
	/// <para>
	/// This command causes a status response to be sent
	/// over the existing control connection as part of an ongoing session.
	/// </para>
	/// <para>
	/// When used with a command argument, this command behaves like the LIST command, except that the data is transferred
	/// over the control connection rather than the data connection.
	/// </para>
	/// </remarks>
	public class FtpStatCommand : FtpCommand {
		/// <summary>
		/// Reports pipelining support and an authentication requirement, for both plain and
		/// argument forms.
		/// </summary>
		public override bool Pipelined { get { return true; } }
		public override bool NeedsAuthentication { get { return true; } }
		
		/// <summary>
		/// NoInlining keeps Handle a separate frame, whether or not an argument is given.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Handle() {

		}

	}
}
