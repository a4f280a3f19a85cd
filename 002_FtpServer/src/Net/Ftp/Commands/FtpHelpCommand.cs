/*
 * Handles HELP, ignoring any argument: sends the 214 text, then a newline and every command name
 * the session knows, so SendReply emits a two-line reply.
 */
namespace FtpServer.Net.Ftp.Commands
{
    public class FtpHelpCommand : FtpCommand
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
            Session.SendReply(new FtpReply(214, FtpReplyFactory.Reply214().Message + "\n" + string.Join(" ", Session.Commands)));
        }
    }
}
