namespace Freedom.UICore.Interface;

/// <summary>
/// Checks for a newer version of the program and installs it.
/// </summary>
public interface IDeploymentService
{
    Task<bool> CheckIfNewVersionAsync(Version currentversion, CancellationToken cancellationToken);

    Task DowloadInstallerFileAsync(CancellationToken cancellationToken);

    Task RemoveIfExistAsync(CancellationToken cancellationToken);

    Task UnzipFileAsync(CancellationToken cancellationToken);

    Task OpenInstallerAsync(CancellationToken cancellationToken);
}
