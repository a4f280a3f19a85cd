using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using FtpServer.IO;

namespace FtpServer.Net.Ftp.Commands
{
    public class FtpListCommand : FtpAbortableCommand
    {
        /// <summary>
        /// Writes the listing text onto the data connection.
        /// </summary>
        private StreamWriter clientWriter;
        private IList<VirtualFileBase> entries;

        public override bool Pipelined
        {
            get { return true; }
        }

        public override bool NeedsAuthentication
        {
            get { return true; }
        }

        /// <summary>
        /// Returning true lets the base class continue into HandleLongImpl.
        /// </summary>
        protected override bool HandleImpl()
        {
            clientWriter = BeginListing(Session, Arguments, out entries);
            return clientWriter != null;
        }

        protected override void HandleLongImpl()
        {
            SendListing(Session, clientWriter, entries.Select(FormatLine), () => Aborted);
        }

        /// <summary>
        /// Lists path and opens the data connection: 150 and a writer onto it, or 550 for a path
        /// that does not exist, 425 without a data connection, and null.
        /// </summary>
        internal static StreamWriter BeginListing(FtpSession session, string path, out IList<VirtualFileBase> entries)
        {
            entries = session.FileStore.List(VirtualPath.Combine(session.WorkingDirectory, path));
            if (entries == null)
            {
                session.SendReply(FtpReplyFactory.Reply550());
                return null;
            }
            if (!session.DataConnection.Open())
            {
                session.SendReply(FtpReplyFactory.Reply425());
                return null;
            }
            session.SendReply(FtpReplyFactory.Reply150());
            return new StreamWriter(session.DataConnection.Data.GetStream()) { NewLine = "\r\n" };
        }

        /// <summary>
        /// Writes the lines until aborted, closes the data connection and answers 226, or 426 when
        /// aborted or the connection failed.
        /// </summary>
        internal static void SendListing(FtpSession session, StreamWriter writer, IEnumerable<string> lines, Func<bool> aborted)
        {
            var failed = false;

            try
            {
                foreach (var line in lines.TakeWhile(line => !aborted()))
                    writer.WriteLine(line);
                writer.Close();
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
                failed = true;
            }
            session.DataConnection.Close();
            session.SendReply(failed || aborted() ? FtpReplyFactory.Reply426() : FtpReplyFactory.Reply226());
        }

        /// <summary>
        /// One entry in the common "ls -l" form: type and permissions, links, owner, group, size,
        /// modification time (the year instead of the time when older than half a year), name.
        /// </summary>
        internal static string FormatLine(VirtualFileBase entry)
        {
            var file = entry as VirtualFile;
            var time = entry.LastModified > DateTime.Now.AddMonths(-6) ? "MMM dd HH:mm" : "MMM dd  yyyy";

            return string.Format(CultureInfo.InvariantCulture, "{0} 1 owner group {1,12} {2} {3}",
                file != null ? "-rw-r--r--" : "drwxr-xr-x", file != null ? file.Length : 0,
                entry.LastModified.ToString(time, CultureInfo.InvariantCulture), entry.Name);
        }
    }
}
