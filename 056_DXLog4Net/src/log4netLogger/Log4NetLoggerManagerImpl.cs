/*
 * Loads log4net configuration from log4net.xml beside the assembly and keeps a dictionary of
 * wrapped loggers keyed by log4net logger name. The singleton constructor configures once under
 * the placeholder log name "dummy", then closes and deletes the rolling files that pass produced.
 * CreateOneMessageLogger reconfigures under a given name and writes one message, and every
 * configuration pass replaces the global context properties and the logger dictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using log4net.Repository;
using log4net.Util;
using JalreTix;
using static JalreTix.Consts;
using JalreTix.interfaces;

namespace DX.Log4Net.log4netLogger
{
    public class Log4NetLoggerManagerImpl : LogBaseLoggerManagerImpl
    {
        #region SelfInstance

        private static Log4NetLoggerManagerImpl _me = null;

        #endregion

        #region SelfInstanceLock

        private static readonly object Lock = new object();

        #endregion

        #region INSTANCE

        /// <summary>
        /// Created lazily on first access; the lock ensures concurrent first calls build one
        /// instance, and that first access also runs the configuration and file cleanup in the
        /// constructor.
        /// </summary>
        public static Log4NetLoggerManagerImpl Instance
        {
            get
            {
                lock (Lock)
                {
                    if (_me == null)
                    {
                        _me = new Log4NetLoggerManagerImpl();
                    }
                }

                return _me;
            }
        }

        #endregion

        #region CONSTRUCTORS

        private Log4NetLoggerManagerImpl()
        {
            Initialzie("dummy");
            // For Remove Dummies 
            int appenderCount = LogManager.GetAllRepositories()[0].GetAppenders().Length;
            // The count is read once while each step re-queries the first repository's appenders
            // by index; only rolling file appenders whose path contains ".dummy." are touched, so
            // files for any other log name are kept.
            for (int i = 0; i < appenderCount; i++)
            {
                if (LogManager.GetAllRepositories()[0].GetAppenders()[i] is RollingFileAppender)
                {
                    string file = ((FileAppender)(LogManager.GetAllRepositories()[0].GetAppenders()[i] as RollingFileAppender)).LockingModel.CurrentAppender.File;
                    if (file.Contains(".dummy."))
                    {
                        ((RollingFileAppender)(LogManager.GetAllRepositories()[0].GetAppenders()[i] as RollingFileAppender)).LockingModel.CurrentAppender.Close();
                        // The appender is closed first so its file handle is released before the
                        // delete.
                        File.Delete(file);
                    }
                }
            }
        }

        #endregion

        #region CONSTANTS

        private const string ConfigLoggerName = "log4net.xml";

        #endregion

        #region DELETE_OLD_EMPTY_FILES

        /// <summary>
        /// For each subfolder of the AppData log folder, a folder with no files is removed;
        /// otherwise zero-length files are deleted in GetFiles order until the first non-empty one,
        /// which keeps the folder. With a 0-byte a.log then a 10-byte b.log, a.log is deleted and
        /// the folder stays; with only 0-byte files the folder goes. Errors are ignored.
        /// </summary>
        private void DeleteEmptyFolders()
        {
            try
            {
                var all = Directory.GetDirectories(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Solbetia\\DesignXpert\\log");

                foreach (var files in all)
                {
                    var file = Directory.GetFiles(files);
                    if (file == null || file.Length == 0)
                    {
                        Directory.Delete(files);
                        continue;
                    }
                    if (file.Length != 0)
                    {
                        bool deleteFolder = true;
                        foreach (var f in file)
                        {
                            FileInfo info = new FileInfo(f);
                            if (info.Length > 0)
                            {
                                deleteFolder = false;
                                break;
                            }

                            try
                            {
                                File.Delete(f);
                            }
                            catch
                            {

                            }
                        }

                        if (deleteFolder)
                        {
                            try
                            {
                                Directory.Delete(files);
                            }
                            catch
                            {

                            }
                        }

                    }

                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region INITIALIZING_DIAGNOSTIC
        /// <summary>
        /// Global context properties are set before configuring so the configuration can read them;
        /// a null or empty logName leaves the previous LogName value in place.
        /// </summary>
        private void Initialzie(string logName)
        {
            GlobalContext.Properties["AppData"] = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!string.IsNullOrEmpty(logName))
            {
                GlobalContext.Properties["LogName"] = logName;
            }
            DateTime dt = DateTime.Now;
            // Parts are joined without zero padding, so day 5 of month 3 yields "5-3-" followed by
            // the year.
            string dtStr = dt.Day + "-" + dt.Month + "-" + dt.Year;
            GlobalContext.Properties["TheDate"] = dtStr;
            FileInfo fileInfo = new FileInfo(Assembly.GetExecutingAssembly().Location);
            string file = fileInfo.Directory + "\\" + ConfigLoggerName;
            // If the file is absent nothing is configured here and the logger list reflects any
            // existing configuration; ConfigureAndWatch reloads the file whenever it changes.
            if (File.Exists(file))
            {
                XmlConfigurator.ConfigureAndWatch(new FileInfo(file));
            }

            // A new dictionary replaces the old one on every call, holding one wrapper per logger
            // log4net currently knows.
            _loggers = new Dictionary<string, JalreTix.interfaces.ILogger>();
            var logeers = LogManager.GetCurrentLoggers();
            foreach (var logger in logeers)
            {
                _loggers.Add(logger.Logger.Name, new Log4NetLoggerImpl(logger));
            }
        }

        #endregion

        #region OVERRIDES

        /// <summary>
        /// Reconfigures with logName, which also rebuilds the logger dictionary, then writes
        /// through the logger named "OneMessageLogger" with the same level mapping as the wrappers,
        /// unknown levels going to Error; logging exceptions are swallowed.
        /// </summary>
        public override void CreateOneMessageLogger(string logName, object message, LogMessageLevel level)
        {
            Initialzie(logName);
            ILog logger = LogManager.GetLogger("OneMessageLogger");
            if (logger != null)
            {
                try
                {
                    if (level == LogMessageLevel.Debug) logger.Debug(message);
                    else if (level == LogMessageLevel.Info) logger.Info(message);
                    else if (level == LogMessageLevel.Warning) logger.Warn(message);
                    else if (level == LogMessageLevel.Error) logger.Error(message);
                    else if (level == LogMessageLevel.Fatal) logger.Fatal(message);
                    else logger.Error(message);
                }
                catch
                {
                }
            }
        }

        #endregion
    }
}
