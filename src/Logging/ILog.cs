/*
 * Contract for a log sink: accept a message at a level, terminate, deactivate, and report a
 * status.
 */
namespace virtualsdt270.Logging
{
    interface ILog
    {
        void LogMsg(string logMessage, Log.Level level);
        void Terminate();
        void Deactivate();
        bool p_Status { get; }
    }
}
