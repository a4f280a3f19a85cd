/*
 * Handles CWD and holds the directory change that CDUP reuses. The argument is resolved against
 * the working directory and checked in the file store, and only then is it stored in normalized
 * form.
 */
using FtpServer.IO;

namespace FtpServer.Net.Ftp.Commands
{
    public class FtpCwdCommand : FtpCommand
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
            ChangeDirectory(Session, Arguments);
        }

        /// <summary>
        /// Moves the working directory to path when it is a directory of the store: 250, else 550.
        /// </summary>
        internal static void ChangeDirectory(FtpSession session, string path)
        {
            path = VirtualPath.Combine(session.WorkingDirectory, path);
            // Only an existing directory is stored; on 550 the working directory stays as it was,
            // so a bad argument leaves the session where it was.
            if (session.FileStore.DirectoryExists(path))
            {
                session.WorkingDirectory = VirtualPath.NormalizeDirectory(path);
                session.SendReply(FtpReplyFactory.Reply250());
            }
            else
                session.SendReply(FtpReplyFactory.Reply550());
        }
    }
}
