/*
 * Implements IFileSystem over System.IO for Android: existence checks, directory creation,
 * deletion, length and byte reads, file listing and UTF-8 append writing. A missing file or
 * directory gives an empty result (0 length, empty byte array, empty list) instead of an
 * exception. Writers come from OpenFileForAppend and are finished with CloseAndFlush.
 * HandleLogException writes a failure to logcat and passes it to the resolved insights reporter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using MelreNex.US.Base;
using MelreNex.US.Insights;
using MvvmCross.Platform;

namespace MelreNex.Android.US
{
    public class AndroidFileSystem : IFileSystem
    {
        public bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        public void CreateDirectory(string path)
        {
            Directory.CreateDirectory(path);
        }

        public void Delete(string path)
        {
            File.Delete(path);
        }

        public Task<long> FileLengthAsync(string path)
        {
            return Task.Run(() => File.Exists(path) ? new FileInfo(path).Length : 0L);
        }

        public StreamWriter OpenFileForAppend(string fullPath)
        {
            // FileMode.Append creates the file if it is absent and starts at its end;
            // FileShare.ReadWrite lets other open handles keep reading and writing the same file.
            var stream = File.Open(fullPath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
            return new StreamWriter(stream, Encoding.UTF8);
        }

        public void CloseAndFlush(StreamWriter openFile)
        {
            openFile.Flush();
            openFile.Close();
            openFile.Dispose();
        }

        public IEnumerable<string> GetFiles(string directory, string searchPattern)
        {
            if (!DirectoryExists(directory))
                return new List<string>();

            // A non-null pattern filters lazily through EnumerateFiles; a null pattern returns
            // every file in the directory at once.
            if (searchPattern != null)
                return Directory.EnumerateFiles(directory, searchPattern);

            return Directory.GetFiles(directory);
        }

        public byte[] ReadFile(string path)
        {
            return File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
        }

        public void HandleLogException(Exception e)
        {
            global::Android.Util.Log.Error("Logger", "{0} -- {1} -- {2}", "Logger", "ERROR", e.ToString());

            var data = new Dictionary<string, string>
            {
                { "stacktrace", e.StackTrace },
                { "message", e.Message }
            };

            Mvx.Resolve<IInsightsUtils>().Report(e, data, ReportSeverity.Error);
        }
    }
}
