/*
 * Logging contract: writes a message at a level with an optional tag, and exposes the log file
 * path and the file's bytes.
 */
namespace MelreNex.US.Logging
{
    public interface ILogger
    {
        void LogMessage(string message, LogLevel level = LogLevel.Info, string tag = null);

        string GetFilePath();

        byte[] SafeReadLogFile(string path);
    }

    /// <summary>
    /// Aliases share numbers: Verbose is Development (0) and Fatal is Error (4).
    /// </summary>
    public enum LogLevel
    {
        Development,
        Debug,
        Info,
        Warn,
        Error,
        EnterpriseInfo,
        EnterpriseError,
        Verbose = Development,
        DEBUG = Debug,
        Information = Info,
        INFO = Info,
        Fatal = Error
    };
}
