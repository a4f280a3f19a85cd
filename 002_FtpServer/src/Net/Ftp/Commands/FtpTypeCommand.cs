using System.Runtime.CompilerServices;


namespace FtpServer.Net.Ftp.Commands {
	///<summary>REPRESENTATION TYPE</summary>
	///<remarks>
	/// <para>
	/// This command specifies the data type of the file to be transferred.
	/// </para>
	/// </remarks>
	public class FtpTypeCommand : FtpCommand {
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
			var type = string.IsNullOrEmpty(Arguments) ? ' ' : char.ToUpperInvariant(Arguments[0]);

			if (type == ' ')
				Session.SendReply(FtpReplyFactory.SyntaxError());
			else if (type != 'A' && type != 'I')
				Session.SendReply(FtpReplyFactory.ParameterNotImplemented());
			else {
				Session.Binary = type == 'I';
				Session.SendReply(FtpReplyFactory.Reply200());
			}
		}
	}
}
