/*
 * Defines the reply a command sends back: a numeric code with its text, plus a static factory with
 * a method for each reply the commands use. Most texts come straight from the resource strings,
 * and only 227 and 257 add a caller's value. FtpSession.SendReply writes each reply as the code
 * followed by the text, and splits a text holding newlines into a multi-line reply.
 */
using FtpServer.Properties;

namespace FtpServer.Net.Ftp
{
    /// <summary>
    /// Represents an FTP reply.
    /// </summary>
    public class FtpReply
    {
        /// <summary>
        /// Both fields are set only by the constructor, so a reply cannot change once built.
        /// </summary>
        private int replyCode;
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
            this.replyCode = replyCode;
            this.message = message;
        }
    }

    /// <summary>
    /// Contains factory methods for creating FTP replies.
    /// </summary>
    public static class FtpReplyFactory
    {
        /// <summary>
        /// Sent by FtpSession.Process once, before the first command line is read.
        /// </summary>
        public static FtpReply Greeting()
        {
            return new FtpReply(220, Resources.FtpReply_220);
        }

        /// <summary>
        /// Sent by FtpSession.ProcessLine when the first word of a line names no known command.
        /// </summary>
        public static FtpReply UnrecognizedCommand()
        {
            return new FtpReply(500, Resources.FtpReply_500);
        }

        public static FtpReply SyntaxError()
        {
            return new FtpReply(501, Resources.FtpReply_501);
        }

        public static FtpReply SuperfluousCommand()
        {
            return new FtpReply(202, Resources.FtpReply_202);
        }

        /// <summary>
        /// ProcessLine sends this instead of running a command that a CommandProcessing handler
        /// cancelled.
        /// </summary>
        public static FtpReply CommandNotImplemented()
        {
            return new FtpReply(502, Resources.FtpReply_502);
        }

        /// <summary>
        /// ACCT answers this when the command before it was not PASS.
        /// </summary>
        public static FtpReply BadSequence()
        {
            return new FtpReply(503, Resources.FtpReply_503);
        }

        public static FtpReply ParameterNotImplemented()
        {
            return new FtpReply(504, Resources.FtpReply_504);
        }

        /// <summary>
        /// Sent for a command that needs sign-in before any user is authenticated, and when
        /// authentication yields no identity.
        /// </summary>
        public static FtpReply NeedAuthentication()
        {
            return new FtpReply(530, Resources.FtpReply_530);
        }

        public static FtpReply NeedPassword()
        {
            return new FtpReply(331, Resources.FtpReply_331);
        }

        public static FtpReply NeedAccount()
        {
            return new FtpReply(332, Resources.FtpReply_332);
        }

        public static FtpReply LoginSuccessful()
        {
            return new FtpReply(230, Resources.FtpReply_230);
        }

        /// <summary>
        /// Sent before a listing or transfer, once the data connection is open.
        /// </summary>
        public static FtpReply Reply150()
        {
            return new FtpReply(150, Resources.FtpReply_150);
        }

        public static FtpReply Reply200()
        {
            return new FtpReply(200, Resources.FtpReply_200);
        }

        public static FtpReply Reply211()
        {
            return new FtpReply(211, Resources.FtpReply_211);
        }

        public static FtpReply Reply212()
        {
            return new FtpReply(212, Resources.FtpReply_212);
        }

        public static FtpReply Reply213()
        {
            return new FtpReply(213, Resources.FtpReply_213);
        }

        /// <summary>
        /// HELP takes only this text and builds its own 214 reply with the command list appended.
        /// </summary>
        public static FtpReply Reply214()
        {
            return new FtpReply(214, Resources.FtpReply_214);
        }

        public static FtpReply Reply215()
        {
            return new FtpReply(215, Resources.FtpReply_215);
        }

        public static FtpReply Reply221()
        {
            return new FtpReply(221, Resources.FtpReply_221);
        }

        public static FtpReply Reply225()
        {
            return new FtpReply(225, Resources.FtpReply_225);
        }

        /// <summary>
        /// Sent when a listing or transfer completes, and by ABOR in every case.
        /// </summary>
        public static FtpReply Reply226()
        {
            return new FtpReply(226, Resources.FtpReply_226);
        }

        /// <summary>
        /// 227 Entering Passive Mode (h1,h2,h3,h4,p1,p2).
        /// </summary>
        public static FtpReply Reply227(string ipPort)
        {
            // ipPort is inserted as given, so "127,0,0,1,4,1" yields the resource text followed by
            // " (127,0,0,1,4,1)".
            return new FtpReply(227, Resources.FtpReply_227 + " (" + ipPort + ")");
        }

        public static FtpReply Reply250()
        {
            return new FtpReply(250, Resources.FtpReply_250);
        }

        public static FtpReply Reply257(string path)
        {
            // Inner quotes are doubled before wrapping, so the path /a"b becomes "/a""b", which
            // then fills {0} of the resource text.
            return new FtpReply(257, string.Format(Resources.FtpReply_257, "\"" + path.Replace("\"", "\"\"") + "\""));
        }

        public static FtpReply Reply350()
        {
            return new FtpReply(350, Resources.FtpReply_350);
        }

        public static FtpReply Reply421()
        {
            return new FtpReply(421, Resources.FtpReply_421);
        }

        /// <summary>
        /// Sent when the data connection cannot be opened for a listing or transfer.
        /// </summary>
        public static FtpReply Reply425()
        {
            return new FtpReply(425, Resources.FtpReply_425);
        }

        /// <summary>
        /// Sent when a listing or transfer ends aborted, or when a listing fails on the data
        /// connection.
        /// </summary>
        public static FtpReply Reply426()
        {
            return new FtpReply(426, Resources.FtpReply_426);
        }

        public static FtpReply Reply450()
        {
            return new FtpReply(450, Resources.FtpReply_450);
        }

        /// <summary>
        /// Sent when a transfer hits an I/O error without having been aborted.
        /// </summary>
        public static FtpReply Reply451()
        {
            return new FtpReply(451, Resources.FtpReply_451);
        }

        public static FtpReply Reply452()
        {
            return new FtpReply(452, Resources.FtpReply_452);
        }

        /// <summary>
        /// Used for a missing path, a failed store operation, and a download with no file to read.
        /// </summary>
        public static FtpReply Reply550()
        {
            return new FtpReply(550, Resources.FtpReply_550);
        }

        public static FtpReply Reply552()
        {
            return new FtpReply(552, Resources.FtpReply_552);
        }

        public static FtpReply Reply553()
        {
            return new FtpReply(553, Resources.FtpReply_553);
        }
    }
}
