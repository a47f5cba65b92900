/*
 * Satisfies the remote-control interface for a product that cannot be driven remotely. Every
 * navigation, colour, digit and pointer command is an empty method that returns at once. Unlike
 * the other managers in this folder, it makes no DebugTask call, so these calls leave no trace.
 */
using OneApp.Core.Interfaces.Product;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableAppRemoteControlManager : IProductAppRemoteControlManager
{
    public void Back()
    {
    }

    public void CursorDown()
    {
    }

    public void CursorLeft()
    {
    }

    public void CursorRight()
    {
    }

    public void CursorSelect()
    {
    }

    public void CursorUp()
    {
    }

    public void DeviceMyButton(int mybutton, bool continuous)
    {
    }

    public void Digit(int digit)
    {
    }

    public void GenericBlue()
    {
    }

    public void GenericGreen()
    {
    }

    public void GenericRed()
    {
    }

    public void GenericYellow()
    {
    }

    public void Guide()
    {
    }

    public void Home()
    {
    }

    public void Option()
    {
    }

    /// <summary>
    /// The pointer deltas are discarded without any range check, as are the scroll and digit
    /// arguments below.
    /// </summary>
    public void PointerMove(int deltaX, int deltaY)
    {
    }

    public void PointerScroll(int deltaY)
    {
    }

    public void ScrollDown()
    {
    }

    public void ScrollUp()
    {
    }

    public void TrackPadClicked()
    {
    }
}
