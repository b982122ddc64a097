using System;
using System.IO;

namespace MelreNex.US.Logging
{
    /// <summary>
    /// Appends one line a message (time, level, tag, text) to the log file in the app's data
    /// folder.
    /// </summary>
    public class Logger : ILogger
    {
        private readonly object _fileLock = new object();

        public void LogMessage(string message, LogLevel level, string tag = null)
        {
            var line = $"{DateTime.UtcNow:o} {level} [{tag}] {message}{Environment.NewLine}";
            lock (_fileLock)
            {
                var path = GetFilePath();
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.AppendAllText(path, line);
            }
        }

        /// <summary>
        /// logs/MelreNex.log under the data folder (appdata/ under the working folder when the
        /// host sets none).
        /// </summary>
        public string GetFilePath()
        {
            var dataFolder = AppContext.GetData("MelreNex.DataFolder") as string ?? Path.GetFullPath("appdata");
            return Path.Combine(dataFolder, "logs", "MelreNex.log");
        }

        /// <summary>
        /// A missing or unreadable file gives an empty array.
        /// </summary>
        public byte[] SafeReadLogFile(string path)
        {
            try
            {
                lock (_fileLock)
                {
                    return File.ReadAllBytes(path);
                }
            }
            catch (IOException)
            {
                return new byte[0];
            }
            catch (UnauthorizedAccessException)
            {
                return new byte[0];
            }
        }
    }
}
