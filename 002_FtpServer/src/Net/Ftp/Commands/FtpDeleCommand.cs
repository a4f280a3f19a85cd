/*
 * Handles DELE: deletes the file named relative to the working directory and answers 250 when the
 * store reports a deletion, 550 when it does not.
 */
using FtpServer.IO;

namespace FtpServer.Net.Ftp.Commands
{
    public class FtpDeleCommand : FtpCommand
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
            var deleted = Session.FileStore.DeleteFile(VirtualPath.Combine(Session.WorkingDirectory, Arguments));

            Session.SendReply(deleted ? FtpReplyFactory.Reply250() : FtpReplyFactory.Reply550());
        }
    }
}
