namespace Freedom.UICore.Interface;

public interface IFindResourcesService
{
    /// <summary>
    /// Milliseconds after which a request to the backend is cancelled.
    /// </summary>
    int GetCancelTokenAfter();

    /// <summary>
    /// The application resource with that key.
    /// </summary>
    T Get<T>(string resourceKey);
}
