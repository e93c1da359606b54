using NLog;
using NLog.Config;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace SW_API
{
    public static class SWLogger
    {
        private static SWLog _instance;

        public static void setLogLocation(string path)
        {
            try
            {
                if (LogManager.Configuration == null)
                    return;

                foreach (var target in LogManager.Configuration.ConfiguredNamedTargets)
                {
                    if (target is NLog.Targets.FileTarget)
                    {
                        var fileLog = target as NLog.Targets.FileTarget;
                        if (fileLog == null)
                            throw new SWAPIException("Retrieved fileLog is not of type FileTarget");

                        if (fileLog.Name != "fileLog")
                            continue;

                        fileLog.FileName = new NLog.Layouts.SimpleLayout(path);
                    }
                }
            }
            catch (Exception e)
            {
                throw new SWAPIException(ExceptionEx.FunctionFailedError + " " + path, e);
            }
        }

        public static void cleanLogs()
        {
            var rtTarget = LogManager.Configuration.FindTargetByName("textBoxLog") as NLog.Windows.Forms.RichTextBoxTarget;
            if (rtTarget != null)
                rtTarget.Dispose();

            var logTarget = LogManager.Configuration.FindTargetByName("fileLog");
            if (logTarget == null)
                throw new SWAPIException("Failed to retrieve fileLog from configuration!");

            var fileLog = logTarget as NLog.Targets.FileTarget;
            if (fileLog == null)
                throw new SWAPIException("Retrieved fileLog is not of type FileTarget");
            fileLog.Dispose();
        }
        public static void InitFileLogging(string outputFile)
        {
            var dir = Path.GetDirectoryName(outputFile);
            if(!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            if (LogManager.Configuration != null)
                if (LogManager.Configuration.ConfiguredNamedTargets.Where(trg => trg.Name == "SW_API").Any())
                    return;

            var config = new LoggingConfiguration();

            var fileLog = new NLog.Targets.FileTarget { FileName = outputFile, AutoFlush = true, ConcurrentWrites = true };
            config.AddTarget("fileLog", fileLog);
            
            var logCons = new NLog.Targets.ColoredConsoleTarget
            {
                UseDefaultRowHighlightingRules = true,
                DetectConsoleAvailable = true
            };
            config.AddTarget("consoleLog", logCons);

            var rule1 = new LoggingRule("*", LogLevel.Debug, fileLog);
            var rule2 = new LoggingRule("*", LogLevel.Debug, logCons);

            config.LoggingRules.Add(rule1);
            config.LoggingRules.Add(rule2);

            LogManager.Configuration = config;
        }

        public static void initTbLoggingIfNeeded(Form parentForm, RichTextBox rtb, string globalLogPath)
        {
            if (LogManager.Configuration != null)
                if (LogManager.Configuration.ConfiguredNamedTargets.Where(trg => trg.Name == "SW_API").Any())
                    return;

            LoggingConfiguration config = new NLog.Config.LoggingConfiguration();

            var rtTarget1 = new NLog.Windows.Forms.RichTextBoxTarget();
            config.AddTarget("richTextBox", rtTarget1);
            rtTarget1.Name = "SW_API";
            rtTarget1.FormName = parentForm.Name;
            rtTarget1.ControlName = rtb.Name;
            rtTarget1.TargetForm = parentForm;
            rtTarget1.TargetRichTextBox = rtb;
            rtTarget1.AllowAccessoryFormCreation = false;
            rtTarget1.AutoScroll = true;
            rtTarget1.UseDefaultRowColoringRules = true;
            var rule1 = new LoggingRule("*", LogLevel.Debug, rtTarget1);
            config.LoggingRules.Add(rule1);

            var fileLog = new NLog.Targets.FileTarget()
            {
                Name = "fileLog",
                FileName = "SWGen.log",
                AutoFlush = true,
                ConcurrentWrites = true,
            };
            config.AddTarget("fileLog", fileLog);
            var rule2 = new LoggingRule("*", LogLevel.Debug, fileLog);
            config.LoggingRules.Add(rule2);

            if(globalLogPath != null)
            {
                var fileRunLog = new NLog.Targets.FileTarget()
                {
                    Name = "fileLogGlobal",
                    FileName = globalLogPath,
                    AutoFlush = true,
                    ConcurrentWrites = true,
                };
                config.AddTarget("fileLogGlobal", fileRunLog);
                var rule3 = new LoggingRule("*", LogLevel.Debug, fileRunLog);
                config.LoggingRules.Add(rule3);
            }
            LogManager.Configuration = config;
        }
        public static void showLogForm(System.Windows.Forms.Form parentForm)
        {
            if (LogManager.Configuration.FindTargetByName("logUI") as NLog.Windows.Forms.RichTextBoxTarget != null)
                LogManager.Configuration.RemoveTarget("logUI");

            var rtbTarget = new NLog.Windows.Forms.RichTextBoxTarget();
            rtbTarget.ToolWindow = true;
            rtbTarget.Name = "logUI";
            rtbTarget.AutoScroll = true;
            rtbTarget.ControlName = "String";
            rtbTarget.FormName = "String";
            rtbTarget.Width = 640;
            rtbTarget.Height = 480;
            rtbTarget.ShowMinimized = false;
            rtbTarget.TargetForm = parentForm;
            rtbTarget.UseDefaultRowColoringRules = true;
            
            LogManager.Configuration.AddTarget(rtbTarget);
            LogManager.Configuration.AddRuleForAllLevels("logUI", "SWAPI");

            LogManager.ReconfigExistingLoggers();
        }

        public static SWLog Instance
        {
            get
            {
                return _instance ?? (_instance = new SWLog("SWAPI"));
            }
            set
            {
                _instance = value;
            }
        }

        public static void Info(string message)
        {
            Instance.Info(message);
        }
        public static void Info(Func<string> logFunction)
        {
            Instance.Info(logFunction);
        }
        public static void Info(string message, params object[] args)
        {
            Instance.Info(message, args);
        }

        public static void Debug(string message)
        {
            Instance.Debug(message);
        }
        public static void Debug(string message, params object[] args)
        {
            Instance.Debug(message, args);
        }

        public static void ErrorIfDebug(string message)
        {
#if DEBUG
            Instance.Error(message);
#endif
        }

        public static void Error(string message)
        {
            Instance.Error(message);
        }

        public static void Error(Exception e, string message)
        {
            Instance.Error(e, message);
        }

        public static void Error(string message, params object[] args)
        {
            Instance.Error(message, args);
        }

        public static void Warn(string message)
        {
            Instance.Warn(message);
        }
        public static void Warn(string format, params object[] args)
        {
            Instance.Warn(format, args);
        }

        public static void Trace(string message)
        {
            Instance.Trace(message);
        }
    }
}
