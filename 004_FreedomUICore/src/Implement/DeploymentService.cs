/*
 * Checks for and installs an application update. It fetches the latest published version from a
 * version endpoint, downloads an installer zip into a Freedom folder under local application data,
 * extracts it and launches setup.exe. Each endpoint comes from the first ApiUrlBase record and
 * falls back to a hard-coded default when the record or field is missing or empty. The file steps
 * share the paths Freedom_Installer.zip and ExtractInstaller beneath _basePath, so they form a
 * pipeline: remove old files, download, unzip, open.
 */
using Freedom.Core.AdvancedMethod;
using Freedom.Core.SQLiteRepositoryInterface;
using Freedom.Frontend.Models.SqliteModels;
using Freedom.UICore.Interface;
using Freedom.UICore.Models.GeneralPurpose;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Net.Http.Json;

namespace Freedom.UICore.Implement
{
    public class DeploymentService : IDeploymentService
    {
        private readonly IApiUrlBaseRepository _apiUrlBaseRepository;
        private readonly IMessageService _messageService;

        private string _deploymentpathDefault = "https://storage.example/app-clickoncestore/";
        private string _checkVersionPathDefault = "https://versions.example/Deployment/";
        private string _infoPath = "products/versions.json";
        private string _installerFilename = "Freedom.Installer.zip";
        private string _basePath = "http://app.example:8085/";

        public DeploymentService(IApiUrlBaseRepository  apiUrlBaseRepository, IMessageService messageService)
        {
            _apiUrlBaseRepository = apiUrlBaseRepository;
            _messageService = messageService;
            // Replaces the field's initial value, so every file path in this class lies under
            // LocalApplicationData\Freedom; the inner Path.Combine over a one-element array
            // returns that folder unchanged.
            _basePath = Path.Combine(Path.Combine(new[] { Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) }), "Freedom");
        }

        public async Task<bool> CheckIfNewVersionAsync(Version currentversion, CancellationToken cancellationToken)
        {
            try
            {
                Version versionServer = await GetVersionInformationAsync(cancellationToken);
                return versionServer.CompareTo(currentversion) > 0;
            }
            catch (Exception ex)
            {
                    
                throw new(ex.Message, ex);
            }
            

        }


        public async Task DowloadInstallerFileAsync(CancellationToken cancellationToken)
        {
           string archivePath= GetDeploymentEndPoint();
            using (var httpClient = new HttpClient())
            {
                // The endpoint and file name are concatenated directly, so the endpoint must end
                // with a slash, as both defaults do; the local copy is named
                // Freedom_Installer.zip, the name the other steps look for.
                await httpClient.DownloadFileAsync(archivePath+ _installerFilename,
                                                  Path.Combine(_basePath, "Freedom_Installer.zip"),
                                                  cancellationToken);
            }
        }



        public async Task RemoveIfExistAsync(CancellationToken cancellationToken)
        {
            // Completes at once unless the token is already cancelled, in which case awaiting it
            // throws before anything is deleted.
            await Task.Delay(0, cancellationToken);
            string filepath = Path.Combine(_basePath, "Freedom_Installer.zip");
            string extractPath = Path.Combine(_basePath, "ExtractInstaller");


            if (File.Exists(filepath))
            {
                File.Delete(filepath);
            }

            if (Directory.Exists(extractPath))
            {
                // Clearing the earlier extraction matters because ExtractToDirectory without an
                // overwrite flag fails when a target file already exists.
                Directory.Delete(extractPath, true);
            }

        }


        public async Task UnzipFileAsync(CancellationToken cancellationToken)
        {
            string filepath = Path.Combine(_basePath, "Freedom_Installer.zip");
            string extractPath = Path.Combine(_basePath, "ExtractInstaller");
            if (File.Exists(filepath))
            {
                await Task.Delay(0, cancellationToken);
                ZipFile.ExtractToDirectory(filepath, extractPath);
            }
        }


        public async Task OpenInstallerAsync(CancellationToken cancellationToken)
        {
            try
            {
                await Task.Delay(0, cancellationToken);
                string installerFileName = "setup.exe";
                string installerpath = Path.Combine(_basePath, "ExtractInstaller", installerFileName);
                using (var process = new System.Diagnostics.Process())
                {
                    process.StartInfo.FileName = installerpath;
                    process.StartInfo.CreateNoWindow = true;
                    System.Windows.Application.Current.Shutdown();
                    process.Start();
                }
            }
            catch (Exception ex)
            {

                // Failures, including a missing setup.exe or a cancelled token, are shown to the
                // user instead of thrown, so the returned task still completes normally.
                _messageService.ShowError(ex.Message, "Error on installer");
            }

        }


        private string GetDeploymentEndPoint()
        {
            ApiUrlBase? item = _apiUrlBaseRepository.GetFirstOrDefault();
            // A missing record and a record with an empty DeploymentEndPoint both lead to the
            // default URL.
            if (item == null || string.IsNullOrEmpty(item.DeploymentEndPoint))
            {
                return _deploymentpathDefault;
            }
            else
            {
                return item.DeploymentEndPoint;
            }
        }


        private string GetVersionCheckEndPoint()
        {
            ApiUrlBase? item = _apiUrlBaseRepository.GetFirstOrDefault();
            if (item == null || string.IsNullOrEmpty(item.VersionCheckerEndPoint))
            {
                return _checkVersionPathDefault;
            }
            else
            {
                return item.VersionCheckerEndPoint;
            }
        }


        private async Task<Version> GetVersionInformationAsync(CancellationToken cancellationToken)
        {
            try
            {
                using var httpClient = new HttpClient();
                string basepath = GetVersionCheckEndPoint();
                var path = basepath + _infoPath;
                FreedomAppVersion? resp = await httpClient.GetFromJsonAsync<FreedomAppVersion>(path, cancellationToken);
                if (resp == null)
                {
                    return new(1,0,0,0);
                }

                return resp.Version;
            }
            catch (Exception)
            {
                
                return new(1, 0, 0, 0);
            }
        }
    }
}
