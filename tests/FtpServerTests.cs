/*
 * Drives an FTP server over real loopback sockets. Each test gets a fresh temporary root folder
 * and a server started on a port the system picks, and Dispose stops the server and deletes the
 * folder. The nested Client sends commands on the control connection, gathers multi-line replies,
 * and opens passive data connections from the PASV reply. ReadAll and WriteAll move one transfer's
 * bytes and then close the data connection, which marks the end of the transfer. Tests check reply
 * codes and exact reply text for sign-in order, paths under the root, binary and ASCII transfers,
 * restarts and aborts. ReadingSession replaces the FTP session to test asynchronous reads in the
 * base Session.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using FtpServer.IO;
using FtpServer.Net;
using FtpServer.Net.Ftp;
using Xunit;

namespace Tests
{
    public class FtpServerTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "ftp-" + Guid.NewGuid().ToString("N"));
        private readonly FtpServer<FtpSession> server;
        private readonly int port;

        public FtpServerTests()
        {
            Directory.CreateDirectory(root);
            server = new FtpServer<FtpSession>(root);
            // Port 0 lets the operating system choose a free port. The port actually used is read
            // back from the first listener's endpoint.
            server.Start(0);
            port = ((IPEndPoint)server.Listeners[0].TcpListener.LocalEndpoint).Port;
        }

        public void Dispose()
        {
            server.Dispose();
            Directory.Delete(root, true);
        }

        /// <summary>A client on the control connection, reading whole replies.</summary>
        private sealed class Client : IDisposable
        {
            private readonly TcpClient control;
            private readonly StreamReader reader;
            public readonly string Greeting;

            public Client(int port)
            {
                control = new TcpClient("127.0.0.1", port);
                // A receive timeout makes a missing reply fail the test with an IOException
                // instead of hanging it.
                control.ReceiveTimeout = 10000;
                reader = new StreamReader(control.GetStream(), Encoding.ASCII);
                // The server greets on connect, so that reply is read here; otherwise it would be
                // taken as the answer to the first command.
                Greeting = Read();
            }

            /// <summary>The lines of one reply, joined by "\n".</summary>
            public string Read()
            {
                var line = reader.ReadLine();
                var text = line;
                // A '-' as the fourth character marks the first line of a multi-line reply. Lines
                // are then read until one starts with the same three-digit code followed by a
                // space, so '500-…' and then '500 …' come back as two lines joined by "\n".
                if (line.Length > 3 && line[3] == '-')
                    do
                        text += "\n" + (line = reader.ReadLine());
                    while (!line.StartsWith(text.Substring(0, 3) + " "));
                return text;
            }

            public void Write(string command)
            {
                // Each command ends with CRLF, as the control protocol requires.
                var bytes = Encoding.ASCII.GetBytes(command + "\r\n");
                control.GetStream().Write(bytes, 0, bytes.Length);
            }

            public string Send(string command)
            {
                Write(command);
                return Read();
            }

            /// <summary>
            /// Sign-in takes three steps: USER is answered 331, PASS is answered 332 asking for an
            /// account, and only ACCT completes it with 230.
            /// </summary>
            public void SignIn()
            {
                Assert.StartsWith("331", Send("USER bob"));
                Assert.StartsWith("332", Send("PASS secret"));
                Assert.StartsWith("230", Send("ACCT staff"));
            }

            /// <summary>PASV, then the data connection to the port it gives.</summary>
            public TcpClient Passive()
            {
                var fields = Regex.Match(Send("PASV"), @"227 .*\((\d+),(\d+),(\d+),(\d+),(\d+),(\d+)\)").Groups;
                return new TcpClient(string.Join(".", fields[1], fields[2], fields[3], fields[4]), int.Parse(fields[5].Value) * 256 + int.Parse(fields[6].Value));
            }

            public void Dispose()
            {
                control.Close();
            }
        }

        /// <summary>
        /// Reads until the server closes the data connection, then disposes the client; end of
        /// stream is the end of the transfer.
        /// </summary>
        private static byte[] ReadAll(TcpClient data)
        {
            using (data)
            using (var bytes = new MemoryStream())
            {
                data.GetStream().CopyTo(bytes);
                return bytes.ToArray();
            }
        }

        /// <summary>
        /// Disposing the client after writing closes the connection, which tells the server the
        /// upload is complete.
        /// </summary>
        private static void WriteAll(TcpClient data, byte[] bytes)
        {
            using (data)
                data.GetStream().Write(bytes, 0, bytes.Length);
        }

        [Fact]
        public void ClientSignsInWalksAndChangesTheServedFolder()
        {
            File.WriteAllText(Path.Combine(root, "old.txt"), "x");
            var closed = new ManualResetEvent(false);
            // The handler is attached before connecting, so the close that QUIT causes cannot be
            // missed.
            server.SessionClosed += (sender, e) => closed.Set();

            using (var client = new Client(port))
            {
                Assert.StartsWith("220", client.Greeting);
                // Before sign-in, a known command is refused with 530, while an unknown one is
                // answered 500.
                Assert.StartsWith("530", client.Send("PWD"));
                Assert.StartsWith("500", client.Send("XYZZY"));
                client.SignIn();
                // Commands are matched regardless of case: lower-case pwd works, and the root
                // reports as "/".
                Assert.Equal("257 \"/\" created", client.Send("pwd"));
                Assert.StartsWith("215 UNIX", client.Send("SYST"));
                Assert.Equal("257 \"/docs\" created", client.Send("MKD docs"));
                // Creating a directory that already exists fails with 550.
                Assert.StartsWith("550", client.Send("MKD docs"));
                Assert.StartsWith("250", client.Send("CWD docs"));
                Assert.StartsWith("257 \"/docs\"", client.Send("PWD"));
                Assert.StartsWith("550", client.Send("CWD missing"));
                Assert.StartsWith("250", client.Send("CDUP"));
                Assert.StartsWith("350", client.Send("RNFR old.txt"));
                // RNTO resolves its path from the current directory, so this moves old.txt into
                // docs.
                Assert.StartsWith("250", client.Send("RNTO docs/new.txt"));
                // A directory that still holds a file cannot be removed; after the file is
                // deleted, it can.
                Assert.StartsWith("550", client.Send("RMD docs"));
                Assert.StartsWith("250", client.Send("DELE docs/new.txt"));
                Assert.StartsWith("250", client.Send("RMD docs"));
                Assert.StartsWith("550", client.Send("DELE docs/new.txt"));
                // Every change went to the real root folder, which is now empty again.
                Assert.Empty(Directory.GetFileSystemEntries(root));
                Assert.StartsWith("200", client.Send("TYPE I"));
                // Only some transfer parameters are accepted: MODE B is answered 504, and STRU
                // without an argument 501.
                Assert.StartsWith("504", client.Send("MODE B"));
                Assert.StartsWith("501", client.Send("STRU"));
                // PASV is issued so that the session owns an open data port at the moment QUIT
                // arrives.
                using (var data = client.Passive())
                {
                    Assert.StartsWith("221", client.Send("QUIT"));
                    Assert.True(closed.WaitOne(5000), "the server was not told the session closed");
                    // The closed session's passive data port is closed with it.
                    Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", ((IPEndPoint)data.Client.RemoteEndPoint).Port));
                }
            }
            // Disposing the server stops its listener, so new connections to the control port are
            // refused.
            server.Dispose();
            Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", port));
        }

        /// <summary>A session that reads the client's bytes asynchronously and closes after the first.</summary>
        public sealed class ReadingSession : Session
        {
            /// <summary>
            /// Collects each callback's byte count so the test thread can wait for it.
            /// </summary>
            public readonly BlockingCollection<int> Reads = new BlockingCollection<int>();
            /// <summary>
            /// Set once the read has been started, so the test knows a read is pending.
            /// </summary>
            public readonly ManualResetEvent Reading = new ManualResetEvent(false);

            public ReadingSession(string basePath)
            {
            }

            protected override void Process()
            {
                // Starts one read into a 16-byte buffer. A positive count closes the session
                // through OnClosed, while a count of 0 is only recorded.
                BeginRead(new byte[16], count =>
                {
                    Reads.Add(count);
                    if (count > 0)
                        OnClosed(EventArgs.Empty);
                });
                Reading.Set();
            }
        }

        [Fact]
        public void SessionReadsAsynchronouslyAndIsClosedWhenDisposed()
        {
            var readingServer = new FtpServer<ReadingSession>(root);
            ReadingSession session = null;
            // The session is captured on a server thread, so the test polls for it rather than
            // reading it directly.
            readingServer.SessionConnected += (sender, e) => session = e.Data;
            readingServer.Start(0);
            var readingPort = ((IPEndPoint)readingServer.Listeners[0].TcpListener.LocalEndpoint).Port;
            int count;

            using (var client = new TcpClient("127.0.0.1", readingPort))
            {
                client.ReceiveTimeout = 5000;
                client.GetStream().Write(new byte[] { 1, 2, 3 }, 0, 3);
                // Polls for up to five seconds until the session exists and has reported a read of
                // 3 bytes; each TryTake waits at most 100 ms.
                Assert.True(SpinWait.SpinUntil(() => session != null && session.Reads.TryTake(out count, 100) && count == 3, 5000));
                // The server disposed the closed session, which ends its connection.
                Assert.Equal(0, client.GetStream().Read(new byte[1], 0, 1));
            }

            // Cleared so the next connection's session is captured afresh.
            session = null;
            using (new TcpClient("127.0.0.1", readingPort))
            {
                // Waits until the second session has started its read, so Dispose below finds that
                // read still pending.
                Assert.True(SpinWait.SpinUntil(() => session != null && session.Reading.WaitOne(0), 5000));
                // Stopping the session with its read pending hands the callback 0 bytes.
                readingServer.Dispose();
                Assert.True(session.Reads.TryTake(out count, 5000));
                Assert.Equal(0, count);
            }
        }

        [Fact]
        public void VirtualPathsResolveDotsAndStayUnderTheRoot()
        {
            // '..' removes one segment: /a/b combined with ../c gives /a/c.
            Assert.Equal("/a/c", VirtualPath.Combine("/a/b", "../c"));
            // An absolute second path replaces the first, and '.' segments and a trailing slash
            // are dropped.
            Assert.Equal("/x/y", VirtualPath.Combine("/a", "/x/./y/"));
            // '..' at the root stays at the root, so a path cannot climb above it.
            Assert.Equal("/etc", VirtualPath.Combine("/", "../../etc"));
            // Relative input gets a leading slash, and empty segments collapse.
            Assert.Equal("/a/b", VirtualPath.NormalizeDirectory("a//b/"));
            Assert.Equal("/", VirtualPath.NormalizeDirectory(".."));

            var store = new FileSystemStore(root);
            // The store clamps paths in the same way, so ../../inside is created directly under
            // root.
            Assert.True(store.CreateDirectory("../../inside"));
            Assert.True(Directory.Exists(Path.Combine(root, "inside")));
            // Listed full names are virtual paths from the served root, not disk paths.
            Assert.Equal("/inside", store.List("/").Single().FullName);
        }

        [Fact]
        public void SignInCommandsMustFollowEachOther()
        {
            using (var client = new Client(port))
            {
                // PASS before USER, and ACCT before PASS, are out of sequence and get 503.
                Assert.StartsWith("503", client.Send("PASS secret"));
                Assert.StartsWith("331", client.Send("USER bob"));
                Assert.StartsWith("503", client.Send("ACCT staff"));
                client.SignIn();
                // RNTO without a preceding RNFR is also out of sequence.
                Assert.StartsWith("503", client.Send("RNTO b"));
                // REIN returns the session to its signed-out state, so the later NOOP needs
                // sign-in again.
                Assert.StartsWith("220", client.Send("REIN"));
                Assert.StartsWith("530", client.Send("NOOP"));
            }
        }

        [Fact]
        public void CancelledCommandDoesNotRunButIsAnswered()
        {
            var connected = new ManualResetEvent(false);
            server.SessionConnected += (sender, e) =>
            {
                // Cancels every command once a user is authenticated. Sign-in itself passes
                // because AuthenticatedUser stays null until ACCT completes.
                e.Data.CommandProcessing += (session, args) => args.Cancel = args.Data.AuthenticatedUser != null;
                connected.Set();
            };

            using (var client = new Client(port))
            {
                // SessionConnected is raised while the session already serves the client.
                Assert.True(connected.WaitOne(5000));
                client.SignIn();
                // A cancelled command is still answered, with 502, and leaves the disk unchanged.
                Assert.StartsWith("502", client.Send("MKD kept-out"));
                Assert.False(Directory.Exists(Path.Combine(root, "kept-out")));
            }
        }

        [Fact]
        public void ReplyOfSeveralLinesMarksAllButTheLast()
        {
            using (var client = new Client(port))
            {
                Assert.Equal("500-Syntax error, command unrecognized.\n500 This may include errors such as command line too long.", client.Send("XYZZY"));
                client.SignIn();
                // The HELP reply spans several lines: the first is the 214- header, and the next
                // one lists commands.
                var help = client.Send("HELP").Split('\n');
                Assert.Equal("214-Help message", help[0]);
                Assert.Contains("RETR", help[1]);
            }
        }

        [Fact]
        public void ListingsTravelOverPassiveAndActiveConnections()
        {
            Directory.CreateDirectory(Path.Combine(root, "sub"));
            File.WriteAllText(Path.Combine(root, "a.txt"), "12345");

            using (var client = new Client(port))
            {
                client.SignIn();
                // The data connection exists before LIST. The 150 reply comes first, then the
                // listing on the data connection, then 226 once that connection closes.
                var data = client.Passive();
                Assert.StartsWith("150", client.Send("LIST"));
                var lines = Encoding.ASCII.GetString(ReadAll(data)).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                Assert.StartsWith("226", client.Read());
                // Lines follow a Unix long-listing layout: a directory shows size 0 and a file its
                // byte count, followed by a date ending in either a time or a year.
                Assert.Contains(lines, line => Regex.IsMatch(line, @"^drwxr-xr-x 1 owner group +0 \w{3} \d\d (\d\d:\d\d|  \d{4}) sub$"));
                Assert.Contains(lines, line => Regex.IsMatch(line, @"^-rw-r--r-- 1 owner group +5 \w{3} \d\d (\d\d:\d\d|  \d{4}) a\.txt$"));

                // For active mode, the test listens on a loopback port and sends it with PORT
                // split into high and low bytes, so port 50000 becomes 195,80.
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                var activePort = ((IPEndPoint)listener.LocalEndpoint).Port;
                Assert.StartsWith("200", client.Send("PORT 127,0,0,1," + (activePort >> 8) + "," + (activePort & 255)));
                Assert.StartsWith("150", client.Send("NLST"));
                var names = Encoding.ASCII.GetString(ReadAll(listener.AcceptTcpClient()));
                // NLST sends bare names. Their order is not part of the check, so they are sorted
                // first.
                Assert.Equal(new[] { "a.txt", "sub" }, names.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).OrderBy(name => name));
                Assert.StartsWith("226", client.Read());
                listener.Stop();

                Assert.StartsWith("550", client.Send("LIST missing"));
                // STAT with a path is answered 213 on the control connection.
                Assert.StartsWith("213", client.Send("STAT a.txt"));
            }
        }

        [Fact]
        public void FilesAreStoredAppendedAndRetrievedByteForByte()
        {
            // 300,000 bytes from a fixed seed are stored in two parts, 200,000 by STOR and 100,000
            // by APPE, then read back as one file.
            var content = new byte[300000];
            new Random(1).NextBytes(content);

            using (var client = new Client(port))
            {
                client.SignIn();
                Assert.StartsWith("200", client.Send("TYPE I"));
                // Each transfer needs a fresh passive connection, since WriteAll and ReadAll close
                // the previous one.
                var data = client.Passive();
                Assert.StartsWith("150", client.Send("STOR up.bin"));
                WriteAll(data, content.Take(200000).ToArray());
                Assert.StartsWith("226", client.Read());
                data = client.Passive();
                Assert.StartsWith("150", client.Send("APPE up.bin"));
                WriteAll(data, content.Skip(200000).ToArray());
                Assert.StartsWith("226", client.Read());

                data = client.Passive();
                Assert.StartsWith("150", client.Send("RETR up.bin"));
                Assert.Equal(content, ReadAll(data));
                Assert.StartsWith("226", client.Read());
                Assert.StartsWith("550", client.Send("RETR missing.bin"));
                // Storing into a directory that does not exist is 553, unlike the 550 for a
                // missing file.
                Assert.StartsWith("553", client.Send("STOR no/such/folder.bin"));
            }
        }

        [Fact]
        public void RestartedDownloadStartsAtTheOffset()
        {
            File.WriteAllText(Path.Combine(root, "r.txt"), "0123456789");

            using (var client = new Client(port))
            {
                client.SignIn();
                Assert.StartsWith("200", client.Send("TYPE I"));
                // An offset that is not a number is a syntax error.
                Assert.StartsWith("501", client.Send("REST x"));
                var data = client.Passive();
                // REST 4 makes the next RETR skip four bytes, so 0123456789 arrives as 456789.
                Assert.StartsWith("350", client.Send("REST 4"));
                Assert.StartsWith("150", client.Send("RETR r.txt"));
                Assert.Equal("456789", Encoding.ASCII.GetString(ReadAll(data)));
                Assert.StartsWith("226", client.Read());
            }
        }

        [Fact]
        public void PortNeedsSixByteFieldsAndTransfersNeedADataConnection()
        {
            File.WriteAllText(Path.Combine(root, "r.txt"), "x");

            using (var client = new Client(port))
            {
                client.SignIn();
                // PORT needs exactly six numeric fields, each within 0 to 255.
                Assert.StartsWith("501", client.Send("PORT 127,0,0,1"));
                Assert.StartsWith("501", client.Send("PORT 127,0,0,1,256,0"));
                Assert.StartsWith("501", client.Send("PORT a,b,c,d,e,f"));
                // With no valid PORT or PASV in place, a transfer is answered 425.
                Assert.StartsWith("425", client.Send("RETR r.txt"));
            }
        }

        [Fact]
        public void AsciiModeSendsCrLfAndStoresTheHostNewline()
        {
            // The file is written with bare LF line ends.
            File.WriteAllText(Path.Combine(root, "unix.txt"), "a\nb\n");

            using (var client = new Client(port))
            {
                client.SignIn();
                Assert.StartsWith("200", client.Send("TYPE A"));
                var data = client.Passive();
                Assert.StartsWith("150", client.Send("RETR unix.txt"));
                // In ASCII type, each LF is sent as CRLF.
                Assert.Equal("a\r\nb\r\n", Encoding.ASCII.GetString(ReadAll(data)));
                Assert.StartsWith("226", client.Read());

                data = client.Passive();
                Assert.StartsWith("150", client.Send("STOR wire.txt"));
                WriteAll(data, Encoding.ASCII.GetBytes("x\r\ny\r\nz\rw"));
                Assert.StartsWith("226", client.Read());
                // On upload, each CRLF becomes Environment.NewLine, while a lone CR passes through
                // unchanged.
                Assert.Equal("x" + Environment.NewLine + "y" + Environment.NewLine + "z\rw", File.ReadAllText(Path.Combine(root, "wire.txt")));
            }
        }

        [Fact]
        public void AbortEndsTheRunningTransfer()
        {
            using (var client = new Client(port))
            {
                client.SignIn();
                // With no transfer running, ABOR is answered with 226 alone.
                Assert.StartsWith("226", client.Send("ABOR"));
                using (var data = client.Passive())
                {
                    Assert.StartsWith("150", client.Send("STOR slow.bin"));
                    // Part of an upload is sent without closing the data connection, so STOR is
                    // still running when ABOR arrives.
                    data.GetStream().Write(new byte[1000], 0, 1000);
                    // A running transfer is answered twice on the control connection: 426 for the
                    // broken transfer, then a separate 226 for the abort.
                    Assert.StartsWith("426", client.Send("ABOR"));
                    Assert.StartsWith("226", client.Read());
                }
                // The session keeps working after the abort.
                Assert.StartsWith("200", client.Send("NOOP"));
            }
        }
    }
}
