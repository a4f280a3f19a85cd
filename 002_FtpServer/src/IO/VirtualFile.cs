namespace FtpServer.IO {
	public class VirtualFile : VirtualFileBase {
		/// <summary>
		/// Field for the size, in bytes; Length reads it.
		/// </summary>
		private long length;

		public long Length { get { return length; } }

		public VirtualFile(string name, string fullname, System.DateTime lastModified, long length)
			: base(name, fullname, lastModified) {
			this.length = length;
		}
	}
}
