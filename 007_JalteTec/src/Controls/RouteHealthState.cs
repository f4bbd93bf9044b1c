namespace JalteTec.Controls;

/// <summary>
/// The state a health tile shows; each has its own palette in RouteHealthTile.
/// </summary>
public enum RouteHealthState
{
    Idle,
    Good,
    Starting,
    Warning,
    Error,
    Disabled
}
