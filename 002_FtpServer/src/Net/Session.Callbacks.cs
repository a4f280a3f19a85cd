namespace FtpServer.Net {
	public abstract partial class Session {
		/// <summary>
		/// Gets the number of bytes read; 0 when the peer closed.
		/// </summary>
		protected delegate void ReadCallback(int bytesRead);

		/// <summary>
		/// Gets the line read; null when the peer closed.
		/// </summary>
		protected delegate void ReadLineCallback(string line);

		protected delegate void WriteCallback();
	}
}
