/*
 * Handles MODE by having FtpStruCommand.Accept check the argument against "S", the one mode
 * accepted here.
 */
namespace FtpServer.Net.Ftp.Commands
{
    public class FtpModeCommand : FtpCommand
    {
        public override bool Pipelined
        {
            get { return true; }
        }

        public override bool NeedsAuthentication
        {
            get { return true; }
        }

        public override void Handle()
        {
            // Only stream mode.
            FtpStruCommand.Accept(Session, Arguments, "S");
        }
    }
}
