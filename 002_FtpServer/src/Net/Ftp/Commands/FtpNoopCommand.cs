using System.Runtime.CompilerServices;

namespace FtpServer.Net.Ftp.Commands {
	///<summary>NOOP</summary>
	/// <remarks>
	/// <para>
	/// This command does not affect any parameters or previously 
	/// entered commands. It specifies no action other than that the 
	/// server send a «OK» reply.
	/// </para>
	/// </remarks>
	public class FtpNoopCommand : FtpCommand {
		/// <summary>
		/// Pipelined is true, so this command is reported as able to follow earlier commands
		/// without waiting.
		/// </summary>
		public override bool Pipelined { get { return true; } }
		public override bool NeedsAuthentication { get { return true; } }

		/// <summary>
		/// NoInlining keeps Handle a distinct frame for the JIT and for stack traces.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Handle() {
			Session.SendReply(FtpReplyFactory.Reply200());
		}
	}
}
