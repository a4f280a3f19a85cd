using System.Runtime.CompilerServices;


namespace FtpServer.Net.Ftp.Commands {
	/// <summary>PASSIVE MODE</summary>
	public class FtpPasvCommand : FtpCommand {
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
