/*
 * Declares remote control commands: navigation, pointer and scroll movement, digits, colour keys
 * and a numbered button, all void so callers get no result back.
 */
namespace OneApp.Core.Interfaces.Product;

/// <summary>
/// Controls the App Remote Control Api on product
/// </summary>
public interface IProductAppRemoteControlManager
{
    void Back();
    /// <summary>
    /// Takes relative deltas on each axis rather than an absolute position.
    /// </summary>
    void PointerMove(int deltaX, int deltaY);
    void TrackPadClicked();
    void PointerScroll(int deltaY);
    void ScrollUp();
    void ScrollDown();
    void Home();
    void Guide();
    void Option();
    void Digit(int digit);
    void CursorUp();
    void CursorRight();
    void CursorDown();
    void CursorLeft();
    void CursorSelect();
    void GenericGreen();
    void GenericYellow();
    void GenericRed();
    void GenericBlue();
    /// <summary>
    /// The continuous flag travels with the button number to the implementation.
    /// </summary>
    void DeviceMyButton(int mybutton, bool continuous);
}
