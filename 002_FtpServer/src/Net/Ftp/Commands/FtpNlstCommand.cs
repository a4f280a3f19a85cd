using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using FtpServer.IO;

namespace FtpServer.Net.Ftp.Commands {
	///<summary>
	/// <para>
	/// NLST is similar to the LIST command, except that 
	/// only the list of file and directory names is included in this listing.
	/// </para>
	/// <para>For directories, the listing contains a list of names of objects in the directory.
	/// The pathname may traverse folder boundaries using 
	/// the standard path delimiter of '/' (0x2F).
	/// </para>
	///</summary>
	public class FtpNlstCommand : FtpAbortableCommand {

		/// <summary>
		/// Holds the writer used to emit the name listing onto the data connection.
		/// </summary>
		StreamWriter clientWriter;
		IList<VirtualFileBase> entries;
		public override bool Pipelined { get { return true; } }
		public override bool NeedsAuthentication { get { return true; } }

		/// <summary>
		/// NoInlining keeps this method a separate call frame, so it always appears as its own
		/// entry in stack traces and is never merged into the base class's caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override bool HandleImpl() {
			clientWriter = FtpListCommand.BeginListing(Session, Arguments, out entries);
			return clientWriter != null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void HandleLongImpl() {
			FtpListCommand.SendListing(Session, clientWriter, entries.Select(entry => entry.Name), () => Aborted);
		}
	}
}
