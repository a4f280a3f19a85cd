using System;
using System.IO;
using System.Net.Sockets;
using System.Runtime.Remoting.Messaging;
using System.Text;
using System.Threading;

namespace FtpServer.Net {
	public abstract partial class Session : IDisposable {
		private TcpClient client;
		private NetworkStream stream;
		private StreamReader reader;
		private StreamWriter writer;
    protected string m_BasePath;

		/// <summary>
		/// Occurs when the session is closed.
		/// </summary>
		private EventHandler closed;
		public event EventHandler Closed {
			add { Interlocked.Exchange<EventHandler>(ref closed, closed + value); }
			remove { Interlocked.Exchange<EventHandler>(ref closed, closed - value); }
		}

		/// <summary>
		/// Raises the <see cref="Closed"/> event.
		/// </summary>
		/// <param name="args">Event arguments.</param>
		protected virtual void OnClosed(EventArgs args) {
			var eh = closed;

			if (eh != null)
				eh(this, args);
		}

		/// <summary>
		/// Processes client requests; used by <see cref="Session"/> to
		/// process client commands.
		/// </summary>
		protected abstract void Process();

    public virtual string BaseDirectory {
      get { return m_BasePath; }
      set { m_BasePath = value; }
    }

		/// <summary>
		/// Gets the <see cref="TcpClient"/> associated with this session.
		/// </summary>
		public TcpClient Client {
			get { return client; }
		}

		/// <summary>
		/// Gets the <see cref="NetworkStream"/> associated with this session.
		/// </summary>
		protected NetworkStream Stream {
			get { return stream; }
		}

		/// <summary>
		/// Gets the <see cref="StreamReader"/> associated with this session.
		/// </summary>
		protected StreamReader Reader {
			get { return reader; }
		}

		/// <summary>
		/// Gets the <see cref="StreamWriter"/> associated with this session.
		/// </summary>
		protected StreamWriter Writer {
			get { return writer; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Session"/> class.
		/// </summary>
		protected Session() {
		}

		/// <summary>
		/// Must be called once, with a connected client; the parameter name in the exception is
		/// "client".
		/// </summary>
		public void BeginProcess(TcpClient tcpClient) {
			if (tcpClient == null)
				throw new ArgumentNullException("client");

			client = tcpClient;
			stream = client.GetStream();
			reader = new StreamReader(stream);
			// AutoFlush sends each reply line at once, so the client never waits on a buffered
			// response. UTF-8 without a byte-order mark, which would precede the first reply.
			writer = new StreamWriter(stream, new UTF8Encoding(false)) {
				AutoFlush = true
			};
			// Process runs on a thread pool thread; this method returns before any command is
			// read.
			ThreadPool.QueueUserWorkItem(RunProcess);
		}

		/// <summary>
		/// Does nothing before BeginProcess. Closing the reader and writer also closes the shared
		/// network stream.
		/// </summary>
		public void Stop() {
			if (client != null) {
				reader.Close();
				writer.Close();
				client.Close();
			}
		}

		// **
		// ReadCallback
		// **
		protected void BeginRead(byte[] data, ReadCallback callback) {
			BeginRead(data, 0, data.Length, callback);
		}
		protected void BeginRead(byte[] data, int length, ReadCallback callback) {
			BeginRead(data, 0, length, callback);
		}
		protected void BeginRead(byte[] data, int offset, int length, ReadCallback callback) {
			stream.BeginRead(data, offset, length, BeginRead_Callback, callback);
		}
		/// <summary>
		/// The callback passed to BeginRead travels as the async state and gets the byte count; 0
		/// means the peer closed, the connection was reset or the session was stopped.
		/// </summary>
		private void BeginRead_Callback(IAsyncResult result) {
			if (result.AsyncState is ReadCallback == false)
				throw new InvalidOperationException();

			var callback = result.AsyncState as ReadCallback;
			int bytesRead;

			try {
				bytesRead = stream.EndRead(result);
			} catch (Exception e) when (e is IOException || e is ObjectDisposedException) {
				bytesRead = 0;
			}
			callback(bytesRead);
		}
		// **
		// ReadLine
		// **
		protected string ReadLine() {
			return reader.ReadLine();
		}

		// **
		// ReadLineCallback
		// **
		protected void BeginReadLine(ReadLineCallback callback) {
			// Runs the blocking ReadLine on a pool thread through delegate BeginInvoke; only one
			// read may be pending.
			Func<string> readLine = reader.ReadLine;

			readLine.BeginInvoke(BeginReadLine_Callback, callback);
		}
		private void BeginReadLine_Callback(IAsyncResult result) {
			if (result.AsyncState is ReadLineCallback == false)
				throw new InvalidOperationException();

			var callback = result.AsyncState as ReadLineCallback;
			// EndInvoke must be called on the same delegate instance that started the call.
			var readLine = (result as AsyncResult).AsyncDelegate as Func<string>;

			// The callback receives null when the client has closed the connection, the connection
			// was reset or the session was stopped.
			string line;

			try {
				line = readLine.EndInvoke(result);
			} catch (Exception e) when (e is IOException || e is ObjectDisposedException) {
				line = null;
			}
			callback(line);
		}

		// **
		// WriteCallback
		// **
		protected void BeginWrite(byte[] data, WriteCallback callback) {
			BeginWrite(data, 0, data.Length, callback);
		}
		protected void BeginWrite(byte[] data, int length, WriteCallback callback) {
			BeginWrite(data, 0, length, callback);
		}
		protected void BeginWrite(byte[] data, int offset, int length, WriteCallback callback) {
			stream.BeginWrite(data, offset, length, BeginWrite_Callback, callback);
		}
		private void BeginWrite_Callback(IAsyncResult result) {
			if (result.AsyncState is WriteCallback == false)
				throw new InvalidOperationException();

			var callback = result.AsyncState as WriteCallback;

			// EndWrite is called before the callback, so a write failure (a reset connection or a
			// stopped session) skips the callback.
			try {
				stream.EndWrite(result);
			} catch (Exception e) when (e is IOException || e is ObjectDisposedException) {
				return;
			}
			callback();
		}

		// **
		// WriteLine
		// **
		protected void WriteLine(string line) {
			writer.WriteLine(line);
		}
		protected void WriteLine(string lineFormat, params object[] args) {
			WriteLine(string.Format(lineFormat, args));
		}

		protected virtual void Dispose(bool disposing) {
			if (disposing)
				Stop();
		}

		public void Dispose() {
			Dispose(true);
		}

		private void RunProcess(object state) {
      Process();
    }
	}
}
