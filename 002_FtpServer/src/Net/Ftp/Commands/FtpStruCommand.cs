using System.Runtime.CompilerServices;

namespace FtpServer.Net.Ftp.Commands {
	///<summary>File STRUCTURE</summary>
	///<remarks>
	/// <para>
	/// The FTP client command STRU sets the structure of the file to be transferred.
	/// </para>
	/// </remarks>
	public class FtpStruCommand : FtpCommand {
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
			// Only file structure.
			Accept(Session, Arguments, "F");
		}

		/// <summary>
		/// Answers 200 to the one value supported, 501 to none and 504 to any other.
		/// </summary>
		internal static void Accept(FtpSession session, string arguments, string supported) {
			if (string.IsNullOrEmpty(arguments))
				session.SendReply(FtpReplyFactory.SyntaxError());
			else if (string.Equals(arguments.Trim(), supported, System.StringComparison.OrdinalIgnoreCase))
				session.SendReply(FtpReplyFactory.Reply200());
			else
				session.SendReply(FtpReplyFactory.ParameterNotImplemented());
		}
	}
}
