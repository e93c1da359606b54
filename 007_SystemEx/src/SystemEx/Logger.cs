using log4net;
using log4net.Appender;
using log4net.Repository.Hierarchy;
using log4net.Layout;
using log4net.Config;

namespace SystemEx
{
    /// <summary>
    /// A logger class which allows the client code to log
    /// debug, info, warning and error messages.
    /// </summary>
    public class Log
    {
        #region Ctor and Attributes

        /// <summary>
		/// Log4Net Logger component instance.
		/// </summary>
		private readonly ILog logger;

        /// <summary>
        /// Creates a basic instance of a logging.
        /// </summary>
        public Log(bool global = false)
        {
            // Both the global and the non-global instance get the logger named after this type.
            logger = LogManager.GetLogger(typeof(Log));

            // This is basically equivalent of XML configuration in web.config files.
            BasicConfigurator.Configure();
        }

        /// <summary>
        /// Creates a log instance which logs to a file on a given path.
        /// </summary>
        /// <param name="logFilePath">Log file path.</param>
        public Log(string logFilePath, string logName)
        {
            // 1. Get the logger by the name
            logger = LogManager.GetLogger(logName);

            // 2. Configure the logger in a programmatic way
            // This is basically equivalent of XML configuration in web.config files. 
            BasicConfigurator.Configure();

            // 3. Add desired logging formats and output locations
            AppendFile(logFilePath, logName);
        }

        /// <summary>
        /// Adds a file appender named by name; the layout must be activated before the appender,
        /// because the appender uses it when it starts.
        /// </summary>
        public void AppendFile(string filePath, string name)
        {
            Logger rootLogger = (Logger)logger.Logger;

            var file = new FileAppender();
            file.Name = name;
            var layout = new PatternLayout
            {
                ConversionPattern = "%d [%t] %-5p - %m%n"
            };
            layout.ActivateOptions();
            file.Layout = layout;
            file.File = filePath;
            // Existing log files are appended to, not replaced.
            file.AppendToFile = true;
            file.ActivateOptions();

            rootLogger.AddAppender(file);
        }
        public void Shutdown()
        {
            // Shuts down the whole repository, so every logger that shares it stops writing, not
            // just this one.
            logger.Logger.Repository.Shutdown();
        }
        #endregion // Ctor and Attributes

        /// <summary>
        /// Logs debug message.
        /// </summary>
        /// <param name="message">The message to be logged.</param>
        public void Debug(string message)
        {
            logger.Debug(message);
        }

        /// <summary>
        /// Logs information message.
        /// </summary>
        /// <param name="message">The message to be logged.</param>
        public void Info(string message)
        {
            logger.Info(message);
        }

        /// <summary>
        /// Logs error message.
        /// </summary>
        /// <param name="message">The message to be logged.</param>
        public void Error(string message)
        {
            logger.Error(message);
        }

        /// <summary>
        /// Logs fatal error message.
        /// </summary>
        /// <param name="message">The message to be logged.</param>
        public void Fatal(string message)
        {
            logger.Fatal(message);
        }

        /// <summary>
        /// Logs warning message.
        /// </summary>
        /// <param name="message">The message to be logged.</param>
        public void Warn(string message)
        {
            logger.Warn(message);
        }
    }

    /// <summary>
    /// Application-wide access to a shared log instance.
    /// </summary>
    public static class GlobalLog
    {
        /// <summary>
        /// Lazily created on first use; the getter is not locked, so two threads may each build one
        /// at first use.
        /// </summary>
        private static Log _instance;

        public static Log Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new Log(true);
                return _instance;
            }
            // Setting a Log here replaces the shared instance for all later calls.
            set
            {
                _instance = value;
            }
        }

        public static void Debug(string message)
        {
            Instance.Debug(message);
        }

        public static void Info(string message)
        {
            Instance.Info(message);
        }

        public static void Error(string message)
        {
            Instance.Error(message);
        }

        public static void Fatal(string message)
        {
            Instance.Fatal(message);
        }

        public static void Warn(string message)
        {
            Instance.Warn(message);
        }
    }
}
