using System.Runtime.CompilerServices;

namespace FtpServer.Net.Ftp.Commands {
	///<summary>RESTART</summary>
	///<remarks>
	/// <para>
	/// Specifies an offset for resuming an interrupted transfer.
	/// </para>
	///</remarks>
	public class FtpRestCommand : FtpCommand {
		/// <summary>
		/// Reports pipelining support and an authentication requirement for setting a resume
		/// offset.
		/// </summary>
		public override bool Pipelined { get { return true; } }
		public override bool NeedsAuthentication { get { return true; } }

		/// <summary>
		/// The byte offset the next RETR starts at.
		/// </summary>
		public long Position { get; private set; }

		/// <summary>
		/// NoInlining keeps Handle a separate frame.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Handle() {
			long position;

			if (long.TryParse(Arguments, out position) && position >= 0) {
				Position = position;
				Session.SendReply(FtpReplyFactory.Reply350());
			} else
				Session.SendReply(FtpReplyFactory.SyntaxError());
		}
	}
}
