/*
 * Runs the logging setup twice around one warning and expects three things: the first call loads a
 * configuration whose logFolder names a logs folder beside the library and whose isConfigured
 * reads true, the warning reaches a file there, and the second call keeps that same configuration
 * object.
 */
using System;
using System.IO;
using NLog;
using NLog.Layouts;
using Obravo.Vfp.Logging;
using Xunit;

namespace Security.Tests.Logging
{
    [Collection("Global state")]
    public class LoggingHelperTests
    {
        [Fact]
        public void NLogSetup_LoadsTheShippedConfig_WarnReachesTheLogFile_SecondSetupIsSkipped()
        {
            LogManager.Configuration = null;
            var logFolder = Path.Combine(Path.GetDirectoryName(typeof(LoggingHelper).Assembly.Location), "logs");

            LoggingHelper.NLogSetup();
            var configuration = LogManager.Configuration;
            var message = "warning " + Guid.NewGuid();
            LoggingHelper.Warn(message);
            LoggingHelper.NLogSetup();

            Assert.Equal(logFolder, (configuration.Variables["logFolder"] as SimpleLayout)?.Text);
            Assert.Equal("true", (configuration.Variables["isConfigured"] as SimpleLayout)?.Text);
            Assert.Same(configuration, LogManager.Configuration);
            Assert.Contains(Directory.GetFiles(logFolder), file => Read(file).Contains(message));
        }

        private static string Read(string path)
        {
            // ReadWrite sharing lets the log file be opened while the logger may still hold it for
            // writing.
            using var reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
            return reader.ReadToEnd();
        }
    }
}
