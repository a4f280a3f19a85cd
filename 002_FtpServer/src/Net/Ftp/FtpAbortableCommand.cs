using System;
using System.Threading;

namespace FtpServer.Net.Ftp {
  /// <summary>
  /// Runs a quick synchronous part, then, if it returns true, a long part on a pool thread that can
  /// be flagged to abort and waited for.
  /// </summary>
  public abstract class FtpAbortableCommand: FtpCommand, IDisposable {
    private bool aborted;
    private bool running;
    private ManualResetEvent joinEvent;

    protected abstract bool HandleImpl();
    protected abstract void HandleLongImpl();
    
    protected bool Aborted {
      get { return aborted; }
    }

    public bool Running {
      get { return running; }
    }

    /// <summary>
    /// A fresh event is made for each run; Join waits on it while the long part is running. It is
    /// closed at once when the quick part refuses the run.
    /// </summary>
    public override void Handle() {
      running = true;
      aborted = false;
      joinEvent = new ManualResetEvent(false);
      if (HandleImpl())
        ThreadPool.QueueUserWorkItem(HandleLong);
      else {
        running = false;
        joinEvent.Close();
        joinEvent = null;
      }
    }

    private void HandleLong(object state) {
      try {
        HandleLongImpl();
      } finally {
        // Running is cleared and the event signalled even if the long part throws, so Join never
        // waits forever.
        running = false;
        joinEvent.Set();
        joinEvent.Close();
        joinEvent = null;
      }
    }

    /// <summary>
    /// Only sets a flag; HandleLongImpl must check Aborted to stop early.
    /// </summary>
    public void Abort() {
      aborted = true;
    }

    /// <summary>
    /// Returns at once if no long part is running or Abort was called. An event that the finishing
    /// long part has closed meanwhile means it has ended.
    /// </summary>
    public void Join() {
      var event_ = joinEvent;

      if (event_ != null && !aborted)
        try {
          event_.WaitOne();
        } catch (ObjectDisposedException) {
        }
    }

    protected virtual void Dispose(bool disposing) {}

    public void Dispose() {
      Dispose(false);
    }
  }
}
