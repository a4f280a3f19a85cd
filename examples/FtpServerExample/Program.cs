/*
 * Main returns 2 unless given exactly two arguments. It then starts an FtpServer of FtpSession on
 * the parsed port and logs connects and closes. It blocks on an event that the Ctrl+C handler
 * sets, then disposes the server and returns 0.
 */
using System;
using System.Threading;
using FtpServer.Net;
using FtpServer.Net.Ftp;

namespace FtpServerExample {
  /// <summary>
  /// Serves a folder over FTP on a port until Ctrl+C: FtpServerExample.exe FOLDER PORT
  /// </summary>
  static class Program {
    static int Main(string[] args) {
      if (args.Length != 2) {
        Console.WriteLine("usage: FtpServerExample.exe FOLDER PORT");
        return 2;
      }

      var stop = new ManualResetEvent(false);
      // Setting Cancel keeps the process alive, so Main gets past WaitOne and disposes the server.
      Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };

      var server = new FtpServer<FtpSession>(args[0]);
      server.SessionConnected += (sender, e) => Console.WriteLine("Client connected");
      server.SessionClosed += (sender, e) => Console.WriteLine("Client gone");
      server.Start(int.Parse(args[1]));
      Console.WriteLine("Serving {0} over FTP on port {1}; Ctrl+C stops.", args[0], args[1]);

      stop.WaitOne();
      server.Dispose();
      return 0;
    }
  }
}
