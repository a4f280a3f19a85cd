namespace FtpServer.Net.Ftp.Commands
{
    public class FtpAppeCommand : FtpTransferCommand
    {
        public override bool Pipelined
        {
            get { return true; }
        }

        public override bool NeedsAuthentication
        {
            get { return true; }
        }

        /// <summary>
        /// Returning true lets the abortable base class continue with the long-running transfer.
        /// </summary>
        protected override bool HandleImpl()
        {
            return true;
        }
    }
}
