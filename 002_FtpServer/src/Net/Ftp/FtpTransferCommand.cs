using System;
using System.IO;
using System.Net.Sockets;

namespace FtpServer.Net.Ftp
{
    /// <summary>
    /// Base class for FTP transfer commands. Transfer commands can be canceled by sending an ABOR command.
    /// </summary>
    public abstract class FtpTransferCommand : FtpAbortableCommand
    {
        /// <summary>
        /// Both streams are set by the derived command before the long-running part starts.
        /// </summary>
        private Stream source;
        private Stream destination;

        /// <summary>
        /// Gets or sets the source stream.
        /// </summary>
        protected Stream Source
        {
            get { return source; }
            set { source = value; }
        }

        /// <summary>
        /// Gets or sets the destination stream.
        /// </summary>
        protected Stream Destination
        {
            get { return destination; }
            set { destination = value; }
        }

        /// <summary>
        /// Opens the data connection for a transfer between file and the client, upload meaning
        /// from the client: sends reply (150) and returns true. Without a file it answers 553 to an
        /// upload and 550 to a download, without a data connection 425, and returns false.
        /// </summary>
        protected bool BeginTransfer(Stream file, bool upload, FtpReply reply)
        {
            if (file == null)
            {
                Session.SendReply(upload ? FtpReplyFactory.Reply553() : FtpReplyFactory.Reply550());
                return false;
            }
            if (!Session.DataConnection.Open())
            {
                file.Close();
                Session.SendReply(FtpReplyFactory.Reply425());
                return false;
            }

            var data = Session.DataConnection.Data.GetStream();
            source = upload ? data : file;
            destination = upload ? file : data;
            Session.SendReply(reply);
            return true;
        }

        /// <summary>
        /// Runs the long part of the transfer, copying from Source to Destination.
        /// </summary>
        protected override void HandleLongImpl()
        {
            FtpReply reply;

            try
            {
                if (Session.Binary)
                    TransferBinary();
                else
                    TransferAscii();
                reply = Aborted ? FtpReplyFactory.Reply426() : FtpReplyFactory.Reply226();
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
                reply = Aborted ? FtpReplyFactory.Reply426() : FtpReplyFactory.Reply451();
            }
            finally
            {
                source.Close();
                destination.Close();
                Session.DataConnection.Close();
            }
            Session.SendReply(reply);
        }


        /// <summary>
        /// ASCII mode may rewrite line endings, so byte counts can differ between the two ends.
        /// </summary>
        private void TransferAscii()
        {
            // CR LF on the wire, the host's newline in the store; a lone LF counts as a line end too.
            var newLine = System.Text.Encoding.ASCII.GetBytes(destination is NetworkStream ? "\r\n" : Environment.NewLine);
            var buffer = new byte[4096];
            var output = new MemoryStream();
            var carriageReturn = false;
            int read;

            while (!Aborted && (read = source.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.SetLength(0);
                for (var i = 0; i < read; i++)
                {
                    if (carriageReturn && buffer[i] != '\n')
                        output.WriteByte((byte)'\r');
                    carriageReturn = buffer[i] == '\r';
                    if (buffer[i] == '\n')
                        output.Write(newLine, 0, newLine.Length);
                    else if (!carriageReturn)
                        output.WriteByte(buffer[i]);
                }
                destination.Write(output.GetBuffer(), 0, (int)output.Length);
            }
            if (carriageReturn)
                destination.WriteByte((byte)'\r');
        }

        private void TransferBinary()
        {
            var buffer = new byte[4096];
            int read;

            while (!Aborted && (read = source.Read(buffer, 0, buffer.Length)) > 0)
                destination.Write(buffer, 0, read);
        }
    }
}
