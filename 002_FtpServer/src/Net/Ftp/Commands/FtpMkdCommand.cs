/*
 * Handles MKD: creates the directory named relative to the working directory and answers 257 with
 * that combined path quoted, or 550 when the store reports failure.
 */
using FtpServer.IO;

namespace FtpServer.Net.Ftp.Commands
{
    public class FtpMkdCommand : FtpCommand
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
            var path = VirtualPath.Combine(Session.WorkingDirectory, Arguments);

            Session.SendReply(Session.FileStore.CreateDirectory(path) ? FtpReplyFactory.Reply257(path) : FtpReplyFactory.Reply550());
        }
    }
}
