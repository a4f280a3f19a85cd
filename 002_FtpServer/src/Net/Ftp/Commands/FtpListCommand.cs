using System.IO;

namespace FtpServer.Net.Ftp.Commands
{
    public class FtpListCommand : FtpAbortableCommand
    {
        /// <summary>
        /// Writes the listing text onto the data connection.
        /// </summary>
        private StreamWriter clientWriter;

        public override bool Pipelined
        {
            get { return true; }
        }

        public override bool NeedsAuthentication
        {
            get { return true; }
        }

        /// <summary>
        /// Returning true lets the base class continue into HandleLongImpl.
        /// </summary>
        protected override bool HandleImpl()
        {
            return true;
        }

        protected override void HandleLongImpl()
        {
        }
    }
}
