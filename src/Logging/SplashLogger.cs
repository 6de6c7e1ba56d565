/*
 * Sends splash-level log messages to a splash form that it creates and shows as soon as it is
 * constructed. Messages at other levels are ignored. Deactivate hides, closes and releases the
 * form.
 */
namespace virtualsdt270.Logging
{
    class SplashLogger : ILog
    {
        private SplashForm splash;
        #region Constructor
        public SplashLogger() {
            splash = new SplashForm();
            splash.Show();
        }
        #endregion

        #region Methods

        public void Terminate() {
            //Do nothing
        }

        /// <summary>
        /// Only SplashMessage and SplashLicence reach the form. Update() repaints at once, so the
        /// text shows even while the UI thread is busy loading.
        /// </summary>
        public void LogMsg(string logMessage, Log.Level level) {
            switch (level) {
                case Log.Level.SplashMessage:
                    splash.DisplayText(logMessage);
                    splash.Update();
                    break;

                case Log.Level.SplashLicence:
                    splash.DisplayLicence(logMessage);
                    splash.Update();
                    break;

                default:
                    return;
            }
        }

        /// <summary>
        /// LogMsg with a splash level must not be called after this, because splash is null
        /// afterwards.
        /// </summary>
        public void Deactivate()
        {
            splash.Visible = false;
            splash.Update();
            splash.Close();
            splash = null;
        }

        public override string ToString()
        {
            return "SplashLogger";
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
