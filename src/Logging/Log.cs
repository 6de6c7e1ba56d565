using System.Collections.Generic;
using virtualsdt270.Logging;

namespace virtualsdt270
{
    /// <summary>
    /// Hands every message to the registered observers (file, debug, splash)
    /// </summary>
    class Log
    {
        private static readonly Log m_instance = new Log();
        private List<ILog> m_observers = new List<ILog>();

        public enum Level
        {
            Verbose,
            SplashMessage,
            SplashLicence,
            Warning,
            Error
        }

        #region Constructor
        private Log()
        {
        }
        #endregion

        #region Methods

        public void RegisterObserver(ILog observer)
        {
            lock (m_observers)
            {
                m_observers.Add(observer);
            }
        }

        /// <summary>
        /// Drops the observer and deactivates it, so the splash closes before a window runs.
        /// </summary>
        public void UnregisterObserver(ILog observer)
        {
            bool removed;
            lock (m_observers)
            {
                removed = m_observers.Remove(observer);
            }
            if (removed)
                observer.Deactivate();
        }

        public void LogMsg(string logMessage, Level level)
        {
            lock (m_observers)
            {
                foreach (ILog observer in m_observers)
                {
                    if (observer.p_Status)
                        observer.LogMsg(logMessage, level);
                }
            }
        }

        /// <summary>
        /// Terminates every observer. Program may call this twice.
        /// </summary>
        public void Terminate()
        {
            lock (m_observers)
            {
                foreach (ILog observer in m_observers)
                    observer.Terminate();
            }
        }

        #endregion

        #region Properties
        public static Log Instance
        {
            get { return m_instance; }
        }
        #endregion
    }
}
