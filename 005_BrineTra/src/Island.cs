namespace BrineTra
{
    /// <summary>
    /// The group an item info box belongs to (MDIParent1.island, IIRect). It holds nothing itself.
    /// </summary>
    public class Island
    {
    }
}
