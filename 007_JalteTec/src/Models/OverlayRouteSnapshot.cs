namespace JalteTec.Models;

/// <summary>
/// The phone-overlay fields of a route, kept when the route dialog opens so that a cancel can put
/// back what the live preview changed.
/// </summary>
public sealed record OverlayRouteSnapshot(
    bool PhoneOverlayEnabled,
    string PhoneNumber,
    string PhoneFontFamily,
    int PhoneFontSize,
    int PhoneFontColorArgb,
    string PhoneOverlayPlacement,
    int PhoneOverlayX,
    int PhoneOverlayY,
    int PhoneOverlayWidth,
    int PhoneOverlayHeight,
    string PhoneOverlayImagePath)
{
    public static OverlayRouteSnapshot FromRoute(EncoderRoute route) => new(
        route.PhoneOverlayEnabled,
        route.PhoneNumber,
        route.PhoneFontFamily,
        route.PhoneFontSize,
        route.PhoneFontColorArgb,
        route.PhoneOverlayPlacement,
        route.PhoneOverlayX,
        route.PhoneOverlayY,
        route.PhoneOverlayWidth,
        route.PhoneOverlayHeight,
        route.PhoneOverlayImagePath);

    public void ApplyTo(EncoderRoute route)
    {
        route.PhoneOverlayEnabled = PhoneOverlayEnabled;
        route.PhoneNumber = PhoneNumber;
        route.PhoneFontFamily = PhoneFontFamily;
        route.PhoneFontSize = PhoneFontSize;
        route.PhoneFontColorArgb = PhoneFontColorArgb;
        route.PhoneOverlayPlacement = PhoneOverlayPlacement;
        route.PhoneOverlayX = PhoneOverlayX;
        route.PhoneOverlayY = PhoneOverlayY;
        route.PhoneOverlayWidth = PhoneOverlayWidth;
        route.PhoneOverlayHeight = PhoneOverlayHeight;
        route.PhoneOverlayImagePath = PhoneOverlayImagePath;
    }
}
