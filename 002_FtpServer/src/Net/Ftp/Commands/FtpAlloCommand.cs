/*
 * Handles ALLO by answering 202 whatever the argument; it needs a signed-in user and may be
 * pipelined.
 */
namespace FtpServer.Net.Ftp.Commands
{
    public class FtpAlloCommand : FtpCommand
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
            // No storage needs reserving here.
            Session.SendReply(FtpReplyFactory.SuperfluousCommand());
        }
    }
}
