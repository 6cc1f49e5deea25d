using NLog;
using NLog.Config;
using NLog.Layouts;
using System;
using System.IO;
using System.Reflection;

namespace Obravo.Vfp.Logging
{
    /// <summary>
    /// Static helper around one NLog logger; call NLogSetup once before logging so the config
    /// beside the library is loaded and the log folder variable is set.
    /// </summary>
    public static class LoggingHelper
    {
        #region Public Fields

        /// <summary>
        /// Created at type load, before NLogSetup runs; ReconfigExistingLoggers later rebinds it to
        /// the loaded configuration.
        /// </summary>
        public static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        #endregion Public Fields

        #region Public Methods

        /// <summary>
        /// Configures NLog
        /// By default it looks for the file NLog.config in
        /// the same directory as the current assembly
        /// </summary>
        public static void NLogSetup()
        {
            // if NLog is already configured, we stop execution here
            if (LogManager.Configuration != null &&
                LogManager.Configuration.Variables.ContainsKey("isConfigured") &&
                (LogManager.Configuration.Variables["isConfigured"] as SimpleLayout)?.Text == "true")
            {
                // Only a configuration that carries isConfigured set to "true" stops setup, so a
                // config loaded elsewhere without that variable gets replaced.
                Logger.Debug(string.Format("NLog reconfiguration skipped. Already configured by '{0}'.", LogManager.Configuration.Variables["isConfiguredBy"]));
                return;
            }

            // Every early return below leaves NLog unconfigured and not marked, so a later call
            // tries again.
            try
            {
                // Get current assembly location with NLog file name
                var assemblyFolderLocation = Path.GetDirectoryName(typeof(LoggingHelper).Assembly.Location);
                // GetDirectoryName gives null for a root path; without a folder no config can be
                // located.
                if (assemblyFolderLocation == null)
                    return;
                // A missing NLog.config is not an error; setup just returns and NLog stays as it
                // was.
                var assemblyLocation = Path.Combine(assemblyFolderLocation, "NLog.config");

                //check config file
                if (!File.Exists(assemblyLocation))
                    return;

                // Tell NLog where the configuration file is
                LogManager.Configuration = new XmlLoggingConfiguration(assemblyLocation);

                // configure current log folder
                var logFolder = Path.Combine(assemblyFolderLocation, @"..\..", "logs");
                // Prefers an existing logs folder two levels above the assembly; only if that is
                // absent does it fall back to logs beside the assembly.
                if (!Directory.Exists(logFolder))
                {
                    logFolder = Path.Combine(assemblyFolderLocation, "logs");
                }
                // Resolves the ".." parts, so targets get an absolute path such as C:\app\logs
                // instead of C:\app\bin\x\..\..\logs.
                logFolder = Path.GetFullPath(logFolder);

                // create logs folder if it doesn't exist
                Directory.CreateDirectory(logFolder);

                // Targets in NLog.config can refer to this path as ${var:logFolder}; it must be
                // set before loggers are reconfigured.
                LogManager.Configuration.Variables["logFolder"] = logFolder;

                // mark this NLog configuration as configured
                LogManager.Configuration.Variables["isConfigured"] = "true";
                // mark NLog as configured by specific assembly
                LogManager.Configuration.Variables["isConfiguredBy"] = Assembly.GetExecutingAssembly().FullName;

                // Applies the new configuration and variables to loggers already created,
                // including the static one above.
                LogManager.ReconfigExistingLoggers();
                Logger.Debug(string.Format("NLog reconfigured by '{0}' on '{1}'", LogManager.Configuration.Variables["isConfiguredBy"], assemblyLocation));
            }
            catch (Exception)
            {
                // Rethrows unchanged, so file, directory or XML errors reach the caller.
                throw;
            }
        }

        /// <summary>
        /// Writes a message to the log file
        /// </summary>
        /// <param name="message"></param>
        public static void Trace(string message)
        {
            // Flushing after each entry keeps the file current if the process ends abruptly, at
            // the cost of one flush per call.
            Logger.Trace(message);
            LogManager.Flush();
        }

        /// <summary>
        /// Writes a message to the log file (formatted with args)
        /// </summary>
        /// <param name="message"></param>
        /// <param name="args"></param>
        public static void Trace(string message, params object[] args)
        {
            // Args follow NLog message formatting; with no args the message is written as is.
            Logger.Trace(message, args);
            LogManager.Flush();
        }

        /// <summary>
        /// Writes a message to the log file
        /// </summary>
        /// <param name="message"></param>
        public static void Debug(string message)
        {
            Logger.Debug(message);
            LogManager.Flush();
        }

        /// <summary>
        /// Writes a message to the log file (formatted with args)
        /// </summary>
        /// <param name="message"></param>
        /// <param name="args"></param>
        public static void Debug(string message, params object[] args)
        {
            Logger.Debug(message, args);
            LogManager.Flush();
        }

        /// <summary>
        /// Writes a message to the log file
        /// </summary>
        /// <param name="message"></param>
        public static void Info(string message)
        {
            Logger.Info(message);
            LogManager.Flush();
        }

        /// <summary>
        /// Writes a message to the log file (formatted with args)
        /// </summary>
        /// <param name="message"></param>
        /// <param name="args"></param>
        public static void Info(string message, params object[] args)
        {
            Logger.Info(message, args);
            LogManager.Flush();
        }

        /// <summary>
        /// Writes a message to the log file
        /// </summary>
        /// <param name="message"></param>
        public static void Warn(string message)
        {
            Logger.Warn(message);
            LogManager.Flush();
        }

        /// <summary>
        /// Writes a message to the log file (formatted with args)
        /// </summary>
        /// <param name="message"></param>
        /// <param name="args"></param>
        public static void Warn(string message, params object[] args)
        {
            Logger.Warn(message, args);
            LogManager.Flush();
        }

        /// <summary>
        /// Writes a message to the log file
        /// </summary>
        /// <param name="message"></param>
        public static void Error(string message)
        {
            Logger.Error(message);
            LogManager.Flush();
        }

        /// <summary>
        /// Writes a message to the log file (formatted with args)
        /// </summary>
        /// <param name="message"></param>
        /// <param name="args"></param>
        public static void Error(string message, params object[] args)
        {
            Logger.Error(message, args);
            LogManager.Flush();
        }

        /// <summary>
        /// Writes an exception message to the log file
        /// </summary>
        /// <param name="exception"></param>
        public static void Error(Exception exception)
        {
            // Logs the exception without an extra message.
            Logger.Error(exception);
            LogManager.Flush();
        }

        /// <summary>
        /// Writes an exception message to the log file (with aditional message)
        /// </summary>
        /// <param name="exception"></param>
        /// <param name="message"></param>
        public static void Error(Exception exception, string message)
        {
            Logger.Error(exception, message);
            LogManager.Flush();
        }

        /// <summary>
        /// Writes a message to the log file
        /// </summary>
        /// <param name="message"></param>
        public static void Fatal(string message)
        {
            Logger.Fatal(message);
            LogManager.Flush();
        }

        /// <summary>
        /// Writes a message to the log file (formatted with args)
        /// </summary>
        /// <param name="message"></param>
        /// <param name="args"></param>
        public static void Fatal(string message, params object[] args)
        {
            Logger.Fatal(message, args);
            LogManager.Flush();
        }

        #endregion Public Methods
    }
}
