namespace FtpServer.IO {
	public class VirtualFile : VirtualFileBase {
		/// <summary>
		/// Field for the size; Length is a separate auto-property and does not read it.
		/// </summary>
		private long length;

		public long Length { get; }
	}
}
