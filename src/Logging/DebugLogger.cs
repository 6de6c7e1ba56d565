/*
 * Implements ILog by discarding every message and doing nothing on Terminate or Deactivate, while
 * p_Status always reports true. It can stand in wherever an ILog is needed but no output is
 * wanted.
 */
namespace virtualsdt270.Logging
{
    class DebugLogger:ILog
    {
        #region Constructor

        /// <summary>
        /// default constructor
        /// </summary>
        public DebugLogger() {
        }
        #endregion

        #region Methods

        public void Terminate() {
            //Do nothing
        }

        public void LogMsg(string logMessage, Log.Level level) {
            //Do nothing
        }

        public void Deactivate()
        {
            //Do nothing
        }

        /// <summary>
        /// The fixed name identifies which logger is active.
        /// </summary>
        public override string ToString()
        {
            return "DebugLogger";
        }

        #endregion

        #region Properties
        public bool p_Status
        {
            get { return true; }
        }

        #endregion

    }
}
