/*
 * Wraps one named NLog logger, created in the constructor, and forwards info, debug, error,
 * warning and trace messages to it. Every overload except Trace uses a null-conditional call, so
 * it does nothing if the logger is null. Loggers with the same name share whatever NLog
 * configuration is active when they write.
 */
using NLog;
using System;

namespace SW_API
{
    public class SWLog
    {
        Logger _logger;
        internal Logger Log { get { return _logger; } private set { _logger = value; } }

        public SWLog(string logName)
        {
            Log = LogManager.GetLogger(logName);
        }

        public void Info(string message)
        {
            Log?.Info(message);
        }    
        public void Info(Func<string> logFunction)
        {
            Log?.Info(logFunction);
        }

        /// <summary>
        /// The message is a format string, and args fill its placeholders when NLog renders the
        /// event.
        /// </summary>
        public void Info(string message, params object[] args)
        {
            Log?.Info(message, args);
        }

        public void Debug(string message)
        {
            Log?.Debug(message);
        }

        public void Debug(string message, params object[] args)
        {
            Log?.Debug(message, args);
        }

        public void Error(string message)
        {
            Log?.Error(message);
        }

        public void Error(Exception e, string message)
        {
            Log?.Error(e, message);
        }

        public void Error(string message, params object[] args)
        {
            Log?.Error(message, args);
        }

        public void Warn(string message)
        {
            Log?.Warn(message);
        }

        public void Warn(string format, params object[] args)
        {
            Log?.Warn(format, args);
        }

        public void Trace(string message)
        {
            Log.Trace(message);
        }
    }
}
