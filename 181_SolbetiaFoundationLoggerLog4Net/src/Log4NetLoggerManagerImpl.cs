/*
 * Keeps one shared table of logger wrappers built from the log4net configuration. Init stores the
 * config file name and runs Initialzie. Initialzie sets global context properties, configures
 * log4net from that file beside the executing assembly, and wraps each logger log4net then knows
 * in a Log4NetLoggerImpl keyed by name. GetLogger and DefaultLogger read that table, so Init must
 * run before them. CreateOneMessageLogger reruns the initialization with a given log name and
 * writes one message straight to the log4net logger named OneMessageLogger.
 */
using log4net;
using log4net.Config;
using Solbetia.Foundation.Logger.Interfaces;
using Solbetia.Foundation.Logger.Interfaces.Consts;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using IL = Solbetia.Foundation.Logger.Interfaces;

namespace Solbetia.Foundation.Logger.Log4Net
{
    public class Log4NetLoggerManagerImpl : IL.ILoggerManager
    {
        #region singleton impl
        private static Log4NetLoggerManagerImpl _me = null;
        private static readonly object Lock = new object();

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

        private const string DefaultLoggerName = "DefaultLogger";
        /// <summary>
        /// Set only by Init; Initialzie always builds the config path from this field, not from its
        /// logName argument.
        /// </summary>
        private string ConfigLoggerName;

        private Dictionary<string, ILogger> _loggers;
        public void Init(string configFileName)
        {
            ConfigLoggerName = configFileName;
            Initialzie(ConfigLoggerName);
        }

        /// <summary>
        /// Walks each direct subfolder of the log folder under ApplicationData. A folder with no
        /// files is deleted. Otherwise zero-length files are deleted one by one until a non-empty
        /// file is met, and the folder is deleted only if every file was empty. Errors from listing
        /// folders, or from deleting a folder that had no files, end the whole walk silently;
        /// failed deletes inside the file loop are skipped one at a time.
        /// </summary>
        private void DeleteEmptyFolders()
        {
            try
            {
                string rootFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                                         @"\Solbetia\DesignXpert\log";

                string[] dirs = Directory.GetDirectories(rootFolder);

                if (dirs != null && dirs.Length > 0)
                {
                    foreach (string dir in dirs)
                    {
                        string[] files = Directory.GetFiles(dir);
                        if (files == null || files.Length == 0)
                        {
                            Directory.Delete(dir);
                        }
                        else if (files.Length > 0)
                        {
                            bool allFilesEmpty = true;
                            foreach (string file in files)
                            {

                                FileInfo fileInfo = new FileInfo(file);
                                //file not empty, stop processing this folder
                                if (fileInfo.Length > 0)
                                {
                                    allFilesEmpty = false;
                                    break;
                                }
                                else
                                {
                                    try
                                    {
                                        File.Delete(file);
                                    }
                                    catch { }
                                }
                            }

                            //all files are empty, thus delete folder
                            if (allFilesEmpty)
                            {
                                try
                                {
                                    Directory.Delete(dir);
                                }
                                catch { }
                            }
                        }
                    }
                }

            }

            catch (Exception)
            {
                //do nothing
            }
        }

        private void Initialzie(string logName)
        {
            // Set before configuring, so these properties already exist when the config file is
            // read.
            GlobalContext.Properties["AppData"] = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            if (!string.IsNullOrEmpty(logName))
                GlobalContext.Properties["LogName"] = logName;

            var currentDate = DateTime.Now;

            // Day, month and year are joined with dashes and not zero-padded, so day 5 of month 3
            // gives a value starting "5-3-".
            var strDateNow = currentDate.Day + "-" + currentDate.Month + "-" +
                             currentDate.Year;

            GlobalContext.Properties["TheDate"] = strDateNow;

            var fileInfo = new FileInfo(Assembly.GetExecutingAssembly().Location);

            var xmlFile = Path.Combine(fileInfo.DirectoryName, ConfigLoggerName);

            // If the file is missing, log4net keeps any earlier configuration, and the table below
            // may hold no DefaultLogger.
            if (File.Exists(xmlFile))
            {
                // ConfigureAndWatch also reloads the configuration when the file changes, but the
                // wrapper table is built only here.
                XmlConfigurator.ConfigureAndWatch(new FileInfo(xmlFile));
            }


            // Each run replaces the whole table, so wrappers handed out earlier keep their log4net
            // loggers but are no longer in it.
            _loggers = new Dictionary<string, ILogger>();

            // Only loggers log4net knows at this moment are wrapped; a later request for any other
            // name falls back to DefaultLogger.
            var loggers = LogManager.GetCurrentLoggers();
            foreach (var log in loggers)
            {
                _loggers.Add(log.Logger.Name, new Log4NetLoggerImpl(log));
            }
        }

        public ILogger DefaultLogger
        {
            get
            {
                // Null when no logger named DefaultLogger was found during initialization.
                return _loggers.ContainsKey(DefaultLoggerName) ? _loggers[DefaultLoggerName] : null;
            }
        }

        public ILogger GetLogger(string loggerName)
        {
            return _loggers.ContainsKey(loggerName) ? _loggers[loggerName] : DefaultLogger;
        }

        public void CreateOneMessageLogger(string logName, object message, LogMessageLevel level)
        {
            // Resets the LogName and TheDate properties and rebuilds the wrapper table before
            // writing.
            Initialzie(logName);
            var log = LogManager.GetLogger("OneMessageLogger");

            if (log == null) return;

            try
            {
                // Maps the interface level to the log4net call and passes the message object
                // unformatted. Any level outside the five is written at Error, and errors are
                // swallowed.
                if (level == LogMessageLevel.Debug)
                    log.Debug(message);
                else if (level == LogMessageLevel.Info)
                    log.Info(message);
                else if (level == LogMessageLevel.Warning)
                    log.Warn(message);
                else if (level == LogMessageLevel.Error)
                    log.Error(message);
                else if (level == LogMessageLevel.Fatal)
                    log.Fatal(message);
                else log.Error(message);
            }
            catch { }
        }
    }
}
