using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Principal;
using System.Threading;
using FtpServer.IO;

namespace FtpServer.Net.Ftp
{
    /// <summary>
    /// Represents an FTP session.
    /// </summary>
    public class FtpSession : Session
    {
        /// <summary>
        /// Maps a command name to the command type handling it.
        /// </summary>
        private Dictionary<string, Type> commands;
        private IFtpAuthenticator authenticator;
        private FtpServer.IO.VirtualFileStore fileStore;

        private FtpDataConnection dataConnection;
        /// <summary>
        /// Read by commands that depend on the one before them, for example an ACCT that must
        /// follow a PASS.
        /// </summary>
        private FtpCommand lastCommand;
        /// <summary>
        /// Kept apart from lastCommand so that a later ABOR can still reach a running transfer or
        /// listing after other commands arrive.
        /// </summary>
        private FtpAbortableCommand lastAbortableCommand;

        private string workingDirectory;

        private IIdentity authenticatedUser;

        /// <summary>
        /// Selects between the ASCII and binary copy paths used by transfer commands.
        /// </summary>
        private bool binary;

        private EventHandler<DataCancelEventArgs<FtpSession>> commandProcessing;
        private EventHandler<DataEventArgs<FtpSession>> commandProcessed;

        /// <summary>
        /// Raised when the command is being processed.
        /// <para>
        /// The execution of the command can be cancelled by a user-event handler. This is indicated
        /// by setting the <see cref="DataCancelEventArgs{TData}.Cancel"/> property is set to true and optionally setting the <see cref="DataEventArgs{TData}.Result"/>
        /// resulting object.
        /// </para>
        /// </summary>
        public event EventHandler<DataCancelEventArgs<FtpSession>> CommandProcessing
        {
            add { Interlocked.Exchange<EventHandler<DataCancelEventArgs<FtpSession>>>(ref commandProcessing, commandProcessing + value); }
            remove { Interlocked.Exchange<EventHandler<DataCancelEventArgs<FtpSession>>>(ref commandProcessing, commandProcessing - value); }
        }

        /// <summary>
        /// Raised after a command has been handled.
        /// </summary>
        public event EventHandler<DataEventArgs<FtpSession>> CommandProcessed
        {
            add { Interlocked.Exchange<EventHandler<DataEventArgs<FtpSession>>>(ref commandProcessed, commandProcessed + value); }
            remove { Interlocked.Exchange<EventHandler<DataEventArgs<FtpSession>>>(ref commandProcessed, commandProcessed - value); }
        }

        /// <summary>
        /// Called when the command is being processed.
        /// </summary>
        protected virtual void OnCommandProcessing(DataCancelEventArgs<FtpSession> args)
        {
            var eh = commandProcessing;

            if (eh != null)
                eh(this, args);
        }

        protected virtual void OnCommandProcessed(DataEventArgs<FtpSession> args)
        {
            var eh = commandProcessed;

            if (eh != null)
                eh(this, args);
        }

        /// <summary>
        /// Gets or sets whether or not the session is using binary transfers.
        /// </summary>
        public bool Binary
        {
            get { return binary; }
            set { binary = value; }
        }

        /// <summary>
        /// Gets the names of the commands the session knows.
        /// </summary>
        public IEnumerable<string> Commands
        {
            get { return commands.Keys; }
        }

        /// <summary>
        /// Gets the last FTP command.
        /// </summary>
        public FtpCommand LastCommand
        {
            get { return lastCommand; }
        }

        /// <summary>
        /// Gets the last abortable command.
        /// </summary>
        public FtpAbortableCommand LastAbortableCommand
        {
            get { return lastAbortableCommand; }
        }

        /// <summary>
        /// Sets the base directory of the FTP session.
        /// </summary>
        public override string BaseDirectory
        {
            // Setter only: it writes straight through to the file store, so fileStore must exist
            // before this is assigned.
            set { fileStore.BasePath = value; }
        }

        /// <summary>
        /// Gets or sets the working directory of the FTP session.
        /// </summary>
        public string WorkingDirectory
        {
            get { return workingDirectory; }
            set { workingDirectory = value; }
        }

        /// <summary>
        /// Gets the current data connection of the session.
        /// </summary>
        public FtpDataConnection DataConnection
        {
            get { return dataConnection; }
        }

        /// <summary>
        /// Gets or sets the authenticator.
        /// </summary>
        public IFtpAuthenticator Authenticator
        {
            get { return authenticator; }
            set { authenticator = value; }
        }

        /// <summary>
        /// Gets the file store.
        /// </summary>
        public FtpServer.IO.VirtualFileStore FileStore
        {
            get { return fileStore; }
        }

        /// <summary>
        /// Gets or sets the authenticated user.
        /// </summary>
        public IIdentity AuthenticatedUser
        {
            get { return authenticatedUser; }
            set { authenticatedUser = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public FtpSession()
        {
        }

        /// <summary>
        /// Creates a session serving the host folder basePath, starting in "/".
        /// </summary>
        public FtpSession(string basePath)
        {
            m_BasePath = basePath;
            fileStore = new FileSystemStore(basePath);
            authenticator = new StubAuthenticator();
            dataConnection = new FtpDataConnection();
            workingDirectory = "/";
            // Each command class FtpXxxxCommand handles the verb XXXX.
            commands = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
            foreach (var type in typeof(FtpSession).Assembly.GetTypes())
                if (type.IsSubclassOf(typeof(FtpCommand)) && !type.IsAbstract && type.Name.StartsWith("Ftp") && type.Name.EndsWith("Command"))
                    commands[type.Name.Substring(3, type.Name.Length - 10).ToUpperInvariant()] = type;
        }

        /// <summary>
        /// Processes the session.
        /// </summary>
        protected override void Process()
        {
            // FTP needs CR LF whatever the host's newline.
            Writer.NewLine = "\r\n";
            try
            {
                SendReply(FtpReplyFactory.Greeting());
                string line;
                while ((line = ReadLine()) != null)
                    ProcessLine(line);
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
                // The client dropped the connection, or QUIT closed it.
            }
            OnClosed(EventArgs.Empty);
        }

        /// <summary>
        /// Processes a FTP command line.
        /// </summary>
        protected void ProcessLine(string line)
        {
            var parts = line.Split(new[] { ' ' }, 2);
            Type type;

            if (!commands.TryGetValue(parts[0], out type))
            {
                SendReply(FtpReplyFactory.UnrecognizedCommand());
                return;
            }

            var command = (FtpCommand)Activator.CreateInstance(type);
            command.Initialize(this, parts.Length > 1 ? parts[1] : null);
            if (command.NeedsAuthentication && authenticatedUser == null)
            {
                SendReply(FtpReplyFactory.NeedAuthentication());
                return;
            }

            var args = new DataCancelEventArgs<FtpSession>(this);
            OnCommandProcessing(args);
            if (args.Cancel)
                SendReply(FtpReplyFactory.CommandNotImplemented());
            else
                command.Handle();

            // Set after Handle, so a command reads the one before it through LastCommand.
            lastCommand = command;
            var abortable = command as FtpAbortableCommand;
            if (abortable != null)
            {
                lastAbortableCommand = abortable;
                if (!command.Pipelined)
                    abortable.Join();
            }
            OnCommandProcessed(new DataEventArgs<FtpSession>(this));
        }

        /// <summary>
        /// Sends a reply to the client.
        /// </summary>
        public void SendReply(FtpReply reply)
        {
            // A text of several lines goes out as a multi-line reply: "code-" on all but the last.
            var lines = reply.Message.Replace("\r", "").TrimEnd('\n').Split('\n');

            lock (Writer)
                for (var i = 0; i < lines.Length; i++)
                    WriteLine("{0}{1}{2}", reply.ReplyCode, i < lines.Length - 1 ? "-" : " ", lines[i]);
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (lastAbortableCommand != null)
                lastAbortableCommand.Abort();
            dataConnection.Dispose();
            Stop();
        }
    }
}
