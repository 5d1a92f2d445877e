/*
 * Keeps the receipt logos on disk. CreateFolderIfNotExist has to run before SaveImageFromUrlAsync,
 * because writing into a missing folder fails. GetReceipImagesUrlAsync fetches the logo record
 * from the backend through IApiService. SaveImageFromUrlAsync downloads one URL under the name it
 * is given.
 */
using Freedom.Core.CoreInterface;
using Freedom.UICore.Interface;
using Freedom.Utility.Models.EntityRTO;
using System.IO;
using System.Net.Http;

namespace Freedom.UICore.Implement
{
    /// <summary>
    /// Downloads the receipt logos as ImageN.jpg into BaseAppPath\ThumbnailReceipt, where the
    /// receipt print services read them.
    /// </summary>
    public class PrintImageService : IPrintImageService
    {
        private readonly HttpClient _httpClient = new();
        private readonly IApiService _apiService;
        private readonly IVariableService _variableService;

        public PrintImageService(IApiService apiService, IVariableService variableService)
        {
            _apiService = apiService;
            _variableService = variableService;
        }

        /// <summary>
        /// Recomputed on each use, so a changed BaseAppPath takes effect at once.
        /// </summary>
        private string ImagePath => Path.Combine(_variableService.BaseAppPath, "ThumbnailReceipt");

        public void CreateFolderIfNotExist()
        {
            // Does nothing when the folder already exists.
            Directory.CreateDirectory(ImagePath);
        }

        /// <summary>
        /// The print services load the logos only when Image1 is there, so Image1 decides.
        /// </summary>
        public bool CheckIfFilesExist()
        {
            return File.Exists(Path.Combine(ImagePath, "Image1.jpg"));
        }

        public Task<ReceiptLogoRTO?> GetReceipImagesUrlAsync(string path, string? token, CancellationToken cancellationToken)
        {
            return _apiService.GetEntityAsync<ReceiptLogoRTO>(path, token, cancellationToken);
        }

        public async Task SaveImageFromUrlAsync(string name, string? url)
        {
            // A missing URL skips that image without an error, and any older file of that name
            // stays.
            if (string.IsNullOrEmpty(url))
            {
                return;
            }

            // A failed download throws before anything is written; a successful one overwrites the
            // file.
            byte[] image = await _httpClient.GetByteArrayAsync(url);
            await File.WriteAllBytesAsync(Path.Combine(ImagePath, name + ".jpg"), image);
        }
    }
}
