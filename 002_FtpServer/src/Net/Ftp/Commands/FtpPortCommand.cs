using System.Runtime.CompilerServices;

namespace FtpServer.Net.Ftp.Commands {
	///<summary>ACTIVE a port</summary>
	public class FtpPortCommand : FtpCommand {
		/// <summary>
		/// Reports pipelining support and an authentication requirement.
		/// </summary>
		public override bool Pipelined { get { return true; } }
		public override bool NeedsAuthentication { get { return true; } }

		/// <summary>
		/// NoInlining keeps Handle a separate frame.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Handle() {
		}
	}
}
