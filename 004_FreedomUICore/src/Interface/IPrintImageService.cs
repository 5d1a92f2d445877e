using Freedom.Utility.Models.EntityRTO;

namespace Freedom.UICore.Interface;

/// <summary>
/// Keeps the receipt logos in the folder the receipt prints read them from.
/// </summary>
public interface IPrintImageService
{
    void CreateFolderIfNotExist();

    bool CheckIfFilesExist();

    Task<ReceiptLogoRTO?> GetReceipImagesUrlAsync(string path, string? token, CancellationToken cancellationToken);

    Task SaveImageFromUrlAsync(string name, string? url);
}
