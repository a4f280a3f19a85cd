using System.Runtime.CompilerServices;
using FtpServer.IO;

namespace FtpServer.Net.Ftp.Commands {
	///<summary>RENAME FROM</summary>
	///<remarks>
	/// <para>
	/// This command specifies the old pathname of the file which is to be renamed. 
	/// This command must be immediately followed by a "rename to" command specifying the new file name.
	/// </para>
	///</remarks>
	public class FtpRnfrCommand : FtpCommand {
		/// <summary>
		/// Backing field for the source path; the Path auto-property below has its own storage and
		/// never reads it.
		/// </summary>
		string path;
		public override bool Pipelined { get { return true; } }
		public override bool NeedsAuthentication { get { return true; } }
		/// <summary>
		/// Get-only auto-property, so it can be assigned only in a constructor.
		/// </summary>
		public string Path { get; }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Handle() {
		}
	}
}
