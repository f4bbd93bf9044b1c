namespace JalteTec.Services;

/// <summary>
/// One running route as RouterEngine holds it: Stop ends it, Dispose also releases it.
/// </summary>
public interface IRouteProcess : IDisposable
{
    bool HasExited { get; }

    void Stop();
}
