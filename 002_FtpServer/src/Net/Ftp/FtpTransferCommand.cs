using System.IO;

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
        /// Runs the long part of the transfer, copying from Source to Destination.
        /// </summary>
        protected override void HandleLongImpl()
        {
        }


        /// <summary>
        /// ASCII mode may rewrite line endings, so byte counts can differ between the two ends.
        /// </summary>
        private void TransferAscii()
        {
        }

        private void TransferBinary()
        {
        }
    }
}
