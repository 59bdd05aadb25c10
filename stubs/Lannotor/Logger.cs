// Stand-in for Lannotor.Core.Logger, the outside logger that the program and its helpers use.
// A thin class that hands every call on to log4net, each logger writing to a file of its own.
using System;
using log4net;
using log4net.Appender;
using log4net.Layout;
using log4net.Repository.Hierarchy;

namespace Lannotor.Core
{
    public class Logger
    {
        private readonly ILog _log;

        /// <summary>
        /// A logger named name that writes to the file fileName.
        /// </summary>
        public Logger(string name, string fileName)
        {
            Hierarchy hierarchy = (Hierarchy)LogManager.GetRepository(typeof(Logger).Assembly);
            PatternLayout layout = new PatternLayout("%date [%thread] %-5level %logger - %message%newline");
            layout.ActivateOptions();
            FileAppender appender = new FileAppender();
            appender.Name = name;
            appender.File = fileName;
            appender.AppendToFile = true;
            appender.Layout = layout;
            appender.LockingModel = new FileAppender.MinimalLock();
            appender.ActivateOptions();

            log4net.Repository.Hierarchy.Logger logger = (log4net.Repository.Hierarchy.Logger)hierarchy.GetLogger(name);
            logger.AddAppender(appender);
            logger.Additivity = false;
            logger.Level = log4net.Core.Level.All;
            hierarchy.Configured = true;
            _log = LogManager.GetLogger(typeof(Logger).Assembly, name);
        }

        public void Debug(object message) { _log.Debug(message); }
        public void DebugFormat(string format, params object[] args) { _log.DebugFormat(format, args); }
        public void Info(object message) { _log.Info(message); }
        public void InfoFormat(string format, params object[] args) { _log.InfoFormat(format, args); }
        public void WarnFormat(string format, params object[] args) { _log.WarnFormat(format, args); }
        public void Error(object message) { _log.Error(message); }
        public void ErrorFormat(string format, params object[] args) { _log.ErrorFormat(format, args); }
        public void Fatal(object message) { _log.Fatal(message); }
        public void FatalFormat(string format, params object[] args) { _log.FatalFormat(format, args); }
    }
}
