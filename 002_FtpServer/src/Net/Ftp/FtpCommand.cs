/*
 * Base for FTP commands: Initialize stores the session and argument text that Handle later reads,
 * and subclasses declare whether they pipeline or need authentication.
 */
namespace FtpServer.Net.Ftp {
	public abstract class FtpCommand {
		private FtpSession session;
		private string arguments;

		public abstract bool Pipelined { get; }
    public abstract bool NeedsAuthentication { get; }

		public abstract void Handle();

		protected FtpSession Session {
			get { return session; }
		}

		public string Arguments {
			get { return arguments; }
		}

		public virtual void Initialize(FtpSession ftpSession, string commandArguments) {
			session = ftpSession;
			arguments = commandArguments;
		}
	}
}
