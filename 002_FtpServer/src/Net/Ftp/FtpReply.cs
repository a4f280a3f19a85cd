namespace FtpServer.Net.Ftp
{
    /// <summary>
    /// Represents an FTP reply.
    /// </summary>
    public class FtpReply
    {
        /// <summary>
        /// The three-digit reply code. Per the FTP standard, the first digit gives its class: 1
        /// preliminary, 2 completed, 3 more input needed, 4 transient failure, 5 permanent failure.
        /// </summary>
        private int replyCode;
        /// <summary>
        /// Human-readable text sent after the code on the reply line.
        /// </summary>
        private string message;

        /// <summary>
        /// Gets the reply code.
        /// </summary>
        public int ReplyCode
        {
            get { return replyCode; }
        }

        /// <summary>
        /// Gets the message.
        /// </summary>
        public string Message
        {
            get { return message; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public FtpReply(int replyCode, string message)
        {
        }
    }

    /// <summary>
    /// Contains factory methods for creating FTP replies.
    /// </summary>
    public static class FtpReplyFactory
    {
        /// <summary>
        /// Sent once on connect, before any command is read from the client.
        /// </summary>
        public static FtpReply Greeting()
        {
            return null; // 220
        }

        public static FtpReply UnrecognizedCommand()
        {
            return null; // 500
        }

        public static FtpReply SyntaxError()
        {
            return null; // 501
        }

        public static FtpReply SuperfluousCommand()
        {
            return null; // 202
        }

        public static FtpReply CommandNotImplemented()
        {
            return null; // 502
        }

        public static FtpReply BadSequence()
        {
            return null; // 503
        }

        public static FtpReply ParameterNotImplemented()
        {
            return null; // 504
        }

        public static FtpReply NeedAuthentication()
        {
            return null; // 530
        }

        /// <summary>
        /// Intermediate reply after USER. The client is expected to follow with PASS.
        /// </summary>
        public static FtpReply NeedPassword()
        {
            return null; // 331
        }

        /// <summary>
        /// Intermediate reply after PASS. The client is expected to follow with ACCT.
        /// </summary>
        public static FtpReply NeedAccount()
        {
            return null; // 332
        }

        public static FtpReply LoginSuccessful()
        {
            return null; // 230
        }

        /// <summary>
        /// Preliminary reply sent before a data transfer starts. A 226 or a 4xx reply follows when
        /// it ends.
        /// </summary>
        public static FtpReply Reply150()
        {
            return null; // 150
        }

        public static FtpReply Reply200()
        {
            return null; // 200
        }

        public static FtpReply Reply211()
        {
            return null; // 211
        }

        public static FtpReply Reply212()
        {
            return null; // 212
        }

        public static FtpReply Reply213()
        {
            return null; // 213
        }

        public static FtpReply Reply214()
        {
            return null; // 214
        }

        public static FtpReply Reply215()
        {
            return null; // 215
        }

        public static FtpReply Reply221()
        {
            return null; // 221
        }

        public static FtpReply Reply225()
        {
            return null; // 225
        }

        public static FtpReply Reply226()
        {
            return null; // 226
        }

        /// <summary>
        /// 227 Entering Passive Mode (h1,h2,h3,h4,p1,p2).
        /// </summary>
        public static FtpReply Reply227(string ipPort)
        {
            return null; // 227
        }

        public static FtpReply Reply250()
        {
            return null; // 250
        }

        /// <summary>
        /// 257 replies quote the path, so any double quote inside the path is doubled in the reply
        /// text under the FTP standard.
        /// </summary>
        public static FtpReply Reply257(string path)
        {
            return null; // 257
        }

        public static FtpReply Reply350()
        {
            return null; // 350
        }

        public static FtpReply Reply421()
        {
            return null; // 421
        }

        public static FtpReply Reply425()
        {
            return null; // 425
        }

        /// <summary>
        /// Sent when a transfer ends early, for example after ABOR.
        /// </summary>
        public static FtpReply Reply426()
        {
            return null; // 426
        }

        public static FtpReply Reply450()
        {
            return null; // 450
        }

        public static FtpReply Reply451()
        {
            return null; // 451
        }

        public static FtpReply Reply452()
        {
            return null; // 452
        }

        public static FtpReply Reply550()
        {
            return null; // 550
        }

        public static FtpReply Reply552()
        {
            return null; // 552
        }

        public static FtpReply Reply553()
        {
            return null; // 553
        }
    }
}
