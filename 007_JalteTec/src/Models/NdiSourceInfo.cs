/*
 * Wraps an NDI source name, and ToString returns that name for display.
 */
namespace JalteTec.Models;

public sealed class NdiSourceInfo
{
    public NdiSourceInfo(string name)
    {
        Name = name;
    }

    public string Name { get; }

    public override string ToString() => Name;
}
