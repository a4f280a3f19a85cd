/*
 * Accepts FTP clients and runs one session of type T per connection. Listeners placed in Listeners
 * are hooked and started on insertion, then unhooked and disposed on removal. Each accepted
 * TcpClient passes through Listener_Connected, where a SessionConnecting handler may cancel it;
 * otherwise a T is built from the base path, listed and started. When a session raises Closed,
 * Session_Closed unlists, disposes and reports it. The sessions list is reached from thread-pool
 * callbacks, so each Add, Remove and copy takes its lock.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace FtpServer.Net {
  public class FtpServer<T>
    where T : Session, IDisposable {
    /// <summary>
    /// Keeps each listener's subscription and running state matched to membership, since every
    /// change the Collection base makes passes through these overrides.
    /// </summary>
    private class ServerListenerCollection: Collection<Listener> {
      private FtpServer<T> server;

      public ServerListenerCollection(FtpServer<T> server) {
        this.server = server;
      }

      protected override void ClearItems() {
        foreach (var item in this)
          RemoveListener(item);

        base.ClearItems();
      }

      protected override void InsertItem(int index, Listener item) {
        AddListener(item);
        base.InsertItem(index, item);
      }

      protected override void RemoveItem(int index) {
        RemoveListener(this[index]);
        base.RemoveItem(index);
      }

      protected override void SetItem(int index, Listener item) {
        // The replaced listener is unhooked and disposed first, so it stops delivering connections
        // to this server before the new one starts.
        RemoveListener(this[index]); 
        AddListener(item);
        base.SetItem(index, item);
      }

      private void RemoveListener(Listener listener) {
        listener.Connected -= server.Listener_Connected;
        listener.Dispose();
      }

      private void AddListener(Listener listener) {
        listener.Connected += server.Listener_Connected;
        listener.Start();
      }
    }

    private ServerListenerCollection listeners;
    private List<Session> sessions;
    private string m_BasePath;
    private EventHandler<DataCancelEventArgs<TcpClient>> sessionConnecting;
    private EventHandler<DataEventArgs<T>> sessionConnected;
    private EventHandler<DataEventArgs<T>> sessionClosed;

    public event EventHandler<DataCancelEventArgs<TcpClient>> SessionConnecting {
      add { Interlocked.Exchange<EventHandler<DataCancelEventArgs<TcpClient>>>(ref sessionConnecting, sessionConnecting + value); }
      remove { Interlocked.Exchange<EventHandler<DataCancelEventArgs<TcpClient>>>(ref sessionConnecting, sessionConnecting - value); }
    }

    public event EventHandler<DataEventArgs<T>> SessionConnected {
      add { Interlocked.Exchange<EventHandler<DataEventArgs<T>>>(ref sessionConnected, sessionConnected + value); }
      remove { Interlocked.Exchange<EventHandler<DataEventArgs<T>>>(ref sessionConnected, sessionConnected - value); }
    }

    public event EventHandler<DataEventArgs<T>> SessionClosed {
      add { Interlocked.Exchange<EventHandler<DataEventArgs<T>>>(ref sessionClosed, sessionClosed + value); }
      remove { Interlocked.Exchange<EventHandler<DataEventArgs<T>>>(ref sessionClosed, sessionClosed - value); }
    }

    protected virtual void OnSessionConnecting(DataCancelEventArgs<TcpClient> args) {
      var eh = sessionConnecting;

      if (eh != null)
        eh(this, args);
    }

    protected virtual void OnSessionConnected(DataEventArgs<T> args) {
      var eh = sessionConnected;

      if (eh != null)
        eh(this, args);
    }

    protected virtual void OnSessionClosed(DataEventArgs<T> args) {
      var eh = sessionClosed;

      if (eh != null)
        eh(this, args);
    }

    public IList<Listener> Listeners {
      get { return listeners; }
    }

    public FtpServer(string basePath) {
      m_BasePath = basePath;
      listeners = new ServerListenerCollection(this);
      sessions = new List<Session>();
    }

    public void Start(int port) {
      // Adding calls InsertItem, which hooks and starts the listener, so listening begins here;
      // each call adds another listener, so Start(21) then Start(2121) listens on both ports.
      Listeners.Add(new Listener(IPAddress.Any, port));
    }

    /// <summary>
    /// Runs from a listener's accept callback while that listener holds its lock, so its next
    /// accept waits until this method and its event handlers return.
    /// </summary>
    private void Listener_Connected(object sender, DataEventArgs<TcpClient> args) {
      var tcpClient = args.Data;
      var cancelEventArgs = new DataCancelEventArgs<TcpClient>(tcpClient);

      OnSessionConnecting(cancelEventArgs);

      if (cancelEventArgs.Cancel == true) {
        tcpClient.Close();
        return;
      }

      // T needs a public constructor taking the base path string.
      var session = Activator.CreateInstance(typeof(T), m_BasePath) as T;

      lock (sessions)
        sessions.Add(session);
      // Listing and hooking Closed happen before BeginProcess queues processing, so a session that
      // closes at once is still removed and disposed.
      session.Closed += Session_Closed;
      session.BeginProcess(tcpClient);
      OnSessionConnected(new DataEventArgs<T>(session));
    }

    /// <summary>
    /// SessionClosed handlers receive a session that is already disposed.
    /// </summary>
    private void Session_Closed(object sender, EventArgs e) {
      var session = sender as T;

      lock (sessions)
        sessions.Remove(session);
      session.Closed -= Session_Closed;
      session.Dispose();
      OnSessionClosed(new DataEventArgs<T>(session));
    }

    protected virtual void Dispose(bool disposing) {
      // Clearing goes through ClearItems, which unhooks and disposes every listener.
      listeners.Clear();
    }

    public void Dispose() {
      // Sessions are copied under the lock and stopped outside it, so a removal by Session_Closed
      // during a stop cannot alter the list being walked.
      Session[] openSessions;
      lock (sessions)
        openSessions = sessions.ToArray();
      foreach (var session in openSessions)
        session.Stop();
      Dispose(true);
    }
  }
}
