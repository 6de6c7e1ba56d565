/*
 * Log observer that appends timestamped lines to one file and flushes after each write. Terminate
 * and Deactivate both close the file and null the writer, after which p_Status is false and LogMsg
 * must not be called.
 */
using System;
using System.IO;

namespace virtualsdt270.Logging
{
    class FileLogger : ILog
    {
        private StreamWriter m_writer;

        #region Constructor

        /// <summary>
        /// Opens the log file; new messages are appended to it.
        /// </summary>
        public FileLogger(string fileName)
        {
            // The true argument appends to an existing file instead of overwriting it; the
            // constructor throws if the file cannot be opened.
            m_writer = new StreamWriter(fileName, true);
            m_writer.AutoFlush = true;
        }
        #endregion

        #region Methods

        public void Terminate()
        {
            if (m_writer != null)
            {
                m_writer.Close();
                // Nulling the writer makes any later Terminate or Deactivate do nothing.
                m_writer = null;
            }
        }

        public void LogMsg(string logMessage, Log.Level level)
        {
            m_writer.WriteLine(string.Format("{0} {1}: {2}", DateTime.Now, level, logMessage));
        }

        public void Deactivate()
        {
            Terminate();
        }

        public override string ToString()
        {
            return "FileLogger";
        }

        #endregion

        #region Properties

        /// <summary>
        /// False once the file is closed.
        /// </summary>
        public bool p_Status
        {
            get { return m_writer != null; }
        }

        #endregion
    }
}
