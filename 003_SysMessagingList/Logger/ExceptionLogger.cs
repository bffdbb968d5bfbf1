/*
 * Appends one line per entry to a single text file in the program's base directory. The line holds
 * the time, the level, the class name given at construction, the class and method passed with the
 * call, and the message. The level methods differ only in the level word; exceptions become text
 * through Convert.ToString, which gives their ToString with type, message and stack trace.
 */
using System;
using System.IO;

namespace Logger
{
    /// <summary>
    /// Writes errors and debug entries to a log file beside the program. Never throws.
    /// </summary>
    public class ExceptionLogger
    {
        /// <summary>
        /// Static, so every logger instance shares it and lines written from different threads
        /// don't interleave; it doesn't guard against other processes.
        /// </summary>
        private static readonly object m_objLock = new object();
        /// <summary>
        /// Public and static: assigning it sends every logger's later entries to the new file.
        /// </summary>
        public static string m_strLogFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExceptionLog.txt");
        private string m_strClassName;

        public ExceptionLogger(string p_strClassName)
        {
            m_strClassName = p_strClassName;
        }

        public void LogError(string p_strClassName, string p_strMethod, string p_strMessage)
        {
            Write("ERROR", p_strClassName, p_strMethod, p_strMessage);
        }

        public void LogError(string p_strClassName, string p_strMethod, Exception p_objEx)
        {
            Write("ERROR", p_strClassName, p_strMethod, Convert.ToString(p_objEx));
        }

        public void LogDebug(string p_strClassName, string p_strMethod, Exception p_objEx)
        {
            Write("DEBUG", p_strClassName, p_strMethod, Convert.ToString(p_objEx));
        }

        public void LogInfo(string p_strClassName, string p_strMethod, string p_strMessage)
        {
            Write("INFO", p_strClassName, p_strMethod, p_strMessage);
        }

        private void Write(string p_strLevel, string p_strClassName, string p_strMethod, string p_strMessage)
        {
            try
            {
                lock (m_objLock)
                {
                    // Line shape: time, level, the constructor's name in brackets, then
                    // Class.Method: message and a newline. A null message leaves the text after
                    // the colon empty.
                    File.AppendAllText(m_strLogFilePath, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} [{2}] {3}.{4}: {5}{6}",
                        DateTime.Now, p_strLevel, m_strClassName, p_strClassName, p_strMethod, p_strMessage, Environment.NewLine));
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
