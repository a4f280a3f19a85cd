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
		public override void Handle() {}
	}
}
