using System;
using System.Collections.Generic;
using System.Security.Principal;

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
            add { }
            remove { }
        }

        /// <summary>
        /// Raised after a command has been handled.
        /// </summary>
        public event EventHandler<DataEventArgs<FtpSession>> CommandProcessed
        {
            add { }
            remove { }
        }

        /// <summary>
        /// Called when the command is being processed.
        /// </summary>
        protected virtual void OnCommandProcessing(DataCancelEventArgs<FtpSession> args)
        {
        }

        protected virtual void OnCommandProcessed(DataEventArgs<FtpSession> args)
        {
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
        /// Processes the session.
        /// </summary>
        protected override void Process()
        {
        }

        /// <summary>
        /// Processes a FTP command line.
        /// </summary>
        protected void ProcessLine(string line)
        {
        }

        /// <summary>
        /// Sends a reply to the client.
        /// </summary>
        public void SendReply(FtpReply reply)
        {
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
        }
    }
}
