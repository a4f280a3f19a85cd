using System.Collections.Generic;
using System.Linq;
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
			var text = new List<string>();
			FtpReply reply;

			if (string.IsNullOrEmpty(Arguments)) {
				reply = FtpReplyFactory.Reply211();
				text.Add("Logged in as " + Session.AuthenticatedUser.Name);
				text.Add("Working directory " + Session.WorkingDirectory);
				text.Add("TYPE: " + (Session.Binary ? "BINARY" : "ASCII"));
			} else {
				var path = VirtualPath.Combine(Session.WorkingDirectory, Arguments);
				var entries = Session.FileStore.List(path);
				if (entries == null) {
					Session.SendReply(FtpReplyFactory.Reply550());
					return;
				}
				reply = Session.FileStore.FileExists(path) ? FtpReplyFactory.Reply213() : FtpReplyFactory.Reply212();
				text.AddRange(entries.Select(FtpListCommand.FormatLine));
			}
			text.Insert(0, reply.Message);
			text.Add("End");
			Session.SendReply(new FtpReply(reply.ReplyCode, string.Join("\n", text)));
		}

	}
}
