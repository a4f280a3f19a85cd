namespace FtpServer.Net.Ftp.Commands
{
    /// <summary>
    /// This command is pipelined; it is part of sign-in, so it needs no authentication.
    /// </summary>
    public class FtpAcctCommand : FtpCommand
    {
        public override bool Pipelined
        {
            get { return true; }
        }

        public override bool NeedsAuthentication
        {
            get { return false; }
        }

        public override void Handle()
        {
            if (!(Session.LastCommand is FtpPassCommand))
            {
                Session.SendReply(FtpReplyFactory.BadSequence());
                return;
            }
            Session.Authenticator.Account = Arguments;
            Authenticate(Session);
        }

        /// <summary>
        /// Ends sign-in with what USER, PASS and ACCT gave: 230 for an identity, 530 without.
        /// </summary>
        internal static void Authenticate(FtpSession session)
        {
            var authenticator = session.Authenticator;

            session.AuthenticatedUser = authenticator.Authenticate(authenticator.Username, authenticator.Password, authenticator.Account);
            session.SendReply(session.AuthenticatedUser != null ? FtpReplyFactory.LoginSuccessful() : FtpReplyFactory.NeedAuthentication());
        }
    }
}
