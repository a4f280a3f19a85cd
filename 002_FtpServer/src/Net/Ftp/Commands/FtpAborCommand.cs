/*
 * Handles ABOR. When the last abortable command is still running, it marks that command aborted,
 * closes the data connection the command may be blocked on, and waits for it to stop. 226 is sent
 * in every case.
 */
using System.Threading;

namespace FtpServer.Net.Ftp.Commands
{
    public class FtpAborCommand : FtpCommand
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
            var running = Session.LastAbortableCommand;

            // Closing the data connection ends a transfer blocked on it; the transfer answers 426.
            if (running != null && running.Running)
            {
                running.Abort();
                Session.DataConnection.Close();
                // Spins until the command reports it has stopped, so this 226 comes after the
                // stopped command's own end.
                SpinWait.SpinUntil(() => !running.Running);
            }
            Session.SendReply(FtpReplyFactory.Reply226());
        }
    }
}
