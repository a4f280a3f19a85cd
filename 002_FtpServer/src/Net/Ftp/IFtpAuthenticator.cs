using System.Security.Principal;

namespace FtpServer.Net.Ftp
{
    /// <summary>
    /// Checks the user, password and account that USER, PASS and ACCT supply.
    /// </summary>
    public interface IFtpAuthenticator
    {
        bool NeedPassword { get; }
        bool NeedAccount { get; }
        string Username { get; set; }
        string Password { get; set; }
        string Account { get; set; }
        void Reset();
        /// <summary>
        /// Returns the identity of the user, or null when the credentials are refused.
        /// </summary>
        IIdentity Authenticate(string username, string password, string account);
    }
}
