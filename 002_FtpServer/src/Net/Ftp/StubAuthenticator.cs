using System.Security.Principal;

namespace FtpServer.Net.Ftp
{
    /// <summary>
    /// Authenticator that allows any principal to authenticate.
    /// </summary>
    public class StubAuthenticator : IFtpAuthenticator
    {
        /// <summary>
        /// These hold values supplied by USER, PASS and ACCT in turn until authentication runs.
        /// </summary>
        private string username;
        private string password;
        private string account;

        /// <summary>
        /// Gets if a password needs to be supplied.
        /// </summary>
        public virtual bool NeedPassword
        {
            get { return true; }
        }

        /// <summary>
        /// Gets if an account needs to be supplied.
        /// </summary>
        public virtual bool NeedAccount
        {
            get { return true; }
        }

        /// <summary>
        /// Gets or sets the username used when authenticating.
        /// </summary>
        public string Username
        {
            get { return username; }
            set { username = value; }
        }

        /// <summary>
        /// Gets or sets the password used when authenticating.
        /// </summary>
        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        /// <summary>
        /// Gets or sets the account used when authenticating.
        /// </summary>
        public string Account
        {
            get { return account; }
            set { account = value; }
        }

        /// <summary>
        /// Resets the authenticator.
        /// </summary>
        public void Reset()
        {
            username = null;
            password = null;
            account = null;
        }

        /// <summary>
        /// Authenticate. Returns an identity for the user name given, whatever the password and account.
        /// </summary>
        public IIdentity Authenticate(string username, string password, string account)
        {
            return new GenericIdentity(username ?? string.Empty);
        }
    }
}
