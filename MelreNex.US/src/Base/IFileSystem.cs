/*
 * File and directory operations behind an interface, so shared code can check, create, delete,
 * list, measure, append to and read files, and hand exceptions over for logging.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace MelreNex.US.Base
{
    public interface IFileSystem
    {
        bool DirectoryExists(string path);

        void CreateDirectory(string path);

        void Delete(string path);

        Task<long> FileLengthAsync(string path);

        StreamWriter OpenFileForAppend(string fullPath);

        IEnumerable<string> GetFiles(string directory, string searchPattern);

        void HandleLogException(System.Exception message);

        byte[] ReadFile(string path);
    }
}
