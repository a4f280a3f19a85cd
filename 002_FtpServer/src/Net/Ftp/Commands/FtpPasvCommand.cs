using System.Net;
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
			// The data port listens on the address the client reached this server at.
			var address = ((IPEndPoint)Session.Client.Client.LocalEndPoint).Address;
			var port = Session.DataConnection.InitializePassive(address).Port;

			Session.SendReply(FtpReplyFactory.Reply227(string.Join(",", address.GetAddressBytes()) + "," + (port >> 8) + "," + (port & 255)));
		}
	}
}
