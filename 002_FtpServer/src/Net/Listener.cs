/*
 * Wraps a TcpListener that keeps one asynchronous accept posted while active and raises Connected
 * with each accepted TcpClient. Active, Start and Stop change the flag and the socket under
 * syncObject. Each accept completion posts the next accept, and the flag is checked under the lock
 * both when posting and on completion, so nothing is raised or posted after deactivation.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace FtpServer.Net {
  public sealed class Listener: IDisposable {
    private TcpListener listener;
    private bool active;
    private object syncObject;
    private EventHandler<DataEventArgs<TcpClient>> connected;

    public event EventHandler<DataEventArgs<TcpClient>> Connected {
      add { Interlocked.Exchange<EventHandler<DataEventArgs<TcpClient>>>(ref connected, connected + value); }
      remove { Interlocked.Exchange<EventHandler<DataEventArgs<TcpClient>>>(ref connected, connected - value); }
    }

    private void OnConnected(DataEventArgs<TcpClient> args) {
      var eh = connected;

      if (eh != null)
        eh(this, args);
    }

    public bool Active {
      get { return active; }
      // Setting the current value again does nothing, so calling Start twice posts only one
      // accept.
      set {
        lock(syncObject) {
          if (active == value)
            return;

          active = value;
          if (active)
            listener.Start();
          else
            listener.Stop();
        }

        if (active)
          AcceptConnection();
      }
    }

    public TcpListener TcpListener {
      get { return listener; }
    }

    public Listener(IPAddress address, int port) {
      listener = new TcpListener(address, port);
      syncObject = new object();
    }

    public Listener(IPEndPoint endPoint) {
      listener = new TcpListener(endPoint);
      syncObject = new object();
    }

    public void Start() {
      Active = true;
    }

    /// <summary>
    /// Works like Start but passes the backlog to TcpListener.Start; it does nothing when already
    /// active.
    /// </summary>
    public void Start(int backlog) {
      lock(syncObject) {
        if (active == true)
          return;

        active = true;
        listener.Start(backlog);
      }

      AcceptConnection();                                                                                                                                           
    }

    public void Stop() {
      Active = false;
    }

    private void AcceptConnection() {
      lock(syncObject) {
        if (active == false)
          return;

        listener.BeginAcceptTcpClient(AcceptTcpClient, null);
      }
    }

    /// <summary>
    /// After Stop, the pending accept completes here and is dropped without calling
    /// EndAcceptTcpClient. Connected handlers run inside the lock, so a concurrent Stop waits for
    /// them.
    /// </summary>
    private void AcceptTcpClient(IAsyncResult result) {
      lock(syncObject) {
        if (active == false)
          return;

        try {
          OnConnected(new DataEventArgs<TcpClient>(listener.EndAcceptTcpClient(result)));
        } catch (SocketException) {
          // The client reset its connection before the accept completed; the next accept is
          // posted all the same.
        }
      }

      AcceptConnection();
    }

    public void Dispose() {
      Active = false;
    }
  }
}
