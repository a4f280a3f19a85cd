/*
 * Handles APPE: opens the file named relative to the working directory for exclusive appending and
 * starts an upload into it, answering 150, or 553 when the store gives no stream, or 425.
 */
using System.IO;
using FtpServer.IO;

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

        protected override bool HandleImpl()
        {
            var path = VirtualPath.Combine(Session.WorkingDirectory, Arguments);

            return BeginTransfer(Session.FileStore.OpenFile(path, FileMode.Append, FileAccess.Write, FileShare.None), true, FtpReplyFactory.Reply150());
        }
    }
}
