/*
 * Reads the PORT argument as an address and port and points the session's data connection at that
 * endpoint in active mode, then replies OK; a wrong field count or any field outside 0 to 255 gets
 * a syntax error and leaves the connection alone.
 */
using System.Net;
using System.Runtime.CompilerServices;

namespace FtpServer.Net.Ftp.Commands {
	///<summary>ACTIVE a port</summary>
	public class FtpPortCommand : FtpCommand {
		public override bool Pipelined { get { return true; } }
		public override bool NeedsAuthentication { get { return true; } }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Handle() {
			// h1,h2,h3,h4,p1,p2: the address bytes, then the port's high and low byte.
			var fields = (Arguments ?? string.Empty).Split(',');
			var bytes = new byte[6];
			var valid = fields.Length == 6;

			for (var i = 0; valid && i < 6; i++)
				valid = byte.TryParse(fields[i].Trim(), out bytes[i]);
			if (!valid) {
				Session.SendReply(FtpReplyFactory.SyntaxError());
				return;
			}
			var address = new IPAddress(new[] { bytes[0], bytes[1], bytes[2], bytes[3] });
			// The port is high byte times 256 plus low: fields 19,136 give 19 << 8 | 136 = 5000.
			Session.DataConnection.InitializeActive(new IPEndPoint(address, bytes[4] << 8 | bytes[5]));
			Session.SendReply(FtpReplyFactory.Reply200());
		}
	}
}
