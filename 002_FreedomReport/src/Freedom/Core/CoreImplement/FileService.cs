/*
 * Manages the report folder and its files: ResetFilePath resolves a name under Program.FilePath,
 * creates that folder when it is missing and deletes any earlier file with that name, so a writer
 * can create the file anew.
 */
using Freedom.Report;
using Freedom.Report.CoreInterface;
using System.Security.AccessControl;

namespace Freedom.Core.CoreImplement;

public class FileService : IFileService
{

    public void CreateDirectory(string filePath)
    {
        if (!Directory.Exists(filePath))
        {
            Directory.CreateDirectory(filePath);
            // This runs only for a newly made folder; an existing folder keeps its attributes.
            File.SetAttributes(filePath, FileAttributes.Normal);
        }
    }

    [System.Runtime.Versioning.SupportedOSPlatform("windows")]
    public static void AddDirectorySecurity(string FileName, string Account, FileSystemRights Rights, AccessControlType ControlType)
    {
        DirectoryInfo dInfo = new(FileName);
        DirectorySecurity dSecurity = dInfo.GetAccessControl();
        // Adds the rule to the folder's current access list and then writes the whole list back;
        // this is Windows only.
        dSecurity.AddAccessRule(new FileSystemAccessRule(Account, Rights, ControlType));
        dInfo.SetAccessControl(dSecurity);
    }

    public void DeleteFile(string fullpath)
    {
        if (File.Exists(fullpath))
        {
            File.Delete(fullpath);
        }
    }

    public string GetFullPath(string fileName)
    {
        return Path.Combine(Program.FilePath, fileName);
    }

    public void ResetFilePath(string fileName)
    {
        var filePath = GetFullPath(fileName);
        CreateDirectory(Program.FilePath);
        DeleteFile(filePath);
    }
}
