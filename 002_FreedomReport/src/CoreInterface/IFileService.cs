/*
 * File path operations: resolve a full path, create a directory, delete a file and reset a file
 * path.
 */
namespace Freedom.Report.CoreInterface
{
    public interface IFileService
    {
        string GetFullPath(string fileName);
        void CreateDirectory(string filePath);
        void DeleteFile(string fullpath);
        void ResetFilePath(string fileName);
    }
}
