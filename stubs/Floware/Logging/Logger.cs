// Stands in for the maker's Floware library (not available); written from its callers.
using System;
using System.IO;
using Floware.LINQ;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;

namespace Floware.Logging
{
    /// <summary>Hands on to log4net: one daily file Log/Desmear.log under the program's folder.</summary>
    public class Logger
    {
        static readonly object sync = new object();
        static bool ready;
        readonly ILog log;

        Logger(string name)
        {
            log = LogManager.GetLogger(typeof(Logger).Assembly, name);
        }

        public static Logger GetLogger()
        {
            return GetLogger("Desmear");
        }

        public static Logger GetLogger(string name)
        {
            lock (sync)
            {
                if (!ready)
                {
                    var layout = new PatternLayout("%date [%thread] %-5level %logger - %message%newline");
                    var file = new RollingFileAppender
                    {
                        File = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", "Desmear.log"),
                        AppendToFile = true,
                        RollingStyle = RollingFileAppender.RollingMode.Date,
                        DatePattern = ".yyyyMMdd",
                        Layout = layout,
                    };
                    layout.ActivateOptions();
                    file.ActivateOptions();
                    var repository = LogManager.GetRepository(typeof(Logger).Assembly);
                    BasicConfigurator.Configure(repository, file);
                    repository.Threshold = log4net.Core.Level.Info;
                    ready = true;
                }
            }
            return new Logger(name);
        }

        public void I(string fmt, params object[] args) { log.Info(fmt.FwFormat(args)); }
        public void W(string fmt, params object[] args) { log.Warn(fmt.FwFormat(args)); }
        public void E(string fmt, params object[] args) { log.Error(fmt.FwFormat(args)); }
        public void I(Exception e) { log.Info(e.Message, e); }
        public void W(Exception e) { log.Warn(e.Message, e); }
        public void E(Exception e) { log.Error(e.Message, e); }
    }
}
