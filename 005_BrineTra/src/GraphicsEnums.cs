namespace BrineTra
{
    /// <summary>
    /// Where the clock is drawn. The session stores it as an int, so Logo (0) is the default.
    /// </summary>
    public enum ClockLocation
    {
        Logo,
        TopStack,
        ItemNumber
    }

    /// <summary>
    /// Where the QR code is drawn. The session stores it by name.
    /// </summary>
    public enum QRCodeLocation
    {
        BottomLeft,
        BottomLeftInside,
        TopRight,
        BottomRight
    }

    /// <summary>
    /// How the single lower third changes image during rotation: Fade blends from the previous
    /// image, Cut switches at once. The session stores it by name ("Fade" by default).
    /// </summary>
    public enum SingleL3RotationTransitionMode
    {
        Fade,
        Cut
    }
}
