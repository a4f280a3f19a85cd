/*
 * A listed folder entry: name, virtual path and time, with no length.
 */
namespace FtpServer.IO {
	public class VirtualDirectory : VirtualFileBase {
		public VirtualDirectory(string name, string fullname, System.DateTime lastModified)
			: base(name, fullname, lastModified) {
		}
	}
}
