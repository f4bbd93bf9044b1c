/*
 * Wraps an OS process as a route process. Stop does nothing if the process has exited; otherwise
 * it kills the whole process tree and records Stopped, or Stop failed if killing throws. Dispose
 * releases the Process object.
 */
using System.Diagnostics;
using JalteTec.Models;

namespace JalteTec.Services;

public sealed class RouteProcess : IRouteProcess
{
    private readonly EncoderRoute _route;
    private readonly Process _process;

    public RouteProcess(EncoderRoute route, Process process)
    {
        _route = route;
        _process = process;
    }

    public bool HasExited => _process.HasExited;

    public void Stop()
    {
        if (_process.HasExited) return;

        try
        {
            _process.Kill(entireProcessTree: true);
            _route.Status = "Stopped";
        }
        catch
        {
            _route.Status = "Stop failed";
        }
    }

    public void Dispose()
    {
        _process.Dispose();
    }
}
