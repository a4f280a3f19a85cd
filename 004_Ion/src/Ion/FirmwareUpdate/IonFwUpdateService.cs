using System;
using System.IO;

namespace Ion.FirmwareUpdate
{
    /// <summary>The firmware update service</summary>
    public class IonFwUpdateService
    {
        /// <summary>The service's logging class: writes each message as a timestamped line to its
        /// log file</summary>
        public class Logger
        {
            /// <summary>Full path to the log file</summary>
            private string m_LogFile;
            /// <summary>Serializes the writes of the threads that log</summary>
            private object m_Lock = new object();

            /// <summary>Constructor for a logger writing to the given file</summary>
            /// <param name="logFile">A <see cref="string"/> containing the path to the log file</param>
            public Logger(string logFile)
            {
                m_LogFile = logFile;
            }

            /// <summary>Appends a message to the log file as one timestamped line</summary>
            /// <param name="message">A <see cref="string"/> containing the message to log</param>
            public void LogMessage(string message)
            {
                lock (m_Lock)
                    File.AppendAllText(m_LogFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + message + Environment.NewLine);
            }
        }
    }
}
