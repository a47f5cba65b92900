/*
 * Pairs a gesture group's control option with its lock status; both are set by the constructor and
 * stay settable.
 */
namespace OneApp.Core.Models.Product.Gesture;

public class GestureModel
{
    public GestureModel(GesturesGroupControlOption controlOption, GesturesControlLockStatus lockStatus)
    {
        ControlOption = controlOption;
        LockStatus = lockStatus;
    }

    public GesturesGroupControlOption ControlOption { get; set; }

    public GesturesControlLockStatus LockStatus { get; set; }
}
